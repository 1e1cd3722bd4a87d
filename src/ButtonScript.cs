using UnityEngine;

public class ButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Needs a collider on this object for OnMouseDown to fire.
	/// </summary>
	void OnMouseDown() {
		GameMananger.Instance.NextLevel ();
	}
}
