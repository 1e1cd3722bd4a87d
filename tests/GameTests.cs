/*
 * Xunit tests load the MainGame scene and check the bomb button's size, when a tap or touch may
 * place a bomb, the fuse and its flames, bomb sorting, level switching, spinning pickups and
 * click-to-move. Tiles are found by their "background x y" names. EnterTile comes before each
 * placement and Tile gives a tile's position, and frames are advanced through Engine and Scenes so
 * timed behaviour can play out.
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class GameTests : World
{
	/// <summary>
	/// Counts the live bombs in the scene; tests compare it before and after taps and timers.
	/// </summary>
	static int Bombs { get { return Object.FindObjectsOfType<BoomPlayer>().Length; } }

	[Fact]
	public void Bomb_button_is_sized_to_the_screen()
	{
		Load("MainGame");
		Rect inset = Find<GUITexture>("Button Boom").pixelInset;
		// The inset starts at x 2000 and y 80 and is 240 pixels square, and the touch test below
		// aims inside these bounds.
		Assert.Equal(new[] { 2000f, 80f, 240f, 240f }, new[] { inset.x, inset.y, inset.width, inset.height });
	}

	[Fact]
	public void A_tap_or_touch_places_one_bomb_on_the_entered_tile_when_allowed()
	{
		GameContext.numberInitBom = 3;
		Load("MainGame");
		GameObject button = GameObject.Find("Button Boom");
		EasyTouch.Tap(button);
		// Before any tile has been entered, a tap places nothing.
		Assert.Equal(0, Bombs);

		EnterTile("background 3 4");
		// An open dialog and a dead player each block the tap, and each flag is reset straight
		// after so only one block applies at a time.
		GameContext.isShowDialog = true;
		EasyTouch.Tap(button);
		GameContext.isShowDialog = false;
		GameContext.playerDie = true;
		EasyTouch.Tap(button);
		GameContext.playerDie = false;
		Assert.Equal(0, Bombs);

		EasyTouch.Tap(button);
		EasyTouch.Tap(button);
		// Two taps on the same tile still leave one bomb there, and the carried count drops only
		// from 3 to 2, so the second tap was refused.
		Assert.Equal(Tile("background 3 4"), Object.FindObjectsOfType<BoomPlayer>().Single().transform.position);
		Assert.Equal(2, PlayerControler.Instance.curNumberBoom);

		EnterTile("background 4 4");
		// A touch beginning at (2100, 100) lies inside the button's inset (x 2000–2240, y 80–320)
		// and places a second bomb on the new tile.
		Input.touches = new[] { new Touch { position = new Vector2(2100, 100), phase = TouchPhase.Began } };
		Engine.Frame();
		EnterTile("background 5 4");
		// With no bombs left to carry, the last tap adds nothing, so the total stays at 2.
		PlayerControler.Instance.curNumberBoom = 0;
		EasyTouch.Tap(button);
		Assert.Equal(2, Bombs);
	}

	[Fact]
	public void A_bomb_goes_off_by_itself_with_flames_each_way_that_vanish()
	{
		GameContext.typeBomPlayer = 2;
		Load("MainGame");
		EnterTile("background 2 4");
		PlayerControler.Instance.InitBoom();
		// The bomb is still there at 1.9 seconds and gone by 2.1, so its fuse ends in between, and
		// the explosion returns it to the player's count.
		Scenes.Frames(1.9f);
		Assert.Equal(1, Bombs);
		Scenes.Frames(0.2f);
		Assert.Equal(0, Bombs);
		Assert.Equal(1, PlayerControler.Instance.curNumberBoom);
		Vector3 at = Tile("background 2 4");
		Vector3[] flames = Object.FindObjectsOfType<nhanhbom>().Select(f => f.transform.position - at).ToArray();
		// With typeBomPlayer at 2 the blast makes nine flames, among them one a tile to the right
		// and one a tile below the bomb, and all are gone 0.45 seconds later.
		Assert.Equal(9, flames.Length);
		Assert.Contains(new Vector3(1f, 0), flames);
		Assert.Contains(new Vector3(0, -1f), flames);
		Scenes.Frames(0.45f);
		Assert.Empty(Object.FindObjectsOfType<nhanhbom>());

		// A remote bomb does not go off by itself and is still there after three seconds.
		GameContext.isRemoteBomb = true;
		PlayerControler.Instance.InitBoom();
		Scenes.Frames(3f);
		Assert.Equal(1, Bombs);
	}

	[Fact]
	public void A_bomb_touching_the_player_is_drawn_above_it()
	{
		Load("MainGame");
		EnterTile("background 2 4");
		PlayerControler.Instance.InitBoom();
		BoomPlayer bomb = Object.FindObjectsOfType<BoomPlayer>().Single();
		// When the bomb touches the player's collider, its sorting order is raised to 3.
		bomb.gameObject.SendMessage("OnTriggerEnter2D", Find<Collider2D>("Player"));
		Assert.Equal(3, bomb.GetComponent<Renderer>().sortingOrder);
	}

	[Fact]
	public void Next_level_button_loads_the_next_level_and_wraps_to_the_first()
	{
		Load("MainGame");
		Assert.NotNull(GameObject.Find("background 0 0"));
		GameObject.Find("Button Next").SendMessage("OnMouseDown");
		Engine.Frame();
		// Level 1 draws background tiles and level 2 draws undestroy tiles at 0 0; from level 3
		// the button wraps back to level 1.
		Assert.Equal(2, GameMananger.level);
		Assert.NotNull(GameObject.Find("undestroy 0 0"));
		GameMananger.level = 3;
		GameObject.Find("Button Next").SendMessage("OnMouseDown");
		Engine.Frame();
		Assert.Equal(1, GameMananger.level);
		Assert.NotNull(GameObject.Find("background 0 0"));
	}

	[Fact]
	public void Rotate_and_RotateObj_spin()
	{
		Load("MainGame");
		// Three half-second frames make 1.5 seconds, after which Coin reads -20 degrees and Star
		// about 12.16.
		for (int i = 0; i < 3; i++) Engine.Frame(0.5f);
		Assert.Equal(-20f, GameObject.Find("Coin").transform.localRotation.eulerAngles.z);
		Assert.Equal(12.16f, GameObject.Find("Star").transform.localRotation.eulerAngles.z, 3);
	}

	[Fact]
	public void A_click_on_Ground_sends_the_agent_there()
	{
		Load("MainGame");
		Transform agent = GameObject.Find("Agent").transform;
		// A click on a background tile leaves the agent where it is; a click at (16, -2) moves it
		// there, with z kept at 0.75.
		Scenes.Click(Tile("background 2 4"));
		Assert.Equal(Vector3.zero, agent.position);
		Scenes.Click(new Vector3(16, -2));
		Assert.Equal(new Vector3(16, -2, 0.75f), agent.position);
	}
}
