/*
 * Tests the coin store, CartController, in the home, level-select and play scenes, which are build
 * indexes 1, 2 and 3. Cart loads a scene, builds the store and the managers it calls, and runs one
 * frame so that Start has filled the labels. Purchases are checked through GameData.coins, the
 * PlayerPrefs counts under CoinManager.KEYITEM and the shown texts. Popups swap after delays, so
 * the tests advance time with Host.Run and check the state of CoinManager.action, HomeScene.home
 * or GameData before and after.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BubbleShopTests
{
    /// <summary>
    /// Sound.instance is cleared and VGLib.vgLib replaced, so no singleton or recorded VGLib call
    /// carries over from an earlier test.
    /// </summary>
    public BubbleShopTests()
    {
        Host.Reset();
        Sound.instance = null;
        VGLib.vgLib = new VGLib();
    }

    /// <summary>The store of build index <paramref name="scene"/>, its Start run, with the
    /// level-select controller on the main camera.</summary>
    static CartController Cart(int scene, int coins)
    {
        BubbleScene.Enter(scene);
        // The coins are set before the frame below, when the store's Start shows them.
        GameData.coins = coins;
        // The sound, coin, home and tutorial objects exist before the store's Start runs at the
        // frame below.
        BubbleScene.Make<Sound>();
        BubbleScene.Make<CoinManager>();
        BubbleScene.Make<HomeScene>();
        BubbleScene.Make<TutorialController>();
        new GameObject("Ads").AddComponent<Ads>();
        // Depth 3 lets Make fill the store's component fields three levels down, which gives
        // booster, boosterTextCount and levelSelectController their own parts. Array fields stay
        // null, so the label lists are set by hand.
        CartController cart = BubbleScene.Make<CartController>(3);
        cart.coinNumbers = BubbleScene.Texts(2);
        cart.ItemPrices = BubbleScene.Texts(7);
        // The tag and the Camera make the level-select object the main camera, whose height the
        // level-select warning test reads.
        cart.levelSelectController.tag = "MainCamera";
        cart.levelSelectController.gameObject.AddComponent<Camera>();
        Host.Frame();
        return cart;
    }

    [Fact]
    public void StoreStartShowsTheSavedTotalThePricesAndTheFreeCoinTexts()
    {
        CartController cart = Cart(1, 77);
        Assert.Equal("77", cart.coinNumbers[1].text);
        Assert.Equal(new[] { "20", "25", "10", "100", "20", "20", "20" }, Array.ConvertAll(cart.ItemPrices, t => t.text));
        Assert.Equal("Rate App", cart.rateAppItem.name.text);
        Assert.Equal("50", cart.rateAppItem.coin.text);
        Assert.Equal("Rate App to get 50 coins", cart.rateAppItem.description.text);
        Assert.Equal("20", cart.vungleItem.coin.text);
        Assert.Equal("Watch Video to get 20 coins", cart.unityAdsItem.description.text);
    }

    [Fact]
    public void EachBoosterBuyChargesItsPriceCountsItAndUpdatesTheLabels()
    {
        CartController cart = Cart(3, 1000);
        BoosterManager b = cart.booster;
        BoosterTextCount t = cart.boosterTextCount;
        Action[] buys = { cart.BuyRainbow, cart.BuySuperAim, cart.BuySuperSwap, cart.BuyDragon, cart.BuyAntiBadboon, cart.BuyAntiDeath, cart.BuyAntiLaternDrain };
        BoosterItem[] items = { b.rainBow, b.superAim, b.superSwap, b.dragonBubble, b.antiBadboon, b.antiDeath, b.antiLaternDrain };
        Text[] labels = { t.rainbowCount, t.superaimCount, t.superswapCount, t.dragoneggCount, t.antiBadboonCount, t.antiDeathCount, t.antiLaternDrainCount };
        int coins = 1000;
        // The buys, items and labels arrays share one order with CoinManager.BOOSTER_PRICE and
        // KEYITEM, so index i names the same booster in each. The 1000 coins cover all seven
        // prices.
        for (int i = 0; i < 7; i++)
        {
            buys[i]();
            coins -= CoinManager.BOOSTER_PRICE[i];
            Assert.Equal(coins, GameData.coins);
            Assert.Equal(coins.ToString(), cart.coinNumbers[0].text);
            Assert.Equal(1, PlayerPrefs.GetInt(CoinManager.KEYITEM[i]));
            Assert.Equal("1", labels[i].text);
            Assert.Equal("1", items[i].count.text);
        }
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, new[] { b._rainbowCount, b._superAimCount, b._superSwapCount, b._dragonEggCount, b._antiBadboonCount, b._antiDeathCount, b._antiLaternDrainCount });
    }

    [Fact]
    public void BuyShortOfCoinsChargesNothingAndOpensTheBuyCoinsFlow()
    {
        // 15 coins fall short of the rainbow's price of 20. Nothing is charged and the state goes
        // to DELAY at once, then to BUYCOINS with the store closed after 1.2 seconds.
        CartController cart = Cart(3, 15);
        cart.StorePopup.SetActive(true);
        cart.BuyRainbow();
        Assert.Equal(15, GameData.coins);
        Assert.Equal(0, PlayerPrefs.GetInt(CoinManager.KEYITEM[0]));
        Assert.Equal("15", cart.coinNumbers[0].text);
        Assert.Equal(State.DELAY, CoinManager.action.gameState);
        Host.Run(1.2f);
        Assert.False(cart.StorePopup.activeSelf);
        Assert.Equal(State.BUYCOINS, CoinManager.action.gameState);
    }

    [Fact]
    public void TheExtraOfferAddsTenShotsAndALanternFillFillsItsBottle()
    {
        CartController cart = Cart(3, 100);
        GameplayController gameplay = BubbleScene.Level(4).gamePlayController;
        gameplay.State = Enums.GameState.OutOfMove;
        // The offer costs 50, the value of BOOSTER_PRICE[7]. Buying it sets ten shots, takes the
        // coins from 100 to 50 and moves the level from OutOfMove to playing.
        cart.ShowAddExtraBubblePopup();
        Assert.True(cart._10ExtraPopup.activeSelf);
        Assert.Equal("50", cart.txtPrice10Extra.text);
        cart.Buy10Extra();
        Assert.Equal(10, gameplay.remainingShoots);
        Assert.Equal(50, GameData.coins);
        Assert.Equal(50, CoinManager.BOOSTER_PRICE[7]);
        Assert.Equal(Enums.GameState.playing, gameplay.State);
        Host.Run(0.6f);
        Assert.False(cart._10ExtraPopup.activeSelf || cart.gameObject.activeSelf);

        // The store is reactivated for the lantern fill. The fill costs 15, fills the green water
        // to 1 and leaves KEYITEM[7] at 2 after both purchases.
        cart.gameObject.SetActive(true);
        int coins = GameData.coins;
        BoosterItem fill = new GameObject("Fill").AddComponent<BoosterItem>();
        fill.item = Configurations.BoosterItem.LANDTERNFILL_GREEN;
        cart.BuyBooster(fill);
        Assert.Equal(1f, gameplay.bottle.greenWater.fillAmount);
        Assert.Equal(coins - 15, GameData.coins);
        Assert.Equal(2, PlayerPrefs.GetInt(CoinManager.KEYITEM[7]));

        // With 45 coins, short of 50, a second offer changes neither the shots nor the coins and
        // opens the store instead.
        GameData.coins = 45;
        cart.Buy10Extra();
        Assert.Equal(10, gameplay.remainingShoots);
        Assert.Equal(45, GameData.coins);
        Assert.True(cart.StorePopup.activeSelf);
    }

    [Fact]
    public void BuyBoosterPopupGivesTheTutorialPromotionOnceAndACancelTakesItBack()
    {
        CartController cart = Cart(3, 5);
        // While the tutorial waits for coins, the first buy-booster popup grants 20 coins, taking
        // 5 to 25, and cancelling takes them back. The second popup grants nothing, so the grant
        // is given only once.
        TutorialController.instance.isWaitingCoin = true;
        cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, new Sprite(), "");
        Assert.Equal(25, GameData.coins);
        cart.CloseBuyBoosterPopup(false);
        Assert.Equal(5, GameData.coins);
        Assert.Equal("5", cart.coinNumbers[0].text);
        Host.Run(0.6f);
        Assert.False(cart.gameObject.activeSelf);

        TutorialController.instance.isWaitingCoin = true;
        cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, new Sprite(), "");
        Assert.Equal(5, GameData.coins);
    }

    [Fact]
    public void AddCoinCountsTheLabelsUpToTheNewTotalAndMinusCoinTakes()
    {
        CartController cart = Cart(1, 100);
        // AddCoin sets the total at once while label 0 counts up toward it. After one second the
        // label lies strictly between 100 and 120, and by 2.2 seconds label 1 reads 120.
        cart.AddCoin(20);
        Assert.Equal(120, GameData.coins);
        Host.Run(1f);
        Assert.InRange(int.Parse(cart.coinNumbers[0].text), 101, 119);
        Host.Run(1.2f);
        Assert.Equal("120", cart.coinNumbers[1].text);
        // MinusCoin updates the total and label 0 at once, without counting.
        cart.MinusCoin(30);
        Assert.Equal(90, GameData.coins);
        Assert.Equal("90", cart.coinNumbers[0].text);
    }

    [Fact]
    public void StoreOpensAndClosesAndClosePopupResumesPlayOnlyInPlay()
    {
        CartController cart = Cart(3, 0);
        cart.GetFreeCoinPopup.SetActive(true);
        // Opening the store hides the free-coin popup and sets GameData.state to DELAY.
        cart.OpenStorePopup();
        Assert.Equal(State.DELAY, GameData.state);
        Assert.True(cart.StorePopup.activeSelf);
        Assert.False(cart.GetFreeCoinPopup.activeSelf);
        cart.CloseStorePopup();
        Host.Run(0.6f);
        Assert.False(cart.StorePopup.activeSelf || cart.gameObject.activeSelf);

        cart.OpenStorePopup();
        // In play, ClosePopup sets CoinManager.action to DELAY, then back to PLAYING with the
        // store hidden after 0.55 seconds. In the home scene below, it leaves the store active.
        cart.ClosePopup();
        Assert.Equal(State.DELAY, CoinManager.action.gameState);
        Host.Run(0.55f);
        Assert.False(cart.gameObject.activeSelf);
        Assert.Equal(State.PLAYING, CoinManager.action.gameState);

        cart = Cart(1, 0);
        cart.ClosePopup();
        Host.Run(0.6f);
        Assert.True(cart.gameObject.activeSelf);
    }

    [Fact]
    public void WarningInHomeSwapsTheStoreForNotEnoughAndBack()
    {
        CartController cart = Cart(1, 0);
        cart.OpenStorePopup();
        // In home, the store gives way to the not-enough popup after 1.2 seconds, with home's
        // state going from DELAY to WARNING. Closing the warning brings the store back and sets
        // SHOPPING.
        cart.Warning();
        Assert.Equal(State.DELAY, HomeScene.home.state);
        Host.Run(1.2f);
        Assert.True(cart.NotEnoughPopup.activeSelf);
        Assert.False(cart.StorePopup.activeSelf);
        Assert.Equal(State.WARNING, HomeScene.home.state);
        cart.CloseWarning();
        Host.Run(1.2f);
        Assert.True(cart.StorePopup.activeSelf);
        Assert.False(cart.NotEnoughPopup.activeSelf);
        Assert.Equal(State.SHOPPING, HomeScene.home.state);
    }

    [Fact]
    public void WarningInLevelSelectCoversThePlayDialogAtTheCameraAndGivesItBack()
    {
        CartController cart = Cart(2, 0);
        LevelSelectController select = cart.levelSelectController;
        // With the main camera at y -7, Warning at once moves the store to that height. The level
        // 12 play dialog is hidden while the warning shows and returns when it closes.
        select.transform.position = new Vector3(0, -7, 0);
        cart.gameObject.SetActive(false);
        LevelSelectController.ShowPlayDialog(12);
        Assert.True(select.ConfirmPlayMenu.activeSelf);
        Assert.Equal("Level 12", select.levelText.text);
        cart.Warning();
        Assert.Equal(-7f, cart.transform.position.y);
        Host.Run(1.2f);
        Assert.True(cart.NotEnoughPopup.activeSelf);
        Assert.False(select.ConfirmPlayMenu.activeSelf);
        Assert.Equal(State.WARNING, HomeScene.home.state);
        cart.CloseWarning();
        Host.Run(1.2f);
        Assert.False(cart.gameObject.activeSelf);
        Assert.True(select.ConfirmPlayMenu.activeSelf);
    }

    [Fact]
    public void WarningInPlayOverTheExtraOfferEndsInTheLoseMenu()
    {
        CartController cart = Cart(3, 0);
        GameplayController gameplay = BubbleScene.Level(4).gamePlayController;
        // When the warning covers the extra offer in play, closing it hides the store and shows
        // the level's lose menu.
        cart.ShowAddExtraBubblePopup();
        cart.Warning();
        Host.Run(1.2f);
        Assert.True(cart.NotEnoughPopup.activeSelf);
        Assert.False(cart._10ExtraPopup.activeSelf);
        Assert.Equal(State.WARNING, CoinManager.action.gameState);
        cart.CloseWarning();
        Host.Run(1.2f);
        Assert.False(cart.gameObject.activeSelf);
        Assert.True(gameplay.loseMenu.activeSelf);
    }

    /// <summary>
    /// Closing the coin purchase reopens the store in play (3) but not in level select (2).
    /// </summary>
    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void BuyCoinsOpensFromNotEnoughAndClosesBackToTheStoreOutsideLevelSelect(int scene, bool backToStore)
    {
        CartController cart = Cart(scene, 0);
        cart.NotEnoughPopup.SetActive(true);
        cart.OpenBuyCoinsPopup(1);
        Host.Run(1.2f);
        Assert.False(cart.NotEnoughPopup.activeSelf);
        Assert.Equal(State.BUYCOINS, CoinManager.action.gameState);
        cart.CloseBuyCoinsPopup();
        Host.Run(0.6f);
        Assert.Equal(backToStore, cart.StorePopup.activeSelf);
        Assert.Equal(backToStore, cart.gameObject.activeSelf);
    }

    [Fact]
    public void OfflineTheGetCoinsButtonHidesAndVideosGiveNothing()
    {
        CartController cart = Cart(1, 10);
        // With no network, opening the free-coin popup hides the get-coins button, rating opens no
        // link and the video shows no panel. Two seconds is past the 1.5-second video reward, so
        // the coins stay at 10.
        Host.Reachability = NetworkReachability.NotReachable;
        cart.btnGetCoins.SetActive(true);
        cart.OpenFreeCoinPopup(3);
        Assert.False(cart.btnGetCoins.activeSelf);
        cart.GetRewardRateApp();
        cart.ShowVideoVungle();
        Host.Run(2f);
        Assert.Empty(Host.OpenedUrls);
        Assert.False(cart.pn.activeSelf);
        Assert.Equal(10, GameData.coins);
    }

    [Fact]
    public void RateButtonShowsUntilRatedAndRatingRewardsThroughVGLib()
    {
        CartController cart = Cart(1, 0);
        // The rate button is shown and enabled until the player rates. Rating gives 50 coins and a
        // VGLib event, then disables the button and hides it on the next opening.
        cart.rateApp.gameObject.SetActive(false);
        cart.OpenFreeCoinPopup(3);
        Assert.True(cart.rateApp.gameObject.activeSelf && cart.rateApp.interactable);
        cart.GetRewardRateApp();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Host.OpenedUrls[0]);
        Assert.Equal(50, GameData.coins);
        Assert.Contains("SendEvent(Home Rating, Rating, Click)", VGLib.vgLib.calls);
        Assert.False(cart.rateApp.interactable);
        cart.OpenFreeCoinPopup(3);
        Assert.False(cart.rateApp.gameObject.activeSelf);
    }

    [Fact]
    public void FreeCoinPopupInHomeReturnsToShoppingBelowIndexThreeAndClosesTheStoreFromThree()
    {
        CartController cart = Cart(1, 0);
        cart.NotEnoughPopup.SetActive(true);
        // Opened from index 1 in home, the free-coin popup replaces not-enough after 1.2 seconds.
        // Closing it returns to SHOPPING with the store still active.
        cart.OpenFreeCoinPopup(1);
        Host.Run(1.2f);
        Assert.False(cart.NotEnoughPopup.activeSelf);
        Assert.True(cart.GetFreeCoinPopup.activeSelf);
        Assert.Equal(State.GETFREECOIN, HomeScene.home.state);
        cart.CloseFreeCoinPopup();
        Host.Run(1.2f);
        Assert.False(cart.GetFreeCoinPopup.activeSelf);
        Assert.Equal(State.SHOPPING, HomeScene.home.state);
        Assert.True(cart.gameObject.activeSelf);

        // Opening from index 3, or through ShowFreeCoinPopup(2) and HideFreeCoinPopup, ends with
        // home's state at NOTHING and the store inactive.
        cart.OpenFreeCoinPopup(3);
        Host.Run(0.6f);
        cart.CloseFreeCoinPopup();
        Host.Run(0.6f);
        Assert.Equal(State.NOTHING, HomeScene.home.state);
        Assert.False(cart.gameObject.activeSelf);

        cart.ShowFreeCoinPopup(2);
        Host.Run(1.2f);
        cart.HideFreeCoinPopup();
        Host.Run(0.6f);
        Assert.Equal(State.NOTHING, HomeScene.home.state);
        Assert.False(cart.gameObject.activeSelf);
    }

    [Fact]
    public void FreeCoinPopupInLevelSelectFromIndexFourReopensThePlayDialog()
    {
        CartController cart = Cart(2, 0);
        // Opened from index 4 in level select, closing reopens the play dialog for LastVisit, here
        // level 7, clears NeedUpdateBoosterItem and hides the store.
        LevelSelectController.LastVisit = 7;
        cart.levelSelectController.NeedUpdateBoosterItem = true;
        cart.OpenFreeCoinPopup(4);
        Host.Run(0.6f);
        Assert.True(cart.GetFreeCoinPopup.activeSelf);
        Assert.Equal(State.GETFREECOIN, CoinManager.action.gameState);
        cart.CloseFreeCoinPopup();
        Host.Run(0.6f);
        Assert.False(cart.gameObject.activeSelf);
        Assert.False(cart.levelSelectController.NeedUpdateBoosterItem);
        Assert.True(cart.levelSelectController.ConfirmPlayMenu.activeSelf);
        Assert.Equal("Level 7", cart.levelSelectController.levelText.text);
    }

    [Fact]
    public void VideosAddTheirCoinsAfterOneAndAHalfSeconds()
    {
        CartController cart = Cart(1, 10);
        // ShowVideoVungle adds coinVideoVL after 1.5 seconds. At 1.4 seconds the coins are still
        // 10; at 1.6 they are 40 and the pn panel is gone. ShowVideoCharBoot adds coinVideoCB
        // within 1.6 seconds.
        cart.coinVideoVL = 30;
        cart.coinVideoCB = 5;
        cart.ShowVideoVungle();
        Assert.True(cart.pn.activeSelf);
        Host.Run(1.4f);
        Assert.Equal(10, GameData.coins);
        Host.Run(0.2f);
        Assert.Equal(40, GameData.coins);
        Assert.False(cart.pn.activeSelf);
        cart.ShowVideoCharBoot();
        Host.Run(1.6f);
        Assert.Equal(45, GameData.coins);
    }
}
