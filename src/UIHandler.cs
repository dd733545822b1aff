/*
 * Routes named UI events to handlers. Start subscribes each handler to OneLineEventManager under a
 * string key. The handlers switch scenes, toggle sound or kid mode through the sound and player
 * managers, share or rate through the social manager, or spend coins to unlock and select
 * characters. Every scene change goes through ChangeScene, which destroys the object pool before
 * loading the new scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIHandler : OneLineSingleton<UIHandler> {
    protected override void Initialize() {

    }

    /// <summary>
    /// Subscriptions are made in Start, so an event triggered before this component's first frame
    /// reaches none of these handlers. Each key must match, character for character, the name
    /// passed to TriggerEvent.
    /// </summary>
    private void Start() {
        OneLineEventManager.StartListening("PlayGame",
            new UnityEngine.Events.UnityAction<EventInfo>(PlayGame));
        OneLineEventManager.StartListening("GameCenter",
            new UnityEngine.Events.UnityAction<EventInfo>(GameCenter));
        OneLineEventManager.StartListening("Leaderboard",
            new UnityEngine.Events.UnityAction<EventInfo>(Leaderboard));
        OneLineEventManager.StartListening("Achievement",
            new UnityEngine.Events.UnityAction<EventInfo>(Achievement));
        OneLineEventManager.StartListening("Shop",
            new UnityEngine.Events.UnityAction<EventInfo>(Shop));
        OneLineEventManager.StartListening("RemoveAds",
            new UnityEngine.Events.UnityAction<EventInfo>(RemoveAds));
        OneLineEventManager.StartListening("Menu",
            new UnityEngine.Events.UnityAction<EventInfo>(Menu));
        OneLineEventManager.StartListening("CoinShop",
            new UnityEngine.Events.UnityAction<EventInfo>(CoinShop));
        OneLineEventManager.StartListening("ChooseCampaign",
            new UnityEngine.Events.UnityAction<EventInfo>(ChooseCampaign));
        OneLineEventManager.StartListening("EnterMap",
            new UnityEngine.Events.UnityAction<EventInfo>(EnterMap));
        OneLineEventManager.StartListening("BuyType1",
            new UnityEngine.Events.UnityAction<EventInfo>(BuyType1));
        OneLineEventManager.StartListening("BuyType2",
            new UnityEngine.Events.UnityAction<EventInfo>(BuyType2));
        OneLineEventManager.StartListening("BuyType3",
            new UnityEngine.Events.UnityAction<EventInfo>(BuyType3));
        OneLineEventManager.StartListening("TurnSoundOn",
            new UnityEngine.Events.UnityAction<EventInfo>(TurnSoundOn));
        OneLineEventManager.StartListening("TurnSoundOff",
            new UnityEngine.Events.UnityAction<EventInfo>(TurnSoundOff));
        OneLineEventManager.StartListening("TurnKidModeOn",
            new UnityEngine.Events.UnityAction<EventInfo>(TurnKidModeOn));
        OneLineEventManager.StartListening("TurnKidModeOff",
            new UnityEngine.Events.UnityAction<EventInfo>(TurnKidModeOff));
        OneLineEventManager.StartListening("UnlockCharacter",
            new UnityEngine.Events.UnityAction<EventInfo>(UnlockCharacter));
        OneLineEventManager.StartListening("SelectCharacter",
            new UnityEngine.Events.UnityAction<EventInfo>(SelectCharacter));
        OneLineEventManager.StartListening("Share",
            new UnityEngine.Events.UnityAction<EventInfo>(Share));
        OneLineEventManager.StartListening("Rate",
            new UnityEngine.Events.UnityAction<EventInfo>(Rate));
        OneLineEventManager.StartListening("Congratulations",
            new UnityEngine.Events.UnityAction<EventInfo>(Congratulations));
        OneLineEventManager.StartListening("RestoreIAP",
            new UnityEngine.Events.UnityAction<EventInfo>(RestoreIAP));
    }

    /// <summary>
    /// Goes straight to Gameplay when gameInformation reports no campaign scene. Passing null is
    /// harmless because neither target reads its parameter.
    /// </summary>
    private void PlayGame(EventInfo eventInfo) {
        if (OneLineGameManager.Instance.gameInformation.hasCampaignScene) {
            ChooseCampaign(null);
        } else {
            EnterMap(null);
        }
    }

    private void GameCenter(EventInfo eventInfo) {
        
    }

    private void Leaderboard(EventInfo eventInfo) {
        
    }

    private void Achievement(EventInfo eventInfo) {
        
    }

    /// <summary>
    /// When no shop scene is configured the event is dropped without any feedback.
    /// </summary>
    private void Shop(EventInfo eventInfo) {
        if (OneLineGameManager.Instance.gameInformation.hasShopScene) {
            ChangeScene("Shop");
        }
    }

    private void Share(EventInfo eventInfo) {
        OneLineSingleton<OneLineSocialManager>.Instance.shareScreenShot();
    }

    private void Rate(EventInfo eventInfo) {
        OneLineSocialManager.OnRateButtonClick();
    }

    private void RemoveAds(EventInfo eventInfo) {
        
    }

    private void RestoreIAP(EventInfo eventInfo) {
        
    }

    private void KidMode(EventInfo eventInfo) {
        
    }

    private void ShowCredits(EventInfo eventInfo) {
        
    }

    private void ChooseCampaign(EventInfo eventInfo) {
        ChangeScene("ChooseCampaign");
    }

    private void Menu(EventInfo eventInfo) {
        ChangeScene("Main");
    }

    private void CoinShop(EventInfo eventInfo) {
        ChangeScene("CoinShop");
    }

    private void Congratulations(EventInfo eventInfo) {
        ChangeScene("Congratulations");
    }

    private void BuyType1(EventInfo eventInfo) {
        
    }

    private void BuyType2(EventInfo eventInfo) {
        
    }

    private void BuyType3(EventInfo eventInfo) {
        
    }

    private void EnterMap(EventInfo eventInfo) {
        ChangeScene("Gameplay");
    }

    private void TurnSoundOn(EventInfo eventInfo) {
        OneLineSingleton<OneLineSoundManager>.Instance.EnableSound();
    }

    private void TurnSoundOff(EventInfo eventInfo) {
        OneLineSingleton<OneLineSoundManager>.Instance.DisableSound();
    }

    /// <summary>
    /// Kid mode is sent to the player manager as an integer flag: 1 for on and 0 for off.
    /// </summary>
    private void TurnKidModeOn(EventInfo eventInfo) {
        OneLineSingleton<OneLinePlayerManager>.Instance.UpdateKidMode(1);
    }

    private void TurnKidModeOff(EventInfo eventInfo) {
        OneLineSingleton<OneLinePlayerManager>.Instance.UpdateKidMode(0);
    }

    /// <summary>
    /// Expects a non-null eventInfo whose eventInteger holds characterId. Without that key, the
    /// method only writes a log line.
    /// </summary>
    private void UnlockCharacter(EventInfo eventInfo) {
        int characterId;
        if (eventInfo.eventInteger.TryGetValue("characterId", out characterId)) {
            int cost;
            // If there is no cost entry, TryGetValue leaves cost at 0, so the unlock costs
            // nothing.
            eventInfo.eventInteger.TryGetValue("cost", out cost);
            // The comparison is inclusive. With 50 coins, a cost of 50 passes and AddCoin(-50)
            // leaves 0, while a cost of 60 opens the popup instead.
            if (cost <= OneLineSingleton<OneLinePlayerManager>.Instance.playerCoin) {
                // Coins are taken first, then the character is added, and then UnlockSuccessful is
                // broadcast for any listeners.
                OneLineSingleton<OneLinePlayerManager>.Instance.AddCoin(-cost);
                OneLineSingleton<OneLinePlayerManager>.Instance.AddUnlockCharacters(characterId);
                OneLineEventManager.TriggerEvent("UnlockSuccessful", null);
            } else {
                Debug.Log("eo du tien");
                // The popup receives the key CoinShop, which is the same name this class listens
                // for to load the coin shop scene.
                OneLineSingleton<OneLinePopupManager>.Instance.ShowPopup("Not enough money! Buy more?", "CoinShop",null);
            }
        } else {
            Debug.Log("Error");
        }
    }

    /// <summary>
    /// Only reads characterId and passes it to the player manager. This method itself checks
    /// neither unlocked characters nor coins.
    /// </summary>
    private void SelectCharacter(EventInfo eventInfo) {
        int characterId;
        if (eventInfo.eventInteger.TryGetValue("characterId", out characterId)) {
            OneLineSingleton<OneLinePlayerManager>.Instance.SelectCharacter(characterId);
        } else {
            Debug.Log("Unlock Character Failed");
        }
    }

    /// <summary>
    /// Every scene switch in this class goes through here, so the object pool is always destroyed
    /// before SceneManager.LoadScene replaces the scene. sceneName must name a scene included in
    /// the build settings.
    /// </summary>
    private void ChangeScene(string sceneName) {
        GameObjectUtil.DestroyObjectPool();
        SceneManager.LoadScene(sceneName);
    }
}
