/*
 * Sets up the run and then builds each scene inside Engine.Load. Setup fills Engine.Scenes, the
 * table that Application.LoadLevel looks up, so it must run before any load. Each scene method
 * makes that scene's objects and refills buttons with handlers that hold those objects. Press,
 * Click and Frames act for the player and the clock, and Click and Frames do it by stepping
 * Engine.Frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scenes as the editor would have wired them,
/// registers them for Application.LoadLevel, and gives the player's input.
/// </summary>
public static class Scenes
{
	/// <summary>Each button's name and what its click calls, for the scene loaded last.</summary>
	public static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

	/// <summary>Registers the scenes and points Application.dataPath at a fresh copy of LevelData.</summary>
	public static void Setup()
	{
		Engine.Scenes["Settings"] = Settings;
		Engine.Scenes["MainGame"] = MainGame;
		Engine.Scenes["UserMap"] = UserMap;
		// Each run gets a new folder, so level files the editor writes never meet another run's;
		// GameMananger reads dataPath/LevelData/level{n}.txt.
		Application.dataPath = Path.Combine(Path.GetTempPath(), "bombmaze-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.dataPath + "/LevelData");
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "LevelData")))
			File.Copy(file, Application.dataPath + "/LevelData/" + Path.GetFileName(file));
	}

	/// <summary>A button's click; as in Unity, an exception in its handler is logged.</summary>
	public static void Press(string button)
	{
		// A name the current scene did not register throws KeyNotFoundException inside the try, so
		// that too is only logged and the run goes on.
		try { buttons[button](); } catch (Exception e) { Debug.LogException(e); }
	}

	/// <summary>A mouse click at a point: the button goes down for one frame and comes up on the next.</summary>
	public static void Click(Vector3 position)
	{
		// Engine's Camera.ScreenPointToRay takes a point's x and y as world coordinates, so
		// passing a tile's position clicks that tile.
		Input.mousePosition = position;
		Input.mouseHeld = Input.mouseDown = true;
		// Engine.Frame clears mouseDown and mouseUp at its end, so GetMouseButtonDown is true only
		// in this frame and GetMouseButtonUp only in the next.
		Engine.Frame();
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Engine.Frame();
	}

	public static void Frames(float seconds)
	{
		// Steps by 0.02 s, Engine.Frame's default delta; for example, 3 seconds give about 150
		// frames.
		for (float t = 0; t < seconds; t += 0.02f) Engine.Frame();
	}

	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// While a scene loads, objects are not live yet, so SetActive(false) only marks them. Load
		// later wakes the active roots and their active children, and an inactive object stays out
		// of Find until it is activated.
		go.tag = tag;
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, "Untagged", parent).AddComponent<T>();
	}

	static GameObject MainCamera()
	{
		// Camera.main looks for this tag. A z of -10 puts ray origins in front of tiles at z 0,
		// since Raycast skips colliders whose front face lies behind the origin.
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Tile(string name, string tag, float depth)
	{
		// Prefab keeps the template out of the scene, so only its Instantiate copies can be found
		// or hit. depth is the collider's z size, which puts its front face at z minus depth/2.
		GameObject tile = Engine.Prefab(Make(name, tag));
		tile.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, depth);
		return tile;
	}

	static UIToggle[] Toggles(Setting setting, int group, Action onChange, params string[] names)
	{
		UIToggle[] toggles = new UIToggle[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			toggles[i] = Make<UIToggle>("Toggle " + names[i], setting.transform);
			// Toggles that share a nonzero group turn each other off, so groups 1 to 3 keep music,
			// sound and language apart.
			toggles[i].group = group;
			toggles[i].onChange = onChange;
		}
		return toggles;
	}

	public static void Settings()
	{
		// buttons is shared by all scenes, so each builder first drops the last scene's handlers.
		buttons.Clear();
		Setting setting = Make<Setting>("Setting");
		setting.toggleMusic = Toggles(setting, 1, setting.OnChangeValueToggleMusic, "Music On", "Music Off");
		setting.toggleSound = Toggles(setting, 2, setting.OnChangeValueToggleSound, "Sound On", "Sound Off");
		setting.toggleLanguage = Toggles(setting, 3, setting.OnChangeValueToggleLanguage, "VN", "EN", "RU", "CN");
		GameObject music = Make("BackgroundMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundMusic>();
		Make<UIPlaySound>("Button Play");
		Make<UIPlaySound>("Button Back");
	}

	public static void MainGame()
	{
		buttons.Clear();
		MainCamera();

		GameMananger game = Make<GameMananger>("GameMananger");
		game.background = Tile("background", "background", 0.5f);
		game.itemUndestroy = Tile("undestroy", "undestroy", 0.5f);
		game.boom = Engine.Prefab(Make("boom", "boom"));
		game.boom.AddComponent<Renderer>();
		game.boom.AddComponent<Collider2D>();
		game.boom.AddComponent<BoomPlayer>();
		game.boom.AddComponent<BomNo>();
		game.nhanhbom = Engine.Prefab(Make("nhanhbom"));
		game.nhanhbom.AddComponent<nhanhbom>();

		GameObject player = Make("Player", "Player");
		player.AddComponent<Renderer>().sortingOrder = 2;
		player.AddComponent<Collider2D>();
		player.AddComponent<PlayerControler>();
		Make<PosBoom>("PosBoom", player.transform).gameObject.AddComponent<Collider>();

		GameScreenControl screen = Make<GameScreenControl>("GameScreen");
		screen.lblTime = Make<UILabel>("Label Time", screen.transform);
		screen.lblLives = Make<UILabel>("Label Lives", screen.transform);

		ShopManager shop = Make<ShopManager>("ShopManager");
		// Shop starts inactive, so its labels are not found until Shop is activated.
		shop.shop = Make("Shop", "Untagged", null, false);
		shop.fade = Make("Fade", "Untagged", null, false);
		shop.joyStick = Make("Joystick");
		shop.bgNotification = Make("Notification");
		shop.bgNotification.AddComponent<TweenAlpha>();
		shop.lblNotification = Make<UILabel>("Label Notification", shop.bgNotification.transform);
		shop.btnRemoteBomb = Make("Button RemoteBomb", "Untagged", null, false);
		shop.lblTotalCoin = Make<UILabel>("Label TotalCoin");
		shop.lblTotalCoinInShop = Make<UILabel>("Label TotalCoin Shop", shop.shop.transform);
		shop.listLblItem = new List<UILabel>();
		// Labels are added to listLblItem in this order; ItemShop names 3 bomb up and 1 speed up.
		int[] items = { 3, 5, 7, 10, 2, 1, 9 };
		foreach (int item in items)
		{
			shop.listLblItem.Add(Make<UILabel>("Label Price " + item, shop.shop.transform));
			// Each iteration has its own item, so each button selects its own number before
			// buying.
			buttons["Button Item " + item] = () => { shop.SelectItem(item); shop.BuyItem(); };
		}
		buttons["Button Shop"] = shop.ShowShop;
		buttons["Button CloseShop"] = shop.HideShop;
		buttons["Button Invite"] = shop.InviteFriend;
		buttons["Button RemoteBomb"] = game.BomNo;

		GameObject bombButton = Make("Button Boom");
		bombButton.AddComponent<GUITexture>().pixelInset = new Rect(1000, 40, 120, 120);
		bombButton.AddComponent<ButtonBoom>();
		Make<ButtonScript>("Button Next").gameObject.AddComponent<Collider>();
		Make<Rotate>("Coin").speed = 5;
		Make<RotateObj>("Star");

		GameObject ground = Make("Ground", "Ground");
		ground.transform.position = new Vector3(17, -2.5f, 1);
		ground.AddComponent<Collider>().size = new Vector3(6, 6, 0.5f);
		GameObject agent = Make("Agent");
		agent.AddComponent<NavMeshAgent>();
		agent.AddComponent<TestNavMeshAgent2>();
	}

	public static void UserMap()
	{
		buttons.Clear();
		InitUserMap editor = MainCamera().AddComponent<InitUserMap>();
		editor.background = Tile("background", "background", 0.5f);
		// Items stand in front of the background they are placed on, so a click finds them first.
		editor.itemUndestroy = Tile("undestroy", "itemmap", 1f);
		editor.touchList2 = new List<GameObject>();
		editor.popUp = Make("PopUp", "Untagged", null, false);
		// PopUp starts inactive, so Find sees Input Level only once PopUp is active; Program
		// presses Button Create before looking for it.
		editor.textfield = Make<InputField>("Input Level", editor.popUp.transform);
		editor.btnSave = Make("Button Save");
		editor.btnReset = Make("Button Reset");
		Make("Map");

		buttons["Button Undestroy"] = () => editor.SetConstruction("undestroy");
		buttons["Button Clear"] = () => editor.SetConstruction("clear");
		buttons["Button ClearMap"] = editor.ClearMap;
		buttons["Button View"] = editor.ViewMap;
		buttons["Button Create"] = editor.ShowPopUpCreatLevel;
		buttons["Button OK"] = editor.CreatLevelFile;
		buttons["Button Write"] = editor.WriteMatrixToFile;
		buttons["Button Read"] = editor.ReadFileTxt;
	}
}
