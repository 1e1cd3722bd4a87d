/*
 * Runs the in-game shop: keeps the coin total, shows it and item prices in labels, and sells
 * upgrades that change shared GameContext values and the player or screen objects. Item buttons
 * store a type through SelectItem, then BuyItem routes it to one purchase method, which checks
 * coins, then a per-item limit, and on success applies the item, deducts through MinusCoin and
 * posts a notification. Friend invites pause the game until the Facebook callback returns.
 * Notifications share one label, with a counter so only the latest fades out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenbeDor;

public class ShopManager : MonoBehaviour
{
    public GameObject shop;
    public GameObject joyStick;
    public GameObject bgNotification;
    public GameObject btnRemoteBomb;

    public UILabel lblNotification;
    public GameObject fade;

    public UILabel lblTotalCoin;
    public UILabel lblTotalCoinInShop;

    /// <summary>
    /// Public and static, so it can be set from outside; Instance fills it lazily.
    /// </summary>
    public static ShopManager mInstance;

    public List<UILabel> listLblItem;

    /// <summary>
    /// Cached copy of the saved coin total, loaded in Start; every change goes through AddCoin or
    /// MinusCoin, which refresh both labels and save it.
    /// </summary>
    private int totalCoin = 0;
    /// <summary>
    /// Counts showNotification calls so an older call can tell that a newer one has taken over the
    /// label.
    /// </summary>
    private int notificationCount = 0;

    public static ShopManager Instance
    {
        get
        {
            // Searches the scene only while nothing is cached; if no ShopManager exists it returns
            // null and searches again on the next access.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ShopManager)) as ShopManager;
            }
            return mInstance;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // A missing TotalCoin key reads as 0.
        totalCoin = PlayerPrefs.GetInt("TotalCoin");
        SetTextCostItem();
        // Restores the remote bomb button when the flag was already set before this shop started.
        if(GameContext.isRemoteBomb)
        {
            btnRemoteBomb.SetActive(true);
        }
    }

    public void InviteFriend()
    {
        // The game stays paused while the invite is open; CallBackInviteFriend clears the flag on
        // any outcome.
        GameContext.isPause = true;
        BPSocial.Instance.InviteFriend(new FacebookActionFinishCallabck(CallBackInviteFriend));
    }

    private void CallBackInviteFriend(ActionFacebook action, ActionState statae)
    {
        GameContext.isPause = false;
        // Only a successful invite rewards; error, cancel or missing permission just unpause.
        if (action == ActionFacebook.InviteFriend && statae == ActionState.Success)
        {
            InviteFriendSuccess();
        }
    }

    private void InviteFriendSuccess()
    {
        // A life is added only while the count is 4 or less; otherwise the max-life notice is
        // shown instead.
        if(GameContext.NUMBER_LIVES_PLAYER <= 4)
        {
            GameScreenControl.Instance.addLives();
            StartCoroutine(showNotification("Your Life +1"));
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiMaxLife));
        }
    }

    #region config shop

    private void SetTextCostItem()
    {
        lblTotalCoin.text = "" + totalCoin;
        lblTotalCoinInShop.text = "" + totalCoin;

        // Display text only; each buy method checks and deducts its own hard-coded cost, so
        // changing a price means editing both places.
        listLblItem[0].text = "" + 150;
        listLblItem[1].text = "" + 150;
        listLblItem[2].text = "" + 250;
        listLblItem[3].text = "" + 200;
        listLblItem[4].text = "" + 400;
        listLblItem[5].text = "" + 150;
        listLblItem[6].text = "" + 200;
    }

    public void AddCoin(int value)
    {
        totalCoin += value;
        lblTotalCoin.text = "" + totalCoin;
        lblTotalCoinInShop.text = "" + totalCoin;
        GameUtil.SaveCoin(totalCoin);
    }

    public void MinusCoin(int value)
    {
        // Callers check the balance first; this only subtracts, refreshes the labels and saves.
        totalCoin -= value;
        lblTotalCoin.text = "" + totalCoin;
        lblTotalCoinInShop.text = "" + totalCoin;
        GameUtil.SaveCoin(totalCoin);
    }

    public void ShowShop()
    {
        // Opens only during active play: not after game over or win, not over another dialog, not
        // while paused.
        if (!GameContext.gameOver && !GameContext.gameWin && !GameContext.isShowDialog && !GameContext.isPause)
        {
            fade.SetActive(true);
            GameUtil.Instance().ShowDialog(shop);
            joyStick.SetActive (false);
        }
    }

    public void HideShop()
    {
        // The hide animation runs as a coroutine, while the joystick, fade and pause flag change
        // at once.
        StartCoroutine(GameUtil.Instance ().HideDialog (shop));
        joyStick.SetActive (true);
        fade.SetActive(false);
        GameContext.isPause = false;
        GameMananger.Instance.BomNo ();
    }

    /// <summary>
    /// The item buttons call this with the item's number before BuyItem.
    /// </summary>
    public void SelectItem(int type)
    {
        GameContext.typeItemShopSelect = type;
    }

    public void BuyItem()
    {
        // The selection persists after a purchase, so pressing buy again repeats the same item; a
        // type with no case does nothing.
        switch(GameContext.typeItemShopSelect)
        {
        case (int)ItemShop.TYPE_BOM_UP:// 3
                BuyItemBonusBom();
                Debug.Log("buy bonus bom");
            break;
        case (int)ItemShop.TYPE_SPEED_UP: // 1
                Debug.Log("buy bonus speed");
                BuyItemSpeed();
            break;
        case (int)ItemShop.TYPE_DRINK:// 5
                Debug.Log("buy bonus drink strengh bom");
                BuyItemDrinkStrengh();
            break;
        case (int)ItemShop.TYPE_REMOTE_BOMB: // 2
                Debug.Log("buy bonus lives");
                BuyItemRemoteBomb();
            break;
        // Types 7 and 9 are matched by literal numbers rather than ItemShop members.
        case 7:
                Debug.Log("buy extra time");
                BuyItemExtraTime();
            break;
        case 9:
                Debug.Log("buy extra life");
                BuyItemLife();
            break;
        case (int)ItemShop.TIME_PROTECT_PLAYER: // 10
                Debug.Log("buy bonus shield");
                BuyItemShield();
            break;
        default:break;
        }
    }

    /// <summary>
    /// Fades in, holds for 2 seconds, then fades out. All calls share one label, so the latest text
    /// replaces any earlier one and holds for its own 2 seconds.
    /// </summary>
    public IEnumerator showNotification(string notification)
    {
        TweenAlpha ta = bgNotification.GetComponent<TweenAlpha>();
        lblNotification.text = notification;
        // Example: call A at 0 s gets number 1, call B at 1 s gets 2 and replaces the text; at 2 s
        // A sees 2 and leaves the fade alone, at 3 s B matches and fades out.
        int number = ++notificationCount;
        ta.PlayForward();
        yield return new WaitForSeconds(2f);
        if (number == notificationCount)
        {
            ta.PlayReverse();
        }
    }

    private void BuyItemBonusBom()
    {
        // Each purchase checks coins before its limit, so a player who is both short of coins and
        // at the limit sees the not-enough-money notice.
        if (totalCoin >= 150)
        {
            // Raises both the starting bomb count, up to 5, and the player's current count.
            if (GameContext.numberInitBom < 5)
            {
                GameContext.numberInitBom++;
                PlayerControler.Instance.curNumberBoom++;
                MinusCoin(150);
                StartCoroutine(showNotification(GameContext.notifiBonusBom));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemDrinkStrengh()
    {
        if (totalCoin >= 150)
        {
            // Bomb strength type rises by one per purchase, up to 5.
            if (GameContext.typeBomPlayer < 5)
            {
                GameContext.typeBomPlayer ++;
                MinusCoin(150);
                StartCoroutine(showNotification(GameContext.notifiDrinkStrengh));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemSpeed()
    {
        if(totalCoin >= 150)
        {
            // The cap is checked before adding 0.26, so speed can end above the max by less than
            // 0.26; e.g. max 3.0 and speed 2.9 give 3.16.
            if(GameContext.speedPlayer < GameContext.maxSpeedPlayer)
            {
                GameContext.speedPlayer += 0.26f;
                PlayerControler.Instance.curSpeed = GameContext.speedPlayer;
                MinusCoin(150);
                StartCoroutine(showNotification(GameContext.notifiBonusSpeed));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemShield()
    {
        if(totalCoin >= 200)
        {
            // A shield cannot be bought while one is active.
            if(!GameContext.isShield)
            {
                PlayerControler.Instance.StartProtectPlayer();
                MinusCoin(200);
                StartCoroutine(showNotification(GameContext.notifiShield));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemLife()
    {
        if (totalCoin >= 200)
        {
            // Same 4-or-less rule as the invite reward; coins are taken only when the life is
            // added.
            if(GameContext.NUMBER_LIVES_PLAYER <= 4)
            {
                GameScreenControl.Instance.addLives();
                MinusCoin(200);
                StartCoroutine(showNotification(GameContext.notifiBonusLives));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemExtraTime()
    {
        if(totalCoin >= 250)
        {
            // Extra time has no limit; each purchase adds 60 to the screen's totalTime.
            GameScreenControl.Instance.totalTime += 60f;
            MinusCoin(250);
            StartCoroutine(showNotification(GameContext.notifiExtraTime));
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    private void BuyItemRemoteBomb()
    {
        if(totalCoin >= 400)
        {
            // Remote bomb is a one-time unlock; ActiveRemoteBomb sets the shared flag and shows
            // the button, which Start also restores.
            if (!GameContext.isRemoteBomb)
            {
                ActiveRemoteBomb();
                MinusCoin(400);
                StartCoroutine(showNotification(GameContext.notifiRemoteBomb));
            }
            else
            {
                StartCoroutine(showNotification(GameContext.notifiMaxItemBuy));
            }
        }
        else
        {
            StartCoroutine(showNotification(GameContext.notifiNotEnoughMoney));
        }
    }

    public void ActiveRemoteBomb()
    {
        GameContext.isRemoteBomb = true;
        btnRemoteBomb.SetActive(true);
    }

    public void DeactivateRemoteBomb()
    {
        btnRemoteBomb.SetActive(false);
        GameContext.isRemoteBomb = false;
        // Every BoomPlayer in the scene gets BomNo once remote mode is switched off.
        BoomPlayer[] arrayBom = GameObject.FindObjectsOfType<BoomPlayer>();
        if(arrayBom.Length > 0)
        {
            foreach(BoomPlayer bom in arrayBom)
            {
                bom.BomNo();
            }
        }
    }

    #endregion
}
