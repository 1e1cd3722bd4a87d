/*
 * Tracks the last "background"-tagged object this trigger collider entered, keeping that object
 * and its i and j indices from GameUtil; BoomPosition returns the object.
 */
using UnityEngine;
using System.Collections.Generic;
public class PosBoom : MonoBehaviour {
	private GameObject posBoom;
	public int i;
	public  int j;
	private static PosBoom mInstance;
	public List<Collider> listTrigger;
	public static PosBoom Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType<PosBoom> ();
			}	
			return mInstance;
		}
	}
	void OnTriggerEnter (Collider other){
		// Other tags are ignored, so BoomPosition returns null until the first background entry.
		if (other.gameObject.tag == "background") {
			posBoom = other.gameObject;
			i = GameUtil.Instance().getI(posBoom);
			j = GameUtil.Instance().getJ(posBoom);
		}
	}
	void OnTriggerExit(Collider other){

	}
	//lay vi tri cuc tuc BOOm
	public GameObject BoomPosition(){
		return posBoom;
	}
}
