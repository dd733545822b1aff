using UnityEngine;
public class Ads : MonoBehaviour
{
    public string bannerAdmobID_Android;
    public string inadsAdmobID_Android;
    public string bannerAdmobID_IOS;
    public string inadsAdmobID_IOS;
    public static Ads instance;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        RequestBanner();
        ShowBanner();
        RequestInterstitial();
    }
    void RequestBanner()
    {
#if UNITY_ANDROID
        string adUnitId = bannerAdmobID_Android ;
#elif UNITY_IPHONE
        string adUnitId = bannerAdmobID_IOS;
#else
        string adUnitId = "unexpected_platform";
#endif
    }
    public void ShowBanner()
    {
    }
    public void HideBanner()
    {
    }
    public void ShowInadsAdmob()
    {
        HideBanner();
    }
    void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = inadsAdmobID_Android ;
#elif UNITY_IPHONE
        string adUnitId = inadsAdmobID_IOS;
#else
        string adUnitId = "unexpected_platform";
#endif
    }

    public string sceneBannerId
    {
        get
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "_" + this.gameObject.name;
        }
    }
    void RequestAds()
    {
        VGLib.vgLib.ShowBanner();
        VGLib.vgLib.RequestInterstitial();
    }

    void OnDestroy()
    {
        HideBanner();
    }
}
