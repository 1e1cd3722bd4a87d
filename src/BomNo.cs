/*
 * Draws this object just above any Player-tagged object that enters its 2D trigger, by copying
 * that renderer's sortingOrder plus one.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BomNo : MonoBehaviour
{
	static int playerSortingOrder;


	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			playerSortingOrder = other.gameObject.GetComponent<Renderer> ().sortingOrder;

			gameObject.GetComponent<Renderer> ().sortingOrder = playerSortingOrder + 1;


		}
	}
}
