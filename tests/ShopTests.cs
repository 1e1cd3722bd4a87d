/*
 * Xunit tests load MainGame and drive ShopManager through opening and closing the shop, coin
 * totals, buying each item, the shield timer and the remote bomb. State joins every value the
 * items change into one string, so a purchase can be compared before and after. Each item is tried
 * one coin short, then at its exact price, then with every stat already at its cap.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class ShopTests : World
{
	static ShopManager Shop { get { return ShopManager.Instance; } }

	static void PlaceBomb()
	{
		EnterTile("background 2 4");
		PlayerControler.Instance.InitBoom();
	}

	[Fact]
	public void Shop_opens_only_in_active_play_and_closing_resumes_and_sets_off_bombs()
	{
		Load("MainGame");
		// Pause, an open dialog or game over each keeps the shop shut on its own; all three flags
		// are reset before the next try.
		foreach (System.Action block in new System.Action[] { () => GameContext.isPause = true, () => GameContext.isShowDialog = true, () => GameContext.gameOver = true })
		{
			block();
			Scenes.Press("Button Shop");
			Assert.False(Shop.shop.activeSelf);
			GameContext.isPause = GameContext.isShowDialog = GameContext.gameOver = false;
		}

		Scenes.Press("Button Shop");
		Assert.True(Shop.shop.activeSelf && Shop.fade.activeSelf && GameContext.isPause && GameContext.isShowDialog);
		Assert.False(Shop.joyStick.activeSelf);
		PlaceBomb();
		// Closing resumes play and sets off placed bombs at once, but the shop panel stays active
		// until a few frames have passed.
		Scenes.Press("Button CloseShop");
		Assert.False(GameContext.isPause || GameContext.isShowDialog || Shop.fade.activeSelf);
		Assert.True(Shop.joyStick.activeSelf && Shop.shop.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<BoomPlayer>());
		Scenes.Frames(0.2f);
		Assert.False(Shop.shop.activeSelf);
	}

	[Fact]
	public void Coins_show_on_both_labels_and_are_saved()
	{
		PlayerPrefs.SetInt("TotalCoin", 700);
		Load("MainGame");
		Assert.Equal("700", Shop.lblTotalCoin.text);
		Assert.Equal("700", Shop.lblTotalCoinInShop.text);
		// Adding 50 to 700 and taking 100 gives 650, both on the two labels and in PlayerPrefs.
		Shop.AddCoin(50);
		Shop.MinusCoin(100);
		Assert.Equal("650", Shop.lblTotalCoin.text);
		Assert.Equal("650", Shop.lblTotalCoinInShop.text);
		Assert.Equal(650, PlayerPrefs.GetInt("TotalCoin"));
		Assert.Equal("250", Shop.listLblItem[2].text);
	}

	static string State()
	{
		// Fields in order: initial bombs, carried bombs, bomb type, speed, shield, lives, whole
		// seconds left, remote bomb flag and whether its button is shown.
		return GameContext.numberInitBom + " " + PlayerControler.Instance.curNumberBoom + " " + GameContext.typeBomPlayer + " "
			+ PlayerControler.Instance.curSpeed + " " + GameContext.isShield + " " + GameContext.NUMBER_LIVES_PLAYER + " "
			+ (int)GameScreenControl.Instance.totalTime + " " + GameContext.isRemoteBomb + " " + Shop.btnRemoteBomb.activeSelf;
	}

	/// <summary>
	/// From the base "1 1 1 2 False 3 179 False False", item 3 adds a bomb, 5 raises the bomb type,
	/// 1 lifts speed to 2.26, 10 gives the shield, 9 adds a life, 7 adds 60 seconds and 2 turns on
	/// the remote bomb and its button.
	/// </summary>
	[Theory]
	[InlineData(3, 150, "2 2 1 2 False 3 179 False False")]
	[InlineData(5, 150, "1 1 2 2 False 3 179 False False")]
	[InlineData(1, 150, "1 1 1 2.26 False 3 179 False False")]
	[InlineData(10, 200, "1 1 1 2 True 3 179 False False")]
	[InlineData(9, 200, "1 1 1 2 False 4 179 False False")]
	[InlineData(7, 250, "1 1 1 2 False 3 239 False False")]
	[InlineData(2, 400, "1 1 1 2 False 3 179 True True")]
	public void Each_item_checks_price_then_cap_then_gives_its_effect(int item, int price, string effect)
	{
		Load("MainGame");
		// After 0.9 seconds the truncated clock reads 179 in every row.
		Scenes.Frames(0.9f);
		string before = State();
		// At one coin short nothing changes, and the not-enough-money notice shows at full alpha.
		Shop.AddCoin(price - 1);
		Scenes.Press("Button Item " + item);
		Assert.Equal(before, State());
		Assert.Equal(GameContext.notifiNotEnoughMoney, Shop.lblNotification.text);
		Assert.Equal(1f, Shop.bgNotification.GetComponent<TweenAlpha>().value);

		Shop.AddCoin(1);
		Scenes.Press("Button Item " + item);
		Assert.Equal(effect, State());
		Assert.Equal("0", Shop.lblTotalCoin.text);

		// Item 7 is not tried at a cap.
		if (item == 7) return;
		Shop.AddCoin(1000);
		// With every stat at its top, any item is refused with the max notice and the 1000 coins
		// stay.
		GameContext.numberInitBom = GameContext.typeBomPlayer = 5;
		GameContext.speedPlayer = GameContext.maxSpeedPlayer;
		GameContext.NUMBER_LIVES_PLAYER = 5;
		GameContext.isShield = GameContext.isRemoteBomb = true;
		Scenes.Press("Button Item " + item);
		Assert.Equal(GameContext.notifiMaxItemBuy, Shop.lblNotification.text);
		Assert.Equal("1000", Shop.lblTotalCoin.text);
	}

	[Fact]
	public void Shield_ends_after_its_time()
	{
		Load("MainGame");
		Shop.AddCoin(200);
		Scenes.Press("Button Item 10");
		// The shield lasts between 9.9 and 10.1 seconds.
		Scenes.Frames(9.9f);
		Assert.True(GameContext.isShield);
		Scenes.Frames(0.2f);
		Assert.False(GameContext.isShield);
	}

	[Fact]
	public void Remote_bomb_button_shows_at_start_and_deactivating_sets_off_every_bomb()
	{
		GameContext.isRemoteBomb = true;
		Load("MainGame");
		Assert.True(Shop.btnRemoteBomb.activeSelf);
		PlaceBomb();
		Scenes.Frames(3f);
		Assert.Single(Object.FindObjectsOfType<BoomPlayer>());
		// The remote bomb is still in place after three seconds, with no bombs left to carry.
		Assert.Equal(0, PlayerControler.Instance.curNumberBoom);

		// Deactivating hides the button, clears the flag, sets off the bomb and returns it to the
		// count.
		Shop.DeactivateRemoteBomb();
		Assert.False(Shop.btnRemoteBomb.activeSelf || GameContext.isRemoteBomb);
		Assert.Empty(Object.FindObjectsOfType<BoomPlayer>());
		Assert.Equal(1, PlayerControler.Instance.curNumberBoom);
	}
}
