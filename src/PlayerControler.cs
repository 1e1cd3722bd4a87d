using UnityEngine;
using System.Collections;

/// <summary>
/// The player's bombs and speed for this level, taken from GameContext at Start.
/// </summary>
public class PlayerControler : MonoBehaviour {

	public int curNumberBoom;
	public float curSpeed;
	// How long a bought shield lasts, in seconds.
	public float timeProtect = 10f;

	static PlayerControler mInstance;
	public static PlayerControler Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType (typeof(PlayerControler)) as PlayerControler;
			}
			return mInstance;
		}
	}

	void Start () {
		curNumberBoom = GameContext.numberInitBom;
		curSpeed = GameContext.speedPlayer;
	}

	/// <summary>
	/// Places one bomb on the tile that PosBoom last entered, unless no bomb is left, no tile is
	/// known yet, or a bomb already stands there.
	/// </summary>
	public void InitBoom () {
		GameObject tile = PosBoom.Instance.BoomPosition ();
		if (curNumberBoom <= 0 || tile == null) {
			return;
		}
		foreach (BoomPlayer bom in FindObjectsOfType<BoomPlayer> ()) {
			if (bom.transform.position == tile.transform.position) {
				return;
			}
		}
		curNumberBoom--;
		Instantiate (GameMananger.Instance.boom, tile.transform.position, Quaternion.identity);
		Debug.Log ("bomb placed on " + tile.name);
	}

	public void StartProtectPlayer () {
		StartCoroutine (ProtectPlayer ());
	}

	IEnumerator ProtectPlayer () {
		GameContext.isShield = true;
		yield return new WaitForSeconds (timeProtect);
		GameContext.isShield = false;
	}
}
