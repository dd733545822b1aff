// Stand-ins for the ad and analytics SDKs (ASCSDKInterface with ASCExtraGameData, and VGLib):
// no ad, store or server is reached; each call is recorded in `calls` as "Name(args)". Load*
// makes that ad ready and Show* uses it; VGLib.AddCoin adds to the "coin" pref. No purchase is
// ever reported from here. Not the SDKs' code.
using System.Collections.Generic;

public class ASCSDKData
{
    public bool isWorkSplash = true;
    public bool isWorkBanner = true;
    public bool isWorkInters = true;
    public bool isWorkVideo = true;
}

public class ASCExtraGameData
{
    public int dataType;
    public string roleID;
    public string roleName;
    public string roleLevel;
    public int serverID;
    public string serverName;
    public int moneyNum;
    public string roleCreateTime;
    public string roleLevelUpTime;
}

public class ASCSDKInterface
{
    static ASCSDKInterface s_instance;
    public static ASCSDKInterface Instance { get { return s_instance ?? (s_instance = new ASCSDKInterface()); } }

    /// <summary>Not the SDK's: a fresh stand-in, for the host's tests.</summary>
    public static void ResetInstance() { s_instance = null; }

    public ASCSDKData data = new ASCSDKData();
    public List<string> calls = new List<string>();
    bool intersReady, videoReady, bannerShown;

    void Record(string call) { calls.Add(call); }

    public void Init() { Record("Init()"); }
    public void SubmitGameData(ASCExtraGameData gameData) { Record("SubmitGameData(" + gameData.dataType + ")"); }
    public void ShowSplash() { Record("ShowSplash()"); }

    public void ShowInters()
    {
        Record("ShowInters()");
        intersReady = false;
    }

    public bool GetIntersFlag() { return intersReady; }

    public void LoadInters()
    {
        Record("LoadInters()");
        intersReady = true;
    }

    public void ShowVideo()
    {
        Record("ShowVideo()");
        videoReady = false;
    }

    public bool GetVideoFlag() { return videoReady; }

    public void LoadVideo()
    {
        Record("LoadVideo()");
        videoReady = true;
    }

    public void ShowBanner()
    {
        Record("ShowBanner()");
        bannerShown = true;
    }

    public bool GetBannerFlag() { return bannerShown; }
    public void Evaluation() { Record("Evaluation()"); }
    public void SDKExit() { Record("SDKExit()"); }
    public void UserBuyBoosterInfo(string item, int count, double price) { Record("UserBuyBoosterInfo(" + item + ", " + count + ", " + price + ")"); }
    public void StartLevel(string level) { Record("StartLevel(" + level + ")"); }
    public void FinishLevel(string level) { Record("FinishLevel(" + level + ")"); }
}

public class VGLib
{
    public class Reward
    {
        public int coin;
    }

    public class RewardInfo
    {
        public Reward rate_reward = new Reward { coin = 50 };
        public Reward video_reward = new Reward { coin = 20 };
    }

    public class VideoAdsManager
    {
        readonly VGLib m_lib;
        public int coinAddVL = 20;
        internal VideoAdsManager(VGLib lib) { m_lib = lib; }
        public void StartVideo() { m_lib.calls.Add("StartVideo()"); }
    }

    public static VGLib vgLib = new VGLib();

    public string packageName = "com.example.game";
    public RewardInfo rewardInfo = new RewardInfo();
    public List<string> calls = new List<string>();
    public VideoAdsManager VideoAds;

    public VGLib() { VideoAds = new VideoAdsManager(this); }

    public void AddCoin(int coin)
    {
        calls.Add("AddCoin(" + coin + ")");
        UnityEngine.PlayerPrefs.SetInt("coin", UnityEngine.PlayerPrefs.GetInt("coin") + coin);
    }
    public void SendEvent(string category, string action, string label) { calls.Add("SendEvent(" + category + ", " + action + ", " + label + ")"); }
    public void LogScreen(string screen) { calls.Add("LogScreen(" + screen + ")"); }
    public void ShowBanner() { calls.Add("ShowBanner()"); }
    public void RequestInterstitial() { calls.Add("RequestInterstitial()"); }
}
