/*
 * Runs a grid level editor. At start it saves the static user matrix to PlayerPrefs and spawns one
 * tile per cell. Then, each frame, it raycasts the pointer to place indestructible items on empty
 * cells or to collect items to erase. Cells are found by parsing the "name i j" names given to
 * spawned objects, so spawning and hit handling share that format. The matrix in UserLevelMap is
 * the shared state, and erasing and clearing save it again. WriteMatrixToFile and ReadFileTxt use
 * filePath, which only CreatLevelFile sets, so it must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InitUserMap : MonoBehaviour
{
    public GameObject background;
    public GameObject itemUndestroy;
    public LayerMask layerMask;
    /// <summary>
    /// Holds at most the background tile hit this frame, because Update clears it before each
    /// raycast.
    /// </summary>
    public List<GameObject> touchList;
    /// <summary>
    /// Collects items hit in clear mode until Eraser consumes them in the same frame.
    /// </summary>
    public List<GameObject> touchList2;
    GameObject[] touchOld;
    RaycastHit hit;
    /// <summary>
    /// Row and column parsed from the name of the last background tile hit.
    /// </summary>
    public int a;
    public int b;

    GameObject Map;
    public InputField textfield;
    public GameObject popUp;

    public GameObject btnSave;
    public GameObject btnReset;

    string filePath;
    string stringMap;
    // Use this for initialization
    void Start()
    {
        Map = GameObject.Find("Map");

        string userMap = Singleton.Instance().ConverIntMatrixToString(UserLevelMap.userMap);
        PlayerPrefs.SetString("UserMap", userMap);

        touchList = new List<GameObject>();

        InitMapDraw();
        // Moving the parent after spawning shifts every tile together; cell (2,5) is spawned at
        // (2.5, -1) and moves with Map.
        Map.transform.position = new Vector3(-9, 8, 0);
    }

    void InitMapDraw()
    {
        // Row i maps to y = -i*0.5 and column j to x = j*0.5, so the grid grows right and down in
        // half-unit steps; cell values other than 0 and 6 spawn nothing.
        for (int i = 0; i < UserLevelMap.maxILevelMap; i++)
        {
            for (int j = 0; j < UserLevelMap.maxJLevelMap; j++)
            {
                if (UserLevelMap.userMap[i, j] == 0)
                {
                    GameObject _bg = Instantiate(background, new Vector3(j * 0.5f, -i * 0.5f), transform.rotation) as GameObject;
                    // Update parses this name to find the cell, so the indices must stay in the
                    // second and third space-separated fields.
                    _bg.name = "background " + i + " " + j;
                    _bg.transform.parent = Map.transform;
                }
                else if (UserLevelMap.userMap[i, j] == 6)
                {
                    GameObject _itemUndestroy = Instantiate(itemUndestroy, new Vector3(j * 0.5f, -i * 0.5f), transform.rotation) as GameObject;
                    _itemUndestroy.name = "undestroy " + i + " " + j;
                    _itemUndestroy.transform.parent = Map.transform;
                }
            }
        }
    }


    void Update()
    {
        // Fires while the button is held, on the frame it is released, or while Fire1 is down, so
        // dragging paints or erases many cells.
        if (Input.GetKey(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse0) || Input.GetButton("Fire1"))
        {
            touchOld = new GameObject[touchList.Count];
            touchList.CopyTo(touchOld);
            touchList.Clear();

            // Needs a Camera on this same GameObject, and tiles need 3D colliders for
            // Physics.Raycast to hit them.
            Ray ray = this.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                GameObject recipient = hit.transform.gameObject;
                if (recipient.tag == "background")
                {
                    touchList.Add(recipient);
                }
                if (UserLevelMap.construction == "clear")
                {
                    if (recipient.tag == "itemmap")
                    {
                        touchList2.Add(recipient);
                    }
                }

                if (touchList.Count > 0)
                {
                    // For "background 3 7" the split gives a = 3 and b = 7.
                    string[] splitStr = recipient.name.Split(' ');
                    a = int.Parse(splitStr[1]);
                    b = int.Parse(splitStr[2]);
                    // Checking that the cell is still 0 keeps a held button from stacking
                    // duplicate items on one tile each frame.
                    if (UserLevelMap.construction == "undestroy" && UserLevelMap.userMap[a, b] == 0)
                    {
                        UserLevelMap.SetValueMatrix(a, b, 6);
                        // Spawned at the tile's own position, so it sits over the background tile
                        // it covers.
                        GameObject _itemUndestroy = Instantiate(itemUndestroy, recipient.transform.position, transform.rotation) as GameObject;
                        _itemUndestroy.name = "undestroy " + a + " " + b;
                        _itemUndestroy.transform.parent = Map.transform;
                    }
                }
            }
        }
        // Runs every frame, so items gathered above are erased in the same frame they were hit.
        Eraser();
    }

    public void Eraser()
    {
        if (UserLevelMap.construction == "clear")
        {
            foreach (GameObject item in touchList2)
            {
                // Items spawned by this class are named "undestroy i j", so the same fields locate
                // the cell to reset.
                string[] splitStr = item.name.Split(' ');
                int _i = int.Parse(splitStr[1]);
                int _j = int.Parse(splitStr[2]);

                UserLevelMap.SetValueMatrix(_i, _j, 0);

                Destroy(item);
            }
            touchList2.Clear();

            // Runs on every frame in clear mode, whether or not anything was erased.
            string userMap = Singleton.Instance().ConverIntMatrixToString(UserLevelMap.userMap);
            PlayerPrefs.SetString("UserMap", userMap);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The tool buttons call this with "undestroy" or "clear".
    /// </summary>
    public void SetConstruction(string construction)
    {
        UserLevelMap.construction = construction;
    }

    public void ClearMap()
    {
        // Only objects tagged itemmap are destroyed; background tiles stay and match the zeroed
        // cells.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("itemmap"))
        {
            Destroy(item);
        }
        for (int i = 0; i < UserLevelMap.maxILevelMap; i++)
        {
            for (int j = 0; j < UserLevelMap.maxJLevelMap; j++)
            {
                UserLevelMap.userMap[i, j] = 0;
            }
        }

        string userMap = Singleton.Instance().ConverIntMatrixToString(UserLevelMap.userMap);
        PlayerPrefs.SetString("UserMap", userMap);
        PlayerPrefs.Save();
    }

    public void ViewMap()
    {
        GameContext.userMap = true;
        Application.LoadLevel("MainGame");
    }
    public void ShowPopUpCreatLevel()
    {
        popUp.SetActive(true);
        textfield.Select();

    }
    public void CreatLevelFile()
    {
        // int.Parse throws FormatException on non-numeric text and leaves the popup open; input
        // "7" gives level7.txt under Application.dataPath/LevelData.
        int index = int.Parse(textfield.text);
        string levelName = @"level" + index + ".txt";
        filePath = Application.dataPath + "/LevelData/" + levelName;
        Singleton.Instance().CreatNewTXT(filePath);

        popUp.SetActive(false);
    }
    public void WriteMatrixToFile()
    {
        string userMap = PlayerPrefs.GetString("UserMap");
        int[] intMatrix = Singleton.Instance().ConverStringToIntArray(userMap);
        int[,] array2D = Singleton.Instance().ConvertMatrix(intMatrix, UserLevelMap.maxILevelMap, UserLevelMap.maxJLevelMap);

        // Writes the live static matrix, not the PlayerPrefs copy decoded above.
        Singleton.Instance().WriteMatrixToFile2(UserLevelMap.userMap, filePath);
        Debug.Log("write ok");
    }

    public void ReadFileTxt()
    {
        string s = Singleton.Instance().ReadFileTXT(filePath);
        Debug.Log(s);
    }
}
