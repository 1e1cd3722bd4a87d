/*
 * Singleton of helpers: reads grid indices from a GameObject name, opens and closes dialogs with
 * iTween scaling while setting the shared GameContext pause flags, and saves the coin total.
 * HideDialog must run as a coroutine so its wait comes before deactivation and unpausing.
 */
using System.Collections;
using UnityEngine;

public class GameUtil
{
    private static GameUtil mInstance;
    public GameUtil()
    {
    }

    public static GameUtil Instance()
    {
        if (mInstance == null)
        {
            mInstance = new GameUtil();
        }
        return mInstance;
    }

    public int  getI(GameObject obj)
    {
        // Expects a name like "Cell 3 5", which gives 3 here; a name with fewer than three parts
        // or a non-number throws.
        string[] words = obj.name.Split(' ');
        int i = int.Parse(words[1]);//功能：将字符或字符串转化为整型数值
        return i;
    }

    public int getJ(GameObject obj)
    {
        string[] words = obj.name.Split(' ');//功能：由指定区分符分割字符串
        int j = int.Parse(words[2]);//功能：将字符或字符串转化为整型数值
        return j;
    }

    public void ShowDialog(GameObject dialog)
    {
        GameContext.isShowDialog = true;
        GameContext.isPause = true;
        dialog.SetActive(true);
        iTween.ScaleTo(dialog, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.5f, "speed", 3f, "easetype", iTween.EaseType.spring));
    }

    public IEnumerator HideDialog(GameObject dialog)
    {
        GameContext.isShowDialog = false;
        iTween.ScaleTo(dialog, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1.0f), "time", 0.5f, "speed", 4f, "easetype", iTween.EaseType.linear));
        // The dialog is switched off 0.1 s into the shrink, and isPause stays true until then.
        yield return new WaitForSeconds(0.1f);
        dialog.SetActive(false);
        GameContext.isPause = false;
    }

    public static void SaveCoin(int value)
    {
        PlayerPrefs.SetInt("TotalCoin", value);
    }

}
