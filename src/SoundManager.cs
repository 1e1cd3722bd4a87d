/*
 * Mutes or unmutes sound from the "StateSound" preference: any value but SOUND_OFF, including an
 * unset key, counts as on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public const int SOUND_OFF = 1;
    public const int SOUND_ON = 2;

    private static bool soundEnabled;
    public static void SoundConfig()
    {
        soundEnabled = PlayerPrefs.GetInt("StateSound") == SOUND_OFF ? false : true;
        // Only components present now are set; ones created later keep their volume until this
        // runs again.
        UIPlaySound[] playSoundsScripts = FindObjectsOfType<UIPlaySound>();
        foreach (UIPlaySound playSoundScript in playSoundsScripts)
        {
            if(!soundEnabled)
            {
                playSoundScript.volume = 0;
            }
            else
            {
                playSoundScript.volume = 1.0f;
            }
        }
      
    }

    public static void PlaySound(AudioClip clip)
    {
        // Read again on each call, so a changed preference applies without SoundConfig.
        soundEnabled = PlayerPrefs.GetInt("StateSound") == SOUND_OFF ? false : true;
        if (!soundEnabled)
        {
            return;
        }
        if(clip!=null)
            AudioSource.PlayClipAtPoint(clip,Vector3.zero);
    }
}
