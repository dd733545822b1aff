/*
 * Runs the coin store and its related popups in three scenes, told apart by build index 1, 2 and
 * 3. It shows the coin total on every label, sells boosters and extras for coins, grants coins for
 * rating and video rewards, and switches between the store, not-enough-coins, free-coin,
 * buy-coins, ten-extra and buy-booster popups. Coins and booster counts live in PlayerPrefs under
 * "coin" and the CoinManager.KEYITEM keys, and each change is followed by a label refresh through
 * SetcoinNumber or SetTextItem. Popup changes are coroutines that play a hide animation, wait
 * about 0.55 seconds, swap which objects are active and then set the home or gameplay state,
 * holding DELAY in between. IndexPopup records where a flow began, so the matching close coroutine
 * can return there.
 */
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Configurations;
using System;
using UnityEngine.SceneManagement;
using Random = System.Random;

public class CartController : MonoBehaviour
{
	/// <summary>
	/// Records which popup a warning or free-coin flow started from. The close coroutines branch on
	/// it, so a new value needs a branch in each of them to lead anywhere.
	/// </summary>
	private enum PopupIndex
	{
		StorePopup = 0,
		ExtraPopup = 1,
		StartFromLevelSelect = 2,
		StartFromStorePopupInLevelSelect = 3,
		BuyCoins = 4,
		BuyBooster = 10
	}

	private float timeRate = 10f;

	/// <summary>
	/// Set in Start, so it points to the last instance that ran Start.
	/// </summary>
	public static CartController cartcontroller;

	public LevelSelectController levelSelectController;

	public Button rateApp;

	public Button watchVideo;

	public Button installApp;

	public GameObject StorePopup;

	public GameObject PopUp;

	public GameObject GetFreeCoinPopup;

	public GameObject NotEnoughPopup;

	public GameObject _10ExtraPopup;

	public GameObject ConfirmPopup;

	public GameObject BuyBoosterPopup;

	public GameObject btnGetCoins;

	public GameObject btnGetFreeCoin;

	/// <summary>
	/// Every label here shows the same total, and SetcoinNumber writes all of them.
	/// </summary>
	public Text[] coinNumbers;

	/// <summary>
	/// Matched by position to CoinManager.BOOSTER_PRICE, so it must not hold more entries than that
	/// array.
	/// </summary>
	public Text[] ItemPrices;

	public GetFreeCoinItem rateAppItem;

	public GetFreeCoinItem vungleItem;

	public GetFreeCoinItem adcolonyItem;

	public GetFreeCoinItem unityAdsItem;

	public BoosterTextCount boosterTextCount;

	public BoosterManager booster;

	public Text txtPrice10Extra;

	/// <summary>
	/// Cached booster counts. SetTextItem reloads them from PlayerPrefs and then passes them to the
	/// labels and to BoosterManager.
	/// </summary>
	private int rainbowCount;

	private int superAimCount;

	private int superSwapCount;

	private int dragonEggCount;

	private int antiBadboonCount;

	private int antiDeathCount;

	private int antiLaternDrainCount;

	/// <summary>
	/// Booster set by ShowBuyBoosterPopup. The parameterless BuyBooster buys this one.
	/// </summary>
	public Configurations.BoosterItem item;

	public Image icon;

	public Text price;

	public string APPid;

	private bool autocache = true;

	private float lastTime;

	/// <summary>
	/// Shared, reused buffer. Each user clears it before appending, so text from one call is not
	/// carried into the next.
	/// </summary>
	private StringBuilder strBuider = new StringBuilder();

	public Text txt_coinVL;

	public Text txt_coinCB;

	/// <summary>
	/// Coins granted after the delay of the matching video button. Both amounts come from the
	/// inspector.
	/// </summary>
	public int coinVideoVL;

	public int coinVideoCB;

	/// <summary>
	/// Panel shown while a video reward is pending. It is hidden once the coins are added.
	/// </summary>
	public GameObject pn;

	private bool canClick = true;

	/// <summary>
	/// Index from the last free-coin open. On close, values below 3 go back to an earlier popup, 3
	/// and above hide the whole controller, and in gameplay or level select 4 also reopens the play
	/// dialog.
	/// </summary>
	private int popupidx = -1;

	/// <summary>
	/// Handles kept so that starting a new count-up or delayed step stops the previous one first.
	/// </summary>
	private Coroutine incCoins, pendingStep;

	public Text nodata;

	private PopupIndex IndexPopup;

	/// <summary>
	/// Coins granted once as a tutorial promotion when the buy-booster popup opened. They are taken
	/// back if that popup closes without a purchase.
	/// </summary>
	private int bonusCoin;

	/// <summary>
	/// Shows the saved total, or 0 if none is saved, and fills the booster price labels. It then
	/// builds the four free-coin items: the first is labelled for rating and the other three use
	/// the video reward.
	/// </summary>
	private void Start()
	{
		cartcontroller = this;
		int @int = PlayerPrefs.GetInt("coin", 0);
		SetcoinNumber(@int);
		SetItemPrices();
		SetFreecoinItemInfo(rateAppItem, "Rate App");
		SetFreecoinItemInfo(vungleItem, "Watch Video");
		SetFreecoinItemInfo(adcolonyItem, "Watch Video");
		SetFreecoinItemInfo(unityAdsItem, "Watch Video");
	}

	/// <summary>
	/// The reward follows the delay alone. After t seconds it adds coinVideoVL through AddCoin and
	/// hides the waiting panel.
	/// </summary>
	private System.Collections.IEnumerator addCoinAfter(float t)
	{
		yield return new WaitForSeconds(t);
		AddCoin(coinVideoVL);
		pn.SetActive(false);
	}

