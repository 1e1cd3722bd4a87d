using UnityEngine;
using System.Collections;

/// <summary>
/// A placed bomb. It goes off by itself timeBoom seconds after it is placed, unless the remote bomb
/// is on; then only BomNo sets it off.
/// </summary>
public class BoomPlayer : MonoBehaviour {

	public float timeBoom = 2f;

	void Start () {
		if (!GameContext.isRemoteBomb) {
			StartCoroutine (WaitBomNo ());
		}
	}

	IEnumerator WaitBomNo () {
		yield return new WaitForSeconds (timeBoom);
		BomNo ();
	}

	/// <summary>
	/// Flames on this tile and on typeBomPlayer tiles (0.5 apart) each way; the bomb goes back to
	/// the player.
	/// </summary>
	public void BomNo () {
		GameObject flame = GameMananger.Instance.nhanhbom;
		Vector3 pos = transform.position;
		Instantiate (flame, pos, Quaternion.identity);
		for (int k = 1; k <= GameContext.typeBomPlayer; k++) {
			Instantiate (flame, pos + new Vector3 (k * 0.5f, 0), Quaternion.identity);
			Instantiate (flame, pos + new Vector3 (-k * 0.5f, 0), Quaternion.identity);
			Instantiate (flame, pos + new Vector3 (0, k * 0.5f), Quaternion.identity);
			Instantiate (flame, pos + new Vector3 (0, -k * 0.5f), Quaternion.identity);
		}
		PlayerControler.Instance.curNumberBoom++;
		Debug.Log ("bomb went off at " + pos);
		Destroy (gameObject);
	}
}
