/*
 * Exercises dialog-level components under a scripted host: a three-hour reward countdown, the win
 * dialog's star animation and next-level navigation, a coin that flies to a target, and a
 * frame-driven timer. The constructor resets the host, registers five scenes, clears the SDK call
 * log, and adds a Sound with a button clip and an APESingle, then steps one frame. Each helper
 * assigns a component's UI fields before calling Host.Frame, so the fields are in place when the
 * host first updates it. Tests then advance time with Host.Run and read texts, active flags and
 * recorded calls.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelsaNo;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Kept so a test can count the clips played through its sfxSource, as the ceremony claim test
    /// does.
    /// </summary>
    Sound sound;

    public DialogTests()
    {
        Host.Reset();
        Host.SetScenes("Hall", "Levels", "2", "3", "Game");
        ASCSDKInterface.ResetInstance();
        // IsInit is set and IntersNum zeroed, and world and level both start at 0, so every test
        // begins from the same progress.
        APESingle.IsInit = true; APESingle.IntersNum = 0;
        Prefs.currentWorld = 0; Prefs.currentLevel = 0;
        sound = new GameObject("Sound").AddComponent<Sound>();
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClip = new AudioClip();
        new GameObject("APE").AddComponent<APESingle>();
        Host.Frame();
    }

    static T Ui<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    /// <summary>
    /// Builds a countdown whose last claim was sinceClaim ago: StarTime is now and overTime sits
    /// that far before it. ShowGetCereMonoy starts inactive so a claim can be seen switching it on.
    /// </summary>
    static CountdownControl Countdown(TimeSpan sinceClaim)
    {
        GameData.StarTime = DateTime.Now;
        GameData.overTime = GameData.StarTime - sinceClaim;
        var c = Ui<CountdownControl>("Countdown");
        c.Hour = Ui<Text>("h"); c.Min = Ui<Text>("m"); c.Second = Ui<Text>("s");
        c.GetUI = Ui<Image>("get"); c.NotGetUI = Ui<Image>("notGet");
        c.ShowGetCereMonoy = new GameObject("show");
        c.ShowGetCereMonoy.SetActive(false);
        Host.Frame();
        return c;
    }

    /// <summary>
    /// Joins the hour, minute and second texts into one string such as 03:00:00. Before the first
    /// tick all three are empty, giving the empty string.
    /// </summary>
    static string Clock(CountdownControl c) { return c.Hour.text + c.Min.text + c.Second.text; }

    [Fact]
    public void CeremonyShowsAfterThreeHoursAndClaimingRestartsTheClock()
    {
        // 3.1 hours is past the three-hour threshold, so the claimable image shows and the hour
        // and second texts are hidden.
        var c = Countdown(TimeSpan.FromHours(3.1));
        Assert.True(c.GetUI.gameObject.activeSelf);
        Assert.False(c.NotGetUI.gameObject.activeSelf || c.Hour.gameObject.activeSelf || c.Second.gameObject.activeSelf);

        c.GetCereMonyButtonClick();
        // The claim must persist overTime: reloading game data gives back the same claim time.
        DateTime claimed = GameData.overTime;
        GameData.LoadGameData();
        Assert.Equal(claimed, GameData.overTime);
        Assert.False(c.GetUI.gameObject.activeSelf);
        Assert.True(c.ShowGetCereMonoy.activeSelf && c.Hour.gameObject.activeSelf);
        Assert.Single(sound.sfxSource.played);
        // Just over one second after claiming, the clock reads a full three hours again.
        Host.Run(1.05f);
        Assert.Equal("03:00:00", Clock(c));
    }

    [Fact]
    public void BeforeThreeHoursTheClockCountsDownEachSecond()
    {
        // 570 s is 9 min 30 s, so 3 h minus that leaves 2:50:30. Only the 02:50: prefix and the
        // eight-character length are checked.
        var c = Countdown(TimeSpan.FromSeconds(570));
        Assert.True(c.NotGetUI.gameObject.activeSelf && c.Min.gameObject.activeSelf);
        // Nothing is written during the first 0.9 s; the first update lands between 0.9 s and 1.05
        // s.
        Host.Run(0.9f);
        Assert.Equal("", Clock(c));
        Host.Run(0.15f);
        Assert.StartsWith("02:50:", Clock(c));
        Assert.Equal(8, Clock(c).Length);
    }

    /// <summary>
    /// The three stars are children of a Canvas object at x = 0, 10 and 20, so a check can confirm
    /// that an animated star returns to its own place.
    /// </summary>
    static WinDialog Win(USound stars)
    {
        var go = new GameObject("Win");
        go.AddComponent<Canvas>();
        var win = go.AddComponent<WinDialog>();
        win.levelName = Ui<Text>("name");
        win.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            win.stars[i] = Ui<Image>("star" + i).gameObject;
            win.stars[i].transform.SetParent(go.transform);
            win.stars[i].transform.localPosition = new Vector3(i * 10, 0, 0);
        }
        Host.Frame();
        return win;
    }

    /// <summary>
    /// A USound with three clips; the win dialog plays one clip per earned star, in order.
    /// </summary>
    static USound Stars()
    {
        var s = Ui<USound>("USound");
        s.audioSource = s.gameObject.AddComponent<AudioSource>();
        s.others = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        return s;
    }

    [Fact]
    public void WinDialogTitlesPacesReportsShowsEarnedStarsAndGoesToTheNextLevel()
    {
        // ChooseLevels 107 is the value the finish report carries. World 1, level 6 with
        // num_star_1_6 = 2 gives two earned stars.
        GameData.gameTypes = GameTypes.UCommon; GameData.ChooseLevels = 107;
        Prefs.currentWorld = 1; Prefs.currentLevel = 6;
        PlayerPrefs.SetInt("num_star_1_6", 2);
        var usound = Stars();
        var win = Win(usound);
        Assert.Equal("滚动迷城", win.levelName.text);
        Assert.Equal(new[] { "FinishLevel(107)" }, ASCSDKInterface.Instance.calls);
        Assert.False(win.stars[0].activeSelf);
        // At 0.5 s the ShowInters call follows the finish report and the first star appears.
        Host.Run(0.5f);
        Assert.Equal("ShowInters()", ASCSDKInterface.Instance.calls[1]);
        Assert.True(win.stars[0].activeSelf);
        Assert.False(win.stars[1].activeSelf);
        // 0.35 s later the second star appears scaled above 2. A second after that it is back at
        // unit scale at x = 10.
        Host.Run(0.35f);
        Assert.True(win.stars[1].activeSelf);
        Assert.True(win.stars[1].transform.localScale.x > 2f);
        Host.Run(1f);
        Assert.Equal(new Vector3(10, 0, 0), win.stars[1].transform.localPosition);
        Assert.Equal(Vector3.one, win.stars[1].transform.localScale);
        // The third star stays hidden because only two were saved; two clips played, one per star.
        Assert.False(win.stars[2].activeSelf);
        Assert.Equal(new[] { usound.others[0], usound.others[1] }, usound.audioSource.played);

        // Next moves the level from 6 to 7. After a frame it loads build index 4, the Game scene,
        // which destroys the dialog.
        win.OnNextClick();
        Assert.Equal(7, Prefs.currentLevel);
        Host.Frame();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.True(win == null);
    }

    [Fact]
    public void BobbleWinPacesWithoutReportAndNextAfterTheLastLevelGoesBackToScene1()
    {
        // Bobble with the level already at NUMLEVEL - 1: no finish report is made, Next leaves the
        // level as it is, and scene 1 (Levels) loads.
        GameData.gameTypes = GameTypes.Bobble; GameData.chosenWorld = 2; GameData.chosenLevel = 3;
        Prefs.currentLevel = UConst.NUMLEVEL - 1;
        var win = Win(Stars());
        Assert.Equal("泡泡龙", win.levelName.text);
        Host.Run(0.5f);
        Assert.Equal(new[] { "ShowInters()" }, ASCSDKInterface.Instance.calls);
        win.OnNextClick();
        Assert.Equal(UConst.NUMLEVEL - 1, Prefs.currentLevel);
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CoinFliesToItsEndAndIsDestroyedThere()
    {
        // The end point is 5 units along x. At 0.4 s the coin is partway (x between 0.5 and 4.5);
        // by 1.6 s it has arrived and been destroyed.
        var coin = Ui<CoinMove>("Coin");
        coin.EndPosition = new GameObject("End").transform;
        coin.EndPosition.position = new Vector3(5, 0, 0);
        Host.Run(0.4f);
        Assert.InRange(coin.transform.position.x, 0.5f, 4.5f);
        Host.Run(1.2f);
        Assert.True(coin == null);
    }

    [Fact]
    public void TimerIsDoneOnceItsTimeHasPassedAndGivesProgress()
    {
        // A 2 s timer read after a 0.5 s frame reports 0.25, so Elapsed is a fraction of the
        // duration. Each further update adds 0.5 s: two more reach 1.5 s, the next reaches 2 s and
        // reports done. A fifth update still reports done, with Elapsed held at 1.
        var timer = new OneLineTimer(2f);
        Host.Frame(0.5f);
        Assert.False(timer.UpdateAndTest());
        Assert.Equal(0.25f, timer.Elapsed);
        for (int i = 0; i < 2; i++) timer.UpdateAndTest();
        Assert.True(timer.UpdateAndTest());
        Assert.True(timer.UpdateAndTest());
        Assert.Equal(1f, timer.Elapsed);
    }
}