	private System.Collections.IEnumerator addCoinCB(float t)
	{
		yield return new WaitForSeconds(t);
		AddCoin(coinVideoCB);
		pn.SetActive(false);
	}

	/// <summary>
	/// Only acts with a network connection. It shows the waiting panel and grants coinVideoVL 1.5
	/// seconds later; offline, the call does nothing.
	/// </summary>
	public void ShowVideoVungle()
	{
		if (IsInternetConnection())
		{
			pn.SetActive(true);
			StartCoroutine(addCoinAfter(1.5f));
		}
	}

	public void PlayVideo()
	{
		VGLib.vgLib.VideoAds.StartVideo();
	}

	/// <summary>
	/// Same as ShowVideoVungle, but grants coinVideoCB through addCoinCB.
	/// </summary>
	public void ShowVideoCharBoot()
	{
		if (IsInternetConnection())
		{
			pn.SetActive(true);
			StartCoroutine(addCoinCB(1.5f));
		}
	}

	/// <summary>
	/// Writes the title, the coin amount and a sentence onto item. With a video reward of 5, the
	/// sentence reads "Watch Video to get 5 coins". Only the exact, case-sensitive name "Rate App"
	/// takes the rating reward; any other name takes the video reward.
	/// </summary>
	private void SetFreecoinItemInfo(GetFreeCoinItem item, string name)
	{
		item.name.text = name;
		if (strBuider.Length > 0)
		{
			strBuider = strBuider.Remove(0, strBuider.Length);
		}
		strBuider.Append(name);
		strBuider.Append(" to get ");
		if (name.Equals("Rate App"))
		{
			strBuider.Append(VGLib.vgLib.rewardInfo.rate_reward.coin.ToString());
			item.coin.text = VGLib.vgLib.rewardInfo.rate_reward.coin.ToString();
		}
		else
		{
			item.coin.text = VGLib.vgLib.rewardInfo.video_reward.coin.ToString();
			strBuider.Append(VGLib.vgLib.rewardInfo.video_reward.coin.ToString());
		}
		strBuider.Append(" coins");
		item.description.text = strBuider.ToString();
	}

	/// <summary>
	/// Writes coins to every coin label without touching PlayerPrefs, so callers save the value
	/// themselves.
	/// </summary>
	public void SetcoinNumber(int coins)
	{
		for (int i = 0; i < coinNumbers.Length; i++)
		{
			coinNumbers[i].text = coins.ToString();
		}
	}

	/// <summary>
	/// Label i shows CoinManager.BOOSTER_PRICE[i]. BuyItem charges its own fixed amounts, so the
	/// displayed and charged prices come from different places.
	/// </summary>
	private void SetItemPrices()
	{
		for (int i = 0; i < ItemPrices.Length; i++)
		{
			ItemPrices[i].text = CoinManager.BOOSTER_PRICE[i].ToString();
		}
	}

	/// <summary>
	/// Sets the free-coin buttons by connectivity. Online, it hides the watch-video button when
	/// coinAddVL is zero or less, and shows the rate button only until "Rated" is saved. Offline,
	/// it hides the get-coins button. Buttons not named in a branch keep their previous state.
	/// </summary>
	private void SetEnableButton()
	{
		if (IsInternetConnection())
		{
			if (VGLib.vgLib.VideoAds.coinAddVL <= 0)
			{
				watchVideo.gameObject.SetActive(false);
			}
			if (!Utilities.PlayerPrefs.GetBool("Rated", false))
			{
				rateApp.gameObject.SetActive(true);
				rateApp.interactable = true;
			}
			else
			{
				rateApp.gameObject.SetActive(false);
			}
		}
		else
		{
			btnGetCoins.SetActive(false);
		}
	}

	/// <summary>
	/// Saves the new total at once but shows the old one, then IEIncCoins counts up by one every
	/// 0.1 seconds. For example, 100 saved plus 5 stores 105, shows 100 and reaches 105 after five
	/// steps, about half a second. A running count-up is stopped first so two never write the
	/// labels together.
	/// </summary>
	public void AddCoin(int coin)
	{
		int @int = PlayerPrefs.GetInt("coin", 0);
		PlayerPrefs.SetInt("coin", @int + coin);
		SetcoinNumber(@int);
		if (incCoins != null)
		{
			StopCoroutine(incCoins);
		}
		incCoins = StartCoroutine(IEIncCoins(coin, @int));
	}

	/// <summary>
	/// Saves and shows the reduced total straight away, with no animation and no check against the
	/// current total. Purchases that need a check go through BuyChecker instead.
	/// </summary>
	public void MinusCoin(int coin)
	{
		int num = PlayerPrefs.GetInt("coin", 0);
		num -= coin;
		PlayerPrefs.SetInt("coin", num);
		SetcoinNumber(num);
	}

	/// <summary>
	/// Only acts in scene index 3; in any other scene the call does nothing.
	/// </summary>
	public void ClosePopup()
	{
		if (SceneManager.GetActiveScene().buildIndex == 3)
		{
			CoinManager.action.gameState = State.DELAY;
			StartCoroutine(IEClosePopup());
		}
	}

