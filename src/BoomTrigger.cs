/*
 * Component whose lifecycle and 2D trigger handlers are empty, so it reacts to nothing.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BoomTrigger : MonoBehaviour
{

	void Start ()
	{
		
	}
	
	void Update ()
	{

	}

	void OnTriggerEnter2D(Collider2D other) {

	}
}
