/*
 * Keeps one scene-persistent component in front of ASCSDKInterface for ads, reviews, exit and
 * purchase rewards. On the first Start it initializes the SDK, submits game data of type 3, then
 * schedules banner, ad preloading and splash with timed Invokes. Game code calls the public
 * methods, which check the SDK's isWork switches and ready flags before acting. The static
 * counters are shared by every instance.
 */
using UnityEngine;


public class APESingle : MonoBehaviour {
    /// <summary>
    /// Start sets Instance to the newest component, while the static IsInit makes SDK setup run
    /// only for the first one.
    /// </summary>
    public static APESingle Instance = null;
    public static bool IsInit;
    public static int IntersNum = 0;
    public static int VideoNum = 0;

    void Start() {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        if (!IsInit) {
            ASCSDKInterface.Instance.Init();
            IsInit = true;

            SubmitGameDataAfferent(3);

            // Invoke finds methods by name string, so renaming InitAds, OpenScreen or Banner
            // silently stops these calls. Loading starts 2.5 seconds after Start and the banner at
            // 3.5 seconds.
            Invoke("InitAds", 0.5f);

            if (ASCSDKInterface.Instance.data.isWorkSplash) {
                Invoke("OpenScreen", 0.8f);
            }
        }
       
    }

    private void InitAds()
    {
        if (ASCSDKInterface.Instance.data.isWorkBanner)
        {
            Invoke("Banner", 3.0f);
        }
        Invoke("LoadADS", 2f);
    }

    private void SubmitGameDataAfferent(int type) {
        ASCExtraGameData data = new ASCExtraGameData();
        data.dataType = type;
        data.roleID = "role01";
        data.roleName = "role01";
        data.roleLevel = "10";
        data.serverID = 1;
        data.serverName = "asc";
        data.moneyNum = 1;
        // Both times hold only the current second, 0 to 59, as text.
        data.roleCreateTime = System.DateTime.Now.Second.ToString();
        data.roleLevelUpTime = System.DateTime.Now.Second.ToString();

        ASCSDKInterface.Instance.SubmitGameData(data);
    }

    // 开屏广告
    public void OpenScreen() {
        if (ASCSDKInterface.Instance.data.isWorkSplash) {
            ASCSDKInterface.Instance.ShowSplash();
        }
    }

    //插屏广告
    public void InsertScreen() {
        // ShowInters runs before any check. When the ad is not ready, every second miss reloads
        // it: first miss sets IntersNum to 1, second reaches 2, resets to 0 and calls LoadInters.
        ASCSDKInterface.Instance.ShowInters();
        if (ASCSDKInterface.Instance.data.isWorkInters) {
            if (!ASCSDKInterface.Instance.GetIntersFlag()) {
                IntersNum++;
                if (IntersNum >= 2) {
                    IntersNum = 0;
                    ASCSDKInterface.Instance.LoadInters();
                }
            }
        }
    }

    //视频广告
    public void ShowVideo() {
        if (ASCSDKInterface.Instance.data.isWorkVideo && ASCSDKInterface.Instance.GetVideoFlag()) {
            ASCSDKInterface.Instance.ShowVideo();
        } 
        else if (ASCSDKInterface.Instance.data.isWorkVideo && !ASCSDKInterface.Instance.GetVideoFlag()) {
                // Same two-miss reload as interstitials, on its own counter.
                VideoNum++;
                if (VideoNum >= 2) {
                    VideoNum = 0;
                    ASCSDKInterface.Instance.LoadVideo();
                }
        }
    }

    public void Banner() {
        if (ASCSDKInterface.Instance.data.isWorkBanner) {
            // ShowBanner runs only while GetBannerFlag is false.
            if (!ASCSDKInterface.Instance.GetBannerFlag())
            {
                ASCSDKInterface.Instance.ShowBanner();
            }
        }
    }

    private void LoadADS() {
        if (ASCSDKInterface.Instance.data.isWorkVideo) {
            if (!ASCSDKInterface.Instance.GetVideoFlag()) {
                ASCSDKInterface.Instance.LoadVideo();
            }
        }
        if (ASCSDKInterface.Instance.data.isWorkInters) {
            if (!ASCSDKInterface.Instance.GetIntersFlag()) {
                ASCSDKInterface.Instance.LoadInters();
            }
        }
    }
    public void Delayed0_5Banner() {
        Invoke("Banner", 0.5f);
    }

    public void Delayed0_5InsertScreen() {
        // Invokes InsertScreen after 0.3 seconds.
        Invoke("InsertScreen", 0.3f);
    }

    public void AdvertisingControl(int SelectWrold, int SelectLevel) {
        // World 1 level 6 shows an ad, world 1 level 3 does not because it needs a level above 5,
        // and world 2 level 3 does.
        if (SelectWrold <= 1)
        {
            if (SelectLevel > 5 && SelectLevel % 3 == 0)
            {
                Delayed0_5InsertScreen();
            }
        }
        else
        {
            if (SelectLevel % 3 == 0)
            {
                Delayed0_5InsertScreen();
            }
        }
    }
    //评论
    public void Comment() {
        ASCSDKInterface.Instance.Evaluation();
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            // SDKExit is called before type 5 data is submitted.
            ASCSDKInterface.Instance.SDKExit();
            SubmitGameDataAfferent(5);
        }
    }

    //计费回调
    public void PaymentSuccess(int ProductId) {
        switch (ProductId) {
            case 1:
                break;
            case 2:
                GameData.coins += 110;
                // The += inside the argument increments the purchase counter first and passes the
                // new count, with the price.
                ASCSDKInterface.Instance.UserBuyBoosterInfo("110金币", GameData.Buy5 += 1, 5.0);
                break;
            case 3:
                GameData.coins += 250;
                ASCSDKInterface.Instance.UserBuyBoosterInfo("250金币", GameData.Buy8 += 1, 8.0);
                break;
            case 4:
                GameData.coins += 450;
                ASCSDKInterface.Instance.UserBuyBoosterInfo("450金币", GameData.Buy10 += 1, 10.0);
                break;
            case 5:
                GameData.coins += 1100;
                ASCSDKInterface.Instance.UserBuyBoosterInfo("1100金币", GameData.Buy18 += 1, 18.0);
                break;
        }
        // Saves after every id, including 1 and unknown ids, which grant nothing.
        GameData.SavaGameData();
    }
}
