using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class nhanhbom : MonoBehaviour
{
	public int key;
	// Use this for initialization
	void Start ()
	{
		// Removes itself 0.4 s after it appears.
		Destroy (gameObject, 0.4f);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
