/*
 * Drives the one-line game's menu events through OneLineEventManager and checks the scene each
 * event loads, the sound and kid-mode settings, character choice, share, rate and coin-based
 * unlocks. Menu builds a fresh UI object with the handler and its managers on each scene load. It
 * reads the campaign and shop flags at that moment, so a changed flag takes effect from the next
 * load. The object pool is cleared at setup, so no pooled objects carry over from earlier tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OneLineMenuTests
{
    /// <summary>
    /// Read by Menu when a scene loads; while false, PlayGame and Shop both go to Gameplay.
    /// </summary>
    bool campaign, shop;
    GameObject popup;
    Text message;
    Button confirm;

    public OneLineMenuTests()
    {
        Host.Reset();
        GameObjectUtil.DestroyObjectPool();
        Host.SetScenes("Main", "ChooseCampaign", "Gameplay", "Shop", "CoinShop", "Congratulations");
        // The handler lives on a per-scene object, so each load builds it again; the first is
        // built directly.
        SceneManager.sceneLoaded += (scene, mode) => Menu();
        Menu();
        Host.Frame();
    }

    // Each scene's UI object, with the managers UIHandler calls.
    void Menu()
    {
        GameObject go = new GameObject("UI");
        go.AddComponent<UIHandler>();
        OneLineGameManager game = go.AddComponent<OneLineGameManager>();
        game.gameInformation.hasCampaignScene = campaign;
        game.gameInformation.hasShopScene = shop;
        go.AddComponent<OneLineSoundManager>();
        go.AddComponent<OneLinePlayerManager>();
        go.AddComponent<OneLineSocialManager>();
        OneLinePopupManager popups = go.AddComponent<OneLinePopupManager>();
        popups.popup = popup = new GameObject("Popup");
        popup.SetActive(false);
        popups.messageText = message = new GameObject("Message").AddComponent<Text>();
        popups.confirmButton = confirm = new GameObject("Yes").AddComponent<Button>();
    }

    /// <summary>
    /// The second pair is added only when key2 is non-empty, since adding the same key twice would
    /// throw.
    /// </summary>
    static EventInfo Info(string key, int value, string key2 = "", int value2 = 0)
    {
        EventInfo info = new EventInfo();
        info.eventInteger.Add(key, value);
        if (key2 != "") info.eventInteger.Add(key2, value2);
        return info;
    }

    /// <summary>
    /// Two frames let the handler act and a requested load complete before the active scene's name
    /// is read.
    /// </summary>
    static string Send(string eventName, EventInfo info = null)
    {
        OneLineEventManager.TriggerEvent(eventName, info);
        Host.Frame();
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void MenusLoadTheirScenesAsTheGameInformationSaysAndClearThePool()
    {
        Assert.Equal("Gameplay", Send("PlayGame"));   // no campaign scene
        Assert.Equal("Gameplay", Send("Shop"));       // no shop scene

        campaign = shop = true;
        GameObject prefab = Host.Prefab("Connector");
        // The pooled copy survives loads through DontDestroyOnLoad and is then returned to its
        // pool. A new object after the Menu load shows that the load cleared the pool.
        GameObject kept = GameObjectUtil.Instantiate(prefab, Vector3.zero);
        Object.DontDestroyOnLoad(kept);
        GameObjectUtil.Destroy(kept);               // free in its pool
        Assert.Equal("Main", Send("Menu"));
        Assert.NotSame(kept, GameObjectUtil.Instantiate(prefab, Vector3.zero));
        Assert.Equal("ChooseCampaign", Send("PlayGame"));
        Assert.Equal("Shop", Send("Shop"));
        Assert.Equal("CoinShop", Send("CoinShop"));
        Assert.Equal("Congratulations", Send("Congratulations"));
    }

    [Fact]
    public void SoundKidModeCharacterShareAndRate()
    {
        AudioClip clip = new AudioClip();
        Send("TurnSoundOff");
        OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(clip, Vector3.zero);
        Send("Menu");                               // the next scene keeps it off
        OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(clip, Vector3.zero);
        Assert.Empty(Host.ClipsPlayedAtPoint);
        Send("TurnSoundOn");
        OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(clip, Vector3.zero);
        Assert.Single(Host.ClipsPlayedAtPoint);

        Send("TurnKidModeOn");
        Assert.Equal(1, PlayerPrefs.GetInt("kidMode"));
        Send("TurnKidModeOff");
        Assert.Equal(0, PlayerPrefs.GetInt("kidMode"));
        // SelectCharacter stores characterId under selectedCharacter.
        Send("SelectCharacter", Info("characterId", 4));
        Assert.Equal(4, PlayerPrefs.GetInt("selectedCharacter"));
        Send("Share");
        Assert.Single(Host.Screenshots);
        Send("Rate");
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.melrerel.energyNode" }, Host.OpenedUrls);
    }

    [Fact]
    public void UnlockSpendsTheCollectionsCoinsOrOffersTheCoinShop()
    {
        // A 100-coin unlock with exactly 100 coins succeeds: it leaves 0 coins, raises
        // UnlockSuccessful once and saves unlockedCharacter2 = 1.
        GameData.coins = 100;
        int unlocked = 0;
        OneLineEventManager.StartListening("UnlockSuccessful", info => unlocked++);
        Send("UnlockCharacter", Info("characterId", 2, "cost", 100));
        Assert.Equal(0, GameData.coins);
        Assert.Equal(1, unlocked);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedCharacter2"));

        // With 0 coins a 50-coin unlock saves nothing and opens the popup; confirming it loads
        // CoinShop.
        Send("UnlockCharacter", Info("characterId", 3, "cost", 50));
        Assert.Equal(0, GameData.coins);
        Assert.Equal(1, unlocked);
        Assert.False(PlayerPrefs.HasKey("unlockedCharacter3"));
        Assert.True(popup.activeSelf);
        Assert.Equal("Not enough money! Buy more?", message.text);
        confirm.onClick.Invoke();
        Host.Frame();
        Assert.Equal("CoinShop", SceneManager.GetActiveScene().name);
    }
}
