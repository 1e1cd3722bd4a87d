using UnityEngine;

/// <summary>
/// Draws the MainGame grid at Start: the user's map after the editor's ViewMap, else the current
/// level's file. Holds the tile, bomb and flame prefabs.
/// </summary>
public class GameMananger : MonoBehaviour {

	public GameObject background;
	public GameObject itemUndestroy;
	public GameObject boom;
	public GameObject nhanhbom;

	// The level being played, 1 to 3.
	public static int level = 1;

	static GameMananger mInstance;
	public static GameMananger Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType (typeof(GameMananger)) as GameMananger;
			}
			return mInstance;
		}
	}

	void Start () {
		int[,] map = UserLevelMap.userMap;
		if (!GameContext.userMap) {
			string text = Singleton.Instance ().ReadFileTXT (Application.dataPath + "/LevelData/level" + level + ".txt");
			int[] cells = Singleton.Instance ().ConverStringToIntArray (text);
			map = Singleton.Instance ().ConvertMatrix (cells, UserLevelMap.maxILevelMap, UserLevelMap.maxJLevelMap);
		}
		Debug.Log (GameContext.userMap ? "MainGame: the user's map" : "MainGame: level " + level);
		// Named and placed as InitUserMap.InitMapDraw does; only 0 and 6 are drawn.
		for (int i = 0; i < UserLevelMap.maxILevelMap; i++) {
			for (int j = 0; j < UserLevelMap.maxJLevelMap; j++) {
				GameObject prefab = map [i, j] == 0 ? background : map [i, j] == 6 ? itemUndestroy : null;
				if (prefab != null) {
					GameObject tile = Instantiate (prefab, new Vector3 (j * 0.5f, -i * 0.5f), transform.rotation) as GameObject;
					tile.name = (prefab == background ? "background " : "undestroy ") + i + " " + j;
					tile.transform.parent = transform;
				}
			}
		}
	}

	/// <summary>
	/// After the third level comes the first again.
	/// </summary>
	public void NextLevel () {
		level = level % 3 + 1;
		GameContext.userMap = false;
		Application.LoadLevel ("MainGame");
	}

	/// <summary>
	/// Sets off every bomb in the scene.
	/// </summary>
	public void BomNo () {
		foreach (BoomPlayer bom in FindObjectsOfType<BoomPlayer> ()) {
			bom.BomNo ();
		}
	}
}
