/*
 * Drives one scripted run. Scenes.Setup must come first, because every LoadLevel looks its scene
 * up in what Setup registers. Each step then loads a scene, presses buttons or raises events, and
 * runs frames so that Start, coroutines and FB's delayed answers happen before a result is logged.
 * Every GameObject.Find needs its object active in the scene loaded last.
 */
using System;
using UnityEngine;

/// <summary>
/// One short pass through the game: settings, the shop, a Facebook invite, a bomb, the next level
/// and the map editor, printing what the scripts log.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Setup();

		Application.LoadLevel("Settings");
		Scenes.Frames(0.1f);
		GameObject.Find("Toggle Music Off").GetComponent<UIToggle>().value = true;
		GameObject.Find("Toggle Sound Off").GetComponent<UIToggle>().value = true;

		Application.LoadLevel("MainGame");
		Scenes.Frames(0.1f);
		ShopManager.Instance.AddCoin(500);
		Scenes.Press("Button Shop");
		Scenes.Press("Button Item 3");
		Scenes.Press("Button Item 1");
		Scenes.Press("Button CloseShop");
		Debug.Log("coins: " + GameObject.Find("Label TotalCoin").GetComponent<UILabel>().text);

		FB.friends.AddRange(new[] { "An", "Binh", "Chi" });
		Scenes.Press("Button Invite");
		// FB answers each call on a later frame, so the invite's outcome reaches the notification
		// label only after these frames.
		Scenes.Frames(0.3f);
		Debug.Log(GameObject.Find("Label Notification").GetComponent<UILabel>().text + ", lives: " + GameContext.NUMBER_LIVES_PLAYER);

		// Raises PosBoom's trigger with the collider of the tile at row 3, column 4, as the player
		// walking onto it would.
		GameObject.Find("PosBoom").SendMessage("OnTriggerEnter", GameObject.Find("background 3 4").GetComponent<Collider>());
		EasyTouch.Tap(GameObject.Find("Button Boom"));
		// Three seconds outlast the bomb's two-second timeBoom, as long as the remote bomb is off.
		Scenes.Frames(3f);
		GameObject.Find("Button Next").SendMessage("OnMouseDown");
		Scenes.Frames(0.1f);

		Application.LoadLevel("UserMap");
		Scenes.Frames(0.1f);
		Scenes.Press("Button Undestroy");
		Scenes.Click(GameObject.Find("background 2 4").transform.position);
		Scenes.Click(GameObject.Find("background 3 5").transform.position);
		Scenes.Press("Button Clear");
		Scenes.Click(GameObject.Find("undestroy 3 5").transform.position);
		Scenes.Press("Button Create");
		GameObject.Find("Input Level").GetComponent<UnityEngine.UI.InputField>().text = "7";
		Scenes.Press("Button OK");
		Scenes.Press("Button Write");
		Scenes.Press("Button Read");
		Scenes.Press("Button View");
		Scenes.Frames(0.1f);
		Debug.Log("the user's map shows undestroy 2 4: " + (GameObject.Find("undestroy 2 4") != null));
	}
}
