/*
 * Spins the object about its local z axis by speed degrees roughly every sixtieth of a second,
 * from a coroutine that runs only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour {

	public float speed;	

	Transform trans;
	Vector3 rotation;
	
	// Use this for initialization
	void Start () {
		trans = transform;
		rotation = trans.localRotation.eulerAngles;
	}

	void OnEnable() {
		StartCoroutine("UpdateRotate");
	}

	void OnDisable() {
		StopCoroutine("UpdateRotate");
	}
	
	IEnumerator UpdateRotate() {

		while(true) {

			yield return new WaitForSeconds(0.0166666668f);
			rotation.z -= speed;
			trans.localRotation = Quaternion.Euler(rotation);

		}

	}
	
}
