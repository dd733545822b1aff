/*
 * Checks what the ad controller APESingle sends to an SDK fake, whose calls list records each SDK
 * call as text, in order. Host.Frame runs one frame and Host.Run advances time, so the tests can
 * place the delayed splash, ad loads and banner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    List<string> calls;

    /// <summary>
    /// Statics of APESingle, GameData and CommentUI outlive a test, so they are reset here. calls
    /// is read after ResetInstance so that it is the new fake's list.
    /// </summary>
    public AdsTests()
    {
        Host.Reset();
        ASCSDKInterface.ResetInstance();
        calls = ASCSDKInterface.Instance.calls;
        APESingle.Instance = null; APESingle.IsInit = false;
        APESingle.IntersNum = 0; APESingle.VideoNum = 0;
        GameData.Buy5 = 0; GameData.Buy18 = 0;
        CommentUI.Instance = null;
    }

    /// <summary>
    /// The frame runs the controller's start-up code, so its first SDK calls are already in calls.
    /// </summary>
    static APESingle Ape()
    {
        var ape = new GameObject("APE").AddComponent<APESingle>();
        Host.Frame();
        return ape;
    }

    [Fact]
    public void FirstStartInitsOnceReportsAndShowsSplashAdsAndBanner()
    {
        Ape();
        Assert.Equal(new[] { "Init()", "SubmitGameData(3)" }, calls);
        // At 2.4 seconds only the splash has been added; the two loads come by 2.6 seconds and the
        // banner by 3.6.
        Host.Run(2.4f);
        Assert.Equal("ShowSplash()", calls[2]);
        Assert.Equal(3, calls.Count);
        Host.Run(0.2f);
        Assert.Equal(new[] { "LoadVideo()", "LoadInters()" }, calls.GetRange(3, 2));
        Host.Run(1f);
        Assert.Equal("ShowBanner()", calls[5]);
        // A second controller adds no call over four more seconds, so start-up and its timed calls
        // happen once.
        new GameObject("APE2").AddComponent<APESingle>();
        Host.Run(4f);
        Assert.Equal(6, calls.Count);
    }

    [Fact]
    public void NoSplashBannerOrAdsWhereTheSdkDataDoesNotAllowThem()
    {
        var data = ASCSDKInterface.Instance.data;
        // With every work flag off, start-up sends only Init and the report, and only the
        // interstitial requests reach the SDK.
        data.isWorkSplash = data.isWorkBanner = data.isWorkInters = data.isWorkVideo = false;
        var ape = Ape();
        Host.Run(4f);
        ape.InsertScreen(); ape.InsertScreen(); ape.ShowVideo(); ape.ShowVideo(); ape.Banner();
        Assert.Equal(new[] { "Init()", "SubmitGameData(3)", "ShowInters()", "ShowInters()" }, calls);
    }

    [Fact]
    public void AdsShowWhenReadyOrLoadEverySecondCallAndArePacedByWorldAndLevel()
    {
        // Setting IsInit beforehand keeps Init and the report out of calls, leaving only what the
        // six requests sent.
        APESingle.IsInit = true;
        var ape = Ape();
        ape.InsertScreen(); ape.InsertScreen(); ape.InsertScreen();
        ape.ShowVideo(); ape.ShowVideo(); ape.ShowVideo();
        Assert.Equal(new[] { "ShowInters()", "ShowInters()", "LoadInters()", "ShowInters()", "LoadVideo()", "ShowVideo()" }, calls);

        calls.Clear();
        ape.AdvertisingControl(1, 3);
        ape.AdvertisingControl(0, 6);
        ape.AdvertisingControl(2, 3);
        ape.AdvertisingControl(2, 4);
        // Nothing reaches the SDK within 0.25 seconds of the four paced requests; by 0.35 seconds
        // three calls have.
        Host.Run(0.25f);
        Assert.Empty(calls);
        Host.Run(0.1f);
        Assert.Equal(new[] { "ShowInters()", "LoadInters()", "ShowInters()" }, calls);
    }

    [Fact]
    public void CommentEscapeAndPaymentsReachTheSdk()
    {
        var ape = Ape();
        calls.Clear();
        ape.Comment();
        Host.KeyUp(KeyCode.Escape);
        Host.Frame();
        GameData.coins = 10;
        ape.PaymentSuccess(1);
        ape.PaymentSuccess(2);
        ape.PaymentSuccess(4);
        ape.PaymentSuccess(4);
        // Reading Buy10 after a reload shows that the two payments of kind 4 were saved. Each
        // added 450 coins and reported the running count, 1 then 2.
        GameData.LoadGameData();
        Assert.Equal(2, GameData.Buy10);
        Assert.Equal(10 + 110 + 900, GameData.coins);
        Assert.Equal(new[] { "Evaluation()", "SDKExit()", "SubmitGameData(5)", "UserBuyBoosterInfo(110金币, 1, 5)",
            "UserBuyBoosterInfo(450金币, 1, 10)", "UserBuyBoosterInfo(450金币, 2, 10)" }, calls);
    }

    [Fact]
    public void CommentButtonShowsThePraisePopupWhoseButtonAsksForAnEvaluation()
    {
        var prefab = Host.Prefab("Praise");
        new GameObject("Bg").transform.SetParent(prefab.transform);
        var ok = new GameObject("Ok");
        ok.transform.SetParent(prefab.transform);
        ok.AddComponent<Button>();
        prefab.AddComponent<CommentUI>().UI = prefab;
        Host.RegisterPrefab("Praise/Praise", prefab);
        var popup = Object.Instantiate(prefab);
        popup.name = "ScenePraise";
        popup.SetActive(false);
        var button = new GameObject("Comment").AddComponent<Button>();
        button.gameObject.AddComponent<CommentButton>();
        Ape();
        calls.Clear();

        // The click shows the inactive scene copy instead of cloning the prefab. Child 1 is Ok
        // because Bg was parented first.
        button.onClick.Invoke();
        Assert.True(popup.activeInHierarchy);
        Assert.Null(GameObject.Find("Praise(Clone)"));
        popup.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "Evaluation()" }, calls);
    }
}