	/// <summary>
	/// DELAY is held during the 0.5-second hide, then the whole controller is deactivated and the
	/// state returns to PLAYING.
	/// </summary>
	private System.Collections.IEnumerator IEClosePopup()
	{
		StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.5f);
		base.gameObject.SetActive(value: false);
		CoinManager.action.gameState = State.PLAYING;
	}

	/// <summary>
	/// Each of these button handlers passes a fixed item to BuyItem, which applies the price and
	/// the effect.
	/// </summary>
	public void BuyRainbow()
	{
		BuyItem(Configurations.BoosterItem.RAINBOW);
	}

	public void BuySuperAim()
	{
		BuyItem(Configurations.BoosterItem.SUPERAIM);
	}

	public void BuySuperSwap()
	{
		BuyItem(Configurations.BoosterItem.SUPERSWAP);
	}

	public void BuyDragon()
	{
		BuyItem(Configurations.BoosterItem.DRAGONEGG);
	}

	public void BuyAntiBadboon()
	{
		BuyItem(Configurations.BoosterItem.ANTI_BADBOON);
	}

	public void BuyAntiDeath()
	{
		BuyItem(Configurations.BoosterItem.ANTI_DEATH);
	}

	public void BuyAntiLaternDrain()
	{
		BuyItem(Configurations.BoosterItem.ANTI_LATERNDRAIN);
	}

	/// <summary>
	/// Checks the total here so a player short of 50 coins opens the store popup rather than the
	/// buy-coins flow that BuyChecker would start. The 50 matches the amount BuyItem charges for
	/// ten extras.
	/// </summary>
	public void Buy10Extra()
	{
		Sound.instance.PlayButton(Sound.Button.Default);
		if (GameData.coins >= 50)
		{
			BuyItem(Configurations.BoosterItem._10EXTRA);
		}
		else
		{
			OpenStorePopup();
		}
	}

	public void BuyBooster()
	{
		BuyItem(item);
	}

	/// <summary>
	/// Overload that takes the item from a BoosterItem object, so one handler can serve several
	/// buttons.
	/// </summary>
	public void BuyBooster(BoosterItem bi)
	{
		BuyItem(bi.item);
	}

	/// <summary>
	/// Reloads the seven counts from KEYITEM slots 0 to 6, with missing keys reading as 0, and
	/// pushes them to the count labels. BuyItem relies on this running inside BuyChecker, so the
	/// cached counts already include the purchase.
	/// </summary>
	public void SetTextItem()
	{
		superSwapCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[2]);
		rainbowCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[0], 0);
		dragonEggCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[3], 0);
		superAimCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[1], 0);
		antiBadboonCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[4], 0);
		antiDeathCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[5], 0);
		antiLaternDrainCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[6], 0);
		boosterTextCount.superswapCount.text = superSwapCount.ToString();
		boosterTextCount.rainbowCount.text = rainbowCount.ToString();
		boosterTextCount.dragoneggCount.text = dragonEggCount.ToString();
		boosterTextCount.superaimCount.text = superAimCount.ToString();
		boosterTextCount.antiBadboonCount.text = antiBadboonCount.ToString();
		boosterTextCount.antiDeathCount.text = antiDeathCount.ToString();
		boosterTextCount.antiLaternDrainCount.text = antiLaternDrainCount.ToString();
		// booster is optional; without it, only the labels update.
		if (booster != null)
		{
			booster.UpdateBoosterItem(booster.rainBow, rainbowCount);
			booster.UpdateBoosterItem(booster.superSwap, superSwapCount);
			booster.UpdateBoosterItem(booster.superAim, superAimCount);
			booster.UpdateBoosterItem(booster.dragonBubble, dragonEggCount);
			booster.UpdateBoosterItem(booster.antiBadboon, antiBadboonCount);
			booster.UpdateBoosterItem(booster.antiDeath, antiDeathCount);
			booster.UpdateBoosterItem(booster.antiLaternDrain, antiLaternDrainCount);
		}
	}

	/// <summary>
	/// Prices are set here per case, not taken from CoinManager.BOOSTER_PRICE. Rainbow costs 20,
	/// super aim 25, super swap 10, dragon egg 100, each anti item 20, ten extra shots 50 and each
	/// lantern fill 15. Boosters are pushed to BoosterManager only when one is assigned.
	/// </summary>
	private void BuyItem(Configurations.BoosterItem item)
	{
		switch (item)
		{
		case Configurations.BoosterItem.RAINBOW:
		{
			if (BuyChecker(20, CoinManager.KEYITEM[0]))
			{
				// rainbowCount was just reloaded by SetTextItem inside BuyChecker, so the manager
				// receives the count after the purchase. The other booster cases follow the same
				// pattern.
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.rainBow, this.rainbowCount);
					this.booster._rainbowCount = this.rainbowCount;
				}
				VGLib.vgLib.SendEvent("Buy Item Rainbow", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.SUPERAIM:
		{
			if (BuyChecker(25, CoinManager.KEYITEM[1]))
			{
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.superAim, this.superAimCount);
					this.booster._superAimCount = this.superAimCount;
				}
				VGLib.vgLib.SendEvent("Buy Item Superaim", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.SUPERSWAP:
		{
			if (BuyChecker(10, CoinManager.KEYITEM[2]))
			{
				PlayerPrefs.SetInt(CoinManager.KEYITEM[2], this.superSwapCount);
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.superSwap, this.superSwapCount);
					this.booster._superSwapCount = this.superSwapCount;
				}
				VGLib.vgLib.SendEvent("Buy Item Superswap", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.DRAGONEGG:
		{
			if (BuyChecker(100, CoinManager.KEYITEM[3]))
			{
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.dragonBubble, this.dragonEggCount);
					this.booster._dragonEggCount = this.dragonEggCount;
				}
				VGLib.vgLib.SendEvent("Buy Item Dragon", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.ANTI_BADBOON:
		{
			if (BuyChecker(20, CoinManager.KEYITEM[4]))
			{
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.antiBadboon, this.antiBadboonCount);
					this.booster._antiBadboonCount = this.antiBadboonCount;
				}
				VGLib.vgLib.SendEvent("Buy Item AntiBadboon", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.ANTI_DEATH:
		{
			if (BuyChecker(20, CoinManager.KEYITEM[5]))
			{
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.antiDeath, this.antiDeathCount);
					this.booster._antiDeathCount = this.antiDeathCount;
				}
				VGLib.vgLib.SendEvent("Buy Item AntiDeath", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.ANTI_LATERNDRAIN:
		{
			if (BuyChecker(20, CoinManager.KEYITEM[6]))
			{
				if (this.booster != null)
				{
					this.booster.UpdateBoosterItem(this.booster.antiLaternDrain, this.antiLaternDrainCount);
					this.booster._antiLaternDrainCount = this.antiLaternDrainCount;
				}
				VGLib.vgLib.SendEvent("Buy Item AntiLaternDrain", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem._10EXTRA:
		{
			// The ten extras and every lantern fill charge through KEYITEM[7], so each of these
			// purchases also raises that one shared counter.
			if (BuyChecker(50, CoinManager.KEYITEM[7]))
			{
				// Adds ten shots to gameplay, then the popup closes after its delay.
				GameplayController.AddExtraShoot(10);
				CloseAddExtraBubble();
			}
			break;
		}
		case Configurations.BoosterItem.LANDTERNFILL_BLUE:
		{
			if (BuyChecker(15, CoinManager.KEYITEM[7]))
			{
				// Bottle indices 0 to 3 go to blue, red, yellow and green in the order of these
				// cases. Passing true to CloseBuyBoosterPopup keeps any promotion coins, since the
				// purchase has spent them.
				GameplayController.Instance.UpdateBottleStatus(0, true);
				CloseBuyBoosterPopup(true);
				VGLib.vgLib.SendEvent("Buy Item Blue Landtern Fill", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.LANDTERNFILL_RED:
		{
			if (BuyChecker(15, CoinManager.KEYITEM[7]))
			{
				GameplayController.Instance.UpdateBottleStatus(1, true);
				CloseBuyBoosterPopup(true);
				VGLib.vgLib.SendEvent("Buy Item Red Landtern Fill", "Shop", "Buy Item");
			}
			break;
		}
		case Configurations.BoosterItem.LANDTERNFILL_YELLOW:
		{
			if (BuyChecker(15, CoinManager.KEYITEM[7]))
			{
				GameplayController.Instance.UpdateBottleStatus(2, true);
				CloseBuyBoosterPopup(true);
			}
			break;
		}
		case Configurations.BoosterItem.LANDTERNFILL_GREEN:
		{
			if (BuyChecker(15, CoinManager.KEYITEM[7]))
			{
				GameplayController.Instance.UpdateBottleStatus(3, true);
				CloseBuyBoosterPopup(true);
				VGLib.vgLib.SendEvent("Buy Item Green Landtern Fill", "Shop", "Buy Item");
			}
			break;
		}
		}
	}

	/// <summary>
	/// Charges itemCost and adds one to the saved counter under keyItem. The check reads
	/// GameData.coins, the same value as the "coin" pref the new total goes to. On a shortfall nothing is
	/// charged, the labels show the current total, and the buy-coins flow opens with index 2, which
	/// hides the store popup first. For example, 30 coins and a cost of 20 store 10 and raise the
	/// counter by one. Passing "none" charges the coins without touching any counter.
	/// </summary>
	private bool BuyChecker(int itemCost, string keyItem)
	{
		int @int = GameData.coins;
		if (@int < itemCost)
		{
			SetcoinNumber(@int);
			OpenBuyCoinsPopup(2);
			return false;
		}
		@int -= itemCost;
		PlayerPrefs.SetInt("coin", @int);
		SetcoinNumber(@int);
		if (keyItem != "none")
		{
			// A missing key reads as 0, so the first purchase of an item stores 1.
			int @int2 = PlayerPrefs.GetInt(keyItem, 0);
			PlayerPrefs.SetInt(keyItem, @int2 + 1);
			SetTextItem();
		}
		return true;
	}

	/// <summary>
	/// Picks the not-enough-coins flow for build index 1, 2 or 3; any other scene does nothing.
	/// </summary>
	public void Warning()
	{
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			StartCoroutine(IEWarning());
		}
		else if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			base.gameObject.SetActive(value: true);
			// In index 2 the controller is activated, takes its LevelSelectController from the
			// main camera, and moves to the camera's height before the warning starts.
			this.levelSelectController = Camera.main.GetComponent<LevelSelectController>();
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, Camera.main.transform.position.y, base.gameObject.transform.position.z);
			StartCoroutine(IELevelWarning());
		}
		else if (SceneManager.GetActiveScene().buildIndex == 3)
		{
			StartCoroutine(IEPlayWarning());
		}
	}

	/// <summary>
	/// Hides the store and shows the not-enough popup. State stays DELAY through both 0.55-second
	/// waits and turns to WARNING only at the end.
	/// </summary>
	private System.Collections.IEnumerator IEWarning()
	{
		HomeScene.home.state = State.DELAY;
		StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		StorePopup.SetActive(value: false);
		NotEnoughPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		HomeScene.home.state = State.WARNING;
	}

	/// <summary>
	/// Records whether the warning came from the store or from the confirm-play popup, so
	/// IELevelSelectCloseWarning can reopen the same one. Both popups are checked again after the
	/// wait, because their active state decides what is hidden.
	/// </summary>
	private System.Collections.IEnumerator IELevelWarning()
	{
		HomeScene.home.state = State.DELAY;
		if (StorePopup.activeSelf)
		{
			IndexPopup = PopupIndex.StartFromStorePopupInLevelSelect;
			StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
		}
		else
		{
			IndexPopup = PopupIndex.StartFromLevelSelect;
			this.levelSelectController.ConfirmPlayPopup.GetComponent<Animator>().Play("HideCoinPopup");
		}
		yield return new WaitForSeconds(0.55f);
		if (StorePopup.activeSelf)
		{
			StorePopup.SetActive(value: false);
		}
		if (this.levelSelectController.ConfirmPlayMenu.activeSelf)
		{
			this.levelSelectController.ConfirmPlayMenu.SetActive(value: false);
		}
		NotEnoughPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		HomeScene.home.state = State.WARNING;
	}

	/// <summary>
	/// The store wins if both it and the ten-extra popup are active. If neither is active,
	/// IndexPopup keeps its previous value and the close path follows that value.
	/// </summary>
	private System.Collections.IEnumerator IEPlayWarning()
	{
		CoinManager.action.gameState = State.DELAY;
		if (StorePopup.activeSelf)
		{
			IndexPopup = PopupIndex.StorePopup;
			StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
		}
		else if (_10ExtraPopup.activeSelf)
		{
			IndexPopup = PopupIndex.ExtraPopup;
			_10ExtraPopup.GetComponent<Animator>().Play("HideCoinPopup");
		}
		yield return new WaitForSeconds(0.55f);
		if (StorePopup.activeSelf)
		{
			StorePopup.SetActive(value: false);
		}
		else if (_10ExtraPopup.activeSelf)
		{
			_10ExtraPopup.SetActive(value: false);
		}
		NotEnoughPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		CoinManager.action.gameState = State.WARNING;
	}

	/// <summary>
	/// Routes by build index in the same way as Warning, so Warning and CloseWarning should be
	/// called in the same scene.
	/// </summary>
	public void CloseWarning()
	{
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			StartCoroutine(IECloseWarning());
		}
		else if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			StartCoroutine(IELevelSelectCloseWarning());
		}
		else if (SceneManager.GetActiveScene().buildIndex == 3)
		{
			StartCoroutine(IEPlayCloseWarning());
		}
	}

	/// <summary>
	/// In the home scene, the warning returns to the store popup and ends in SHOPPING.
	/// </summary>
	private System.Collections.IEnumerator IECloseWarning()
	{
		HomeScene.home.state = State.DELAY;
		NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		NotEnoughPopup.SetActive(value: false);
		StorePopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		HomeScene.home.state = State.SHOPPING;
	}

	/// <summary>
	/// Returns to the popup recorded by IndexPopup. For the store it also sets the gameplay state
	/// to SHOPPING; in every case the home state ends as SHOPPING.
	/// </summary>
	private System.Collections.IEnumerator IELevelSelectCloseWarning()
	{
		HomeScene.home.state = State.DELAY;
		NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		NotEnoughPopup.SetActive(value: false);
		if (IndexPopup == PopupIndex.StartFromStorePopupInLevelSelect)
		{
			StorePopup.SetActive(value: true);
			yield return new WaitForSeconds(0.55f);
			CoinManager.action.gameState = State.SHOPPING;
		}
		else if (IndexPopup == PopupIndex.StartFromLevelSelect)
		{
			base.gameObject.SetActive(value: false);
			this.levelSelectController.ConfirmPlayMenu.SetActive(value: true);
			yield return new WaitForSeconds(0.55f);
		}
		HomeScene.home.state = State.SHOPPING;
	}

	/// <summary>
	/// Goes back to the store, or on to the lose screen when the warning came from the ten-extra
	/// popup, or hides the controller for BuyBooster. For any other index, the gameplay state is
	/// left at DELAY.
	/// </summary>
	private System.Collections.IEnumerator IEPlayCloseWarning()
	{
		CoinManager.action.gameState = State.DELAY;
		NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		NotEnoughPopup.SetActive(value: false);
		if (IndexPopup == PopupIndex.StorePopup)
		{
			StorePopup.SetActive(value: true);
			yield return new WaitForSeconds(0.55f);
			CoinManager.action.gameState = State.SHOPPING;
		}
		else if (IndexPopup == PopupIndex.ExtraPopup)
		{
			StartCoroutine(StartAnnounceDefeated(0.55f));
		}
		else if (IndexPopup == PopupIndex.BuyBooster)
		{
			base.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// The controller is activated first, because Unity cannot start a coroutine on an inactive
	/// object.
	/// </summary>
	public void OpenBuyCoinsPopup(int popupIndex)
	{
		base.gameObject.SetActive(value: true);
		StartCoroutine(ShowBuyCoinsPopup(SceneManager.GetActiveScene().buildIndex, popupIndex));
	}

	/// <summary>
	/// popIndex 1 hides the not-enough popup, 2 hides the store, and any other value hides nothing.
	/// Every path sets IndexPopup to BuyCoins and, after a further 0.55 seconds, the gameplay state
	/// to BUYCOINS.
	/// </summary>
	private System.Collections.IEnumerator ShowBuyCoinsPopup(int sceneOrder, int popIndex)
	{
		CoinManager.action.gameState = State.DELAY;
		if (popIndex == 1)
		{
			NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
			yield return new WaitForSeconds(0.55f);
			NotEnoughPopup.SetActive(value: false);
		}
		else if (popIndex == 2)
		{
			StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
			yield return new WaitForSeconds(0.55f);
			StorePopup.SetActive(value: false);
		}
		IndexPopup = PopupIndex.BuyCoins;
		yield return new WaitForSeconds(0.55f);
		CoinManager.action.gameState = State.BUYCOINS;
	}

	public void CloseBuyCoinsPopup()
	{
		StartCoroutine(HideBuyCoinsPopup(SceneManager.GetActiveScene().buildIndex));
	}

	/// <summary>
	/// Scene index 2 hides the whole controller after the delay; every other scene brings the store
	/// popup back instead.
	/// </summary>
	private System.Collections.IEnumerator HideBuyCoinsPopup(int scene)
	{
		if (scene == 2)
		{
			yield return new WaitForSeconds(0.55f);
			base.gameObject.SetActive(value: false);
			yield break;
		}
		yield return new WaitForSeconds(0.55f);
		StorePopup.SetActive(value: true);
	}

	/// <summary>
	/// Refreshes the button visibility before showing anything and stores the index for the close
	/// path. It then starts the home coroutine for index 1, or the shared one for 2 and 3. The
	/// screen is logged whatever the scene.
	/// </summary>
	public void OpenFreeCoinPopup(int popupindex)
	{
		SetEnableButton();
		base.gameObject.SetActive(value: true);
		popupidx = popupindex;
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			StartCoroutine(Home_OpenFreeCoinPopup(popupindex));
		}
		else if (SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 3)
		{
			StartCoroutine(Play_OpenFreeCoinPopup(popupindex));
		}
		VGLib.vgLib.LogScreen("Get Free Coins Screen");
	}

	/// <summary>
	/// Indices below 3 first animate out the popup they came from and wait; 3 and above skip that
	/// wait. Index 2 hides whichever of the store and the not-enough popup is active.
	/// </summary>
	private System.Collections.IEnumerator Home_OpenFreeCoinPopup(int popupindex)
	{
		HomeScene.home.state = State.DELAY;
		if (popupindex < 3)
		{
			if (popupindex == 1)
			{
				NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
			}
			else if (popupindex == 2)
			{
				if (StorePopup.activeSelf)
				{
					StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
				}
				if (NotEnoughPopup.activeSelf)
				{
					NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
				}
			}
			yield return new WaitForSeconds(0.55f);
		}
		if (popupindex == 1)
		{
			NotEnoughPopup.SetActive(value: false);
		}
		else if (popupindex == 2)
		{
			if (StorePopup.activeSelf)
			{
				StorePopup.SetActive(value: false);
			}
			if (NotEnoughPopup.activeSelf)
			{
				NotEnoughPopup.SetActive(value: false);
			}
		}
		GetFreeCoinPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		HomeScene.home.state = State.GETFREECOIN;
	}

	/// <summary>
	/// Only index 1 hides a popup here. Indices 0 and 2 still wait 0.55 seconds but leave the other
	/// popups as they are.
	/// </summary>
	private System.Collections.IEnumerator Play_OpenFreeCoinPopup(int popupindex)
	{
		CoinManager.action.gameState = State.DELAY;
		if (popupindex < 3)
		{
			if (popupindex == 1)
			{
				NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
			}
			yield return new WaitForSeconds(0.55f);
		}
		if (popupindex == 1)
		{
			NotEnoughPopup.SetActive(value: false);
		}
		GetFreeCoinPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
		CoinManager.action.gameState = State.GETFREECOIN;
	}

	public void CloseFreeCoinPopup()
	{
		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			StartCoroutine(Home_CloseFreeCoinPopup());
		}
		else if (SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 3)
		{
			StartCoroutine(Play_CloseFreeCoinPopup());
		}
		GC.Collect();
	}

	/// <summary>
	/// Below 3, only the free-coin popup hides and the controller stays active, with SHOPPING set
	/// after a second wait. Otherwise the state becomes NOTHING and the whole controller hides.
	/// </summary>
	private System.Collections.IEnumerator Home_CloseFreeCoinPopup()
	{
		HomeScene.home.state = State.DELAY;
		GetFreeCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		if (popupidx < 3)
		{
			GetFreeCoinPopup.SetActive(value: false);
			yield return new WaitForSeconds(0.55f);
			HomeScene.home.state = State.SHOPPING;
			yield break;
		}
		HomeScene.home.state = State.NOTHING;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// For indices below 3, the next step follows IndexPopup. BuyCoins and StorePopup lead to
	/// BUYCOINS, ExtraPopup to the lose screen, StartFromLevelSelect to the play dialog for
	/// LevelSelectController.LastVisit, and BuyBooster hides the controller.
	/// </summary>
	private System.Collections.IEnumerator Play_CloseFreeCoinPopup()
	{
		CoinManager.action.gameState = State.DELAY;
		GetFreeCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		GetFreeCoinPopup.SetActive(value: false);
		if (popupidx < 3)
		{
			if (IndexPopup == PopupIndex.BuyCoins || IndexPopup == PopupIndex.StorePopup)
			{
				yield return new WaitForSeconds(0.55f);
				CoinManager.action.gameState = State.BUYCOINS;
			}
			else if (IndexPopup == PopupIndex.ExtraPopup)
			{
				StartCoroutine(StartAnnounceDefeated(0.55f));
			}
			else if (IndexPopup == PopupIndex.StartFromLevelSelect)
			{
				base.gameObject.SetActive(value: false);
				this.levelSelectController.NeedUpdateBoosterItem = false;
				LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
			}
			else if (IndexPopup == PopupIndex.BuyBooster)
			{
				base.gameObject.SetActive(value: false);
			}
		}
		else
		{
			base.gameObject.SetActive(value: false);
			if (popupidx == 4)
			{
				this.levelSelectController.NeedUpdateBoosterItem = false;
				LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
			}
		}
	}

	/// <summary>
	/// Shows start+1 up to start+coins, one step every 0.1 seconds. Zero or negative coins end at
	/// once without changing the labels.
	/// </summary>
	private System.Collections.IEnumerator IEIncCoins(int coins, int start)
	{
		int i = 0;
		while (i < coins)
		{
			start++;
			SetcoinNumber(start);
			yield return new WaitForSeconds(0.1f);
			int num = i + 1;
			i = num;
		}
	}

	/// <summary>
	/// Grants the rating reward through VGLib as soon as the store page is opened. It saves
	/// "Rated", so SetEnableButton hides the button later, and disables the button at once. The
	/// event category depends on the scene and stays empty outside indices 1 to 3.
	/// </summary>
	public void GetRewardRateApp()
	{
		if (IsInternetConnection())
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + VGLib.vgLib.packageName);
			VGLib.vgLib.AddCoin(VGLib.vgLib.rewardInfo.rate_reward.coin);
			Utilities.PlayerPrefs.SetBool("Rated", value: true);
			Utilities.PlayerPrefs.Flush();
			rateApp.interactable = false;
			string eventCategory = string.Empty;
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				eventCategory = "Home Rating";
			}
			else if (SceneManager.GetActiveScene().buildIndex == 2)
			{
				eventCategory = "Level Rating";
			}
			else if (SceneManager.GetActiveScene().buildIndex == 3)
			{
				eventCategory = "Game Play Rating";
			}
			VGLib.vgLib.SendEvent(eventCategory, "Rating", "Click");
		}
	}

	/// <summary>
	/// Only opens the store page when online; it grants no coins and saves no flag.
	/// </summary>
	public void GetRate2()
	{
		if (IsInternetConnection())
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + VGLib.vgLib.packageName);
			string eventCategory = string.Empty;
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				eventCategory = "Home Rating";
			}
			else if (SceneManager.GetActiveScene().buildIndex == 2)
			{
				eventCategory = "Level Rating";
			}
			else if (SceneManager.GetActiveScene().buildIndex == 3)
			{
				eventCategory = "Game Play Rating";
			}
		}
	}

	/// <summary>
	/// Either carrier data or a local network counts as connected. Unity's reachability reports the
	/// kind of network available, not whether a server answers.
	/// </summary>
	public static bool IsInternetConnection()
	{
		bool result = false;
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// In level select the controller first moves to the camera's height. It then marks the store
	/// as the origin, shows the store, hides the free-coin popup, and queues IEOpenShop through
	/// waitToDo.
	/// </summary>
	public void OpenStorePopup()
	{
		if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, Camera.main.transform.position.y, base.gameObject.transform.position.z);
		}
		GameData.state = State.DELAY;
		IndexPopup = PopupIndex.StorePopup;
		base.gameObject.SetActive(value: true);
		StorePopup.SetActive(value: true);
		GetFreeCoinPopup.SetActive(value: false);
		waitToDo(0.55f, IEOpenShop());
	}

	/// <summary>
	/// The store and the controller are deactivated 0.55 seconds after the hide animation starts. A
	/// new waitToDo call within that time cancels this step.
	/// </summary>
	public void CloseStorePopup()
	{
		StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
		waitToDo(0.55f, IECloseShop());
	}

	/// <summary>
	/// The default index of 3 makes the close path hide the whole controller.
	/// </summary>
	public void ShowFreeCoinPopup(int indx = 3)
	{
		if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			levelSelectController = Camera.main.GetComponent<LevelSelectController>();
		}
		base.gameObject.SetActive(value: true);
		StorePopup.SetActive(value: false);
		OpenFreeCoinPopup(indx);
	}

	/// <summary>
	/// Index 3 lets the close coroutine hide the whole controller once the popup's animation has played.
	/// </summary>
	public void HideFreeCoinPopup()
	{
		popupidx = 3;
		CloseFreeCoinPopup();
	}

	private System.Collections.IEnumerator IEOpenShop()
	{
		yield break;
	}

	private System.Collections.IEnumerator IECloseShop()
	{
		StorePopup.SetActive(value: false);
		base.gameObject.SetActive(value: false);
		yield break;
	}

	/// <summary>
	/// Keeps one delayed step at a time: starting a new one stops the previous waiter, so only the
	/// latest nextstep runs. Once its delay has passed, the step runs as its own coroutine and can
	/// no longer be cancelled here.
	/// </summary>
	public void waitToDo(float delayTime, System.Collections.IEnumerator nextstep)
	{
		if (pendingStep != null)
		{
			StopCoroutine(pendingStep);
		}
		pendingStep = StartCoroutine(waitToDo2(delayTime, nextstep));
	}

	private System.Collections.IEnumerator waitToDo2(float delayTime, System.Collections.IEnumerator nextstep)
	{
		yield return new WaitForSeconds(delayTime);
		StartCoroutine(nextstep);
	}

	/// <summary>
	/// Reached when the ten-extra offer ends without a purchase, either from the warning close or
	/// from the free-coin close. After the delay it hides the controller, calls Ads, and then shows
	/// the lose menu.
	/// </summary>
	private System.Collections.IEnumerator StartAnnounceDefeated(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		base.gameObject.SetActive(value: false);
		Ads.instance.ShowInadsAdmob();
		GameplayController.Instance.ShowLoseMenu();
	}

	public void CloseAddExtraBubble()
	{
		Sound.instance.PlayButton(Sound.Button.Default);
		StartCoroutine(Play_CloseAddExtraBubble());
	}

	/// <summary>
	/// Waits 0.55 seconds before hiding the ten-extra popup and the controller.
	/// </summary>
	public System.Collections.IEnumerator Play_CloseAddExtraBubble()
	{
		yield return new WaitForSeconds(0.55f);
		_10ExtraPopup.SetActive(value: false);
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Swaps the ten-extra popup for the confirm popup once the hide animation has had 0.55
	/// seconds.
	/// </summary>
	private System.Collections.IEnumerator OpenConfirmPopup()
	{
		_10ExtraPopup.GetComponent<Animator>().Play("HideCoinPopup");
		yield return new WaitForSeconds(0.55f);
		_10ExtraPopup.SetActive(value: false);
		ConfirmPopup.SetActive(value: true);
		yield return new WaitForSeconds(0.55f);
	}

	/// <summary>
	/// num is the target minus the result, and 1 or less takes the singular words. For example, a
	/// target of 5 and a result of 2 give 3, so the text reads "The only 3 pets to save" with
	/// "them". The price label is set to 50, the amount BuyItem charges for ten extras.
	/// </summary>
	public void ShowAddExtraBubblePopup()
	{
		int num = BGameManager.currentInstance.targetPanda - BGameManager.currentInstance.result;
		StringBuilder stringBuilder = new StringBuilder();
		if (strBuider.Length > 0)
		{
			strBuider = strBuider.Remove(0, strBuider.Length);
		}
		strBuider.Append("The only ");
		strBuider.Append(num);
		if (num <= 1)
		{
			strBuider.Append(" pet");
			stringBuilder.Append("it");
		}
		else
		{
			strBuider.Append(" pets");
			stringBuilder.Append("them");
		}
		strBuider.Append(" to save\r\nGet 10 bubbles to save ");
		strBuider.Append(stringBuilder.ToString());
		base.gameObject.SetActive(value: true);
		StorePopup.SetActive(value: false);
		_10ExtraPopup.SetActive(value: true);
		strBuider = strBuider.Remove(0, strBuider.Length);
		strBuider.Append("Buy ");
		strBuider.Append(40);
		txtPrice10Extra.text = "50";
		StartCoroutine(Play_OpenAddExtraBubblePopup());
	}

	private System.Collections.IEnumerator Play_OpenAddExtraBubblePopup()
	{
		_10ExtraPopup.GetComponent<Animator>().Play("OpenCoinPopup");
		yield return new WaitForSeconds(0.55f);
	}

	/// <summary>
	/// While the tutorial waits for coins, the first visit adds exactly the price to the saved
	/// total, once, and "Promotion" records that it happened. The amount is also kept in bonusCoin,
	/// so closing without buying takes it back. For example, 0 coins and a price of 20 save 20,
	/// enough for this one purchase. The waiting flag is cleared every time.
	/// </summary>
	public void ShowBuyBoosterPopup(Configurations.BoosterItem _item, int _price, Sprite _icon, string _desc)
	{
		if (TutorialController.instance.isWaitingCoin)
		{
			int num = PlayerPrefs.GetInt("coin", 0);
			int @int = PlayerPrefs.GetInt("Promotion", 0);
			if (@int == 0)
			{
				num += _price;
				@int = 1;
				bonusCoin = _price;
				PlayerPrefs.SetInt("Promotion", @int);
				PlayerPrefs.SetInt("coin", num);
			}
		}
		TutorialController.instance.isWaitingCoin = false;
		item = _item;
		price.text = _price.ToString();
		icon.sprite = _icon;
		base.gameObject.SetActive(value: true);
		StorePopup.SetActive(value: false);
		StartCoroutine(Play_OpenBuyBoosterPopup());
	}

	/// <summary>
	/// In level select the controller moves to the camera's height before the popup is seen.
	/// </summary>
	private System.Collections.IEnumerator Play_OpenBuyBoosterPopup()
	{
		if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, Camera.main.transform.position.y, base.gameObject.transform.position.z);
		}
		yield return new WaitForSeconds(0.55f);
	}

	/// <summary>
	/// false means the popup closes without a purchase, so any promotion coins are subtracted,
	/// saved and shown. A purchase passes true and keeps them. bonusCoin is reset either way, so
	/// the refund can happen only once.
	/// </summary>
	public void CloseBuyBoosterPopup(bool isInnsideBuyItemMethod)
	{
		if (!isInnsideBuyItemMethod && bonusCoin > 0)
		{
			int num = PlayerPrefs.GetInt("coin", 0);
			num -= bonusCoin;
			SetcoinNumber(num);
			PlayerPrefs.SetInt("coin", num);
		}
		bonusCoin = 0;
		StartCoroutine(Play_CloseBuyBoosterPopup());
	}

	/// <summary>
	/// In level select, the play dialog for the last visited level reopens after the controller
	/// hides.
	/// </summary>
	private System.Collections.IEnumerator Play_CloseBuyBoosterPopup()
	{
		yield return new WaitForSeconds(0.55f);
		base.gameObject.SetActive(value: false);
		if (SceneManager.GetActiveScene().buildIndex == 2)
		{
			LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
		}
	}
}
