/*
 * Covers the hall menu, the world list, the level grid and starting a level, through a stub host
 * that records scenes, audio and SDK calls. The constructor resets the host, the four scenes, the
 * SDK log and each GameData, GlobalData and Prefs field these screens read, then builds an
 * APESingle and a Sound with background and effect sources. BuildHall creates children with the
 * names the hall looks up, assigns its button fields and steps a frame. Tests then click buttons
 * and check the saved choice, the recorded calls, and the scene that is active on the following
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HallTests
{
    /// <summary>
    /// Read after clicks to check which background clip is set and which effects were played.
    /// </summary>
    Sound sound;

    public HallTests()
    {
        Host.Reset();
        Host.SetScenes("Hall", "Levels", "2", "Game");
        ASCSDKInterface.ResetInstance();
        // These statics survive between tests, while xUnit builds a new class instance for each
        // test, so each one is reset here.
        GameData.SelectedGameIndex = 0; GameData.GameName = ""; GameData.chosenWorld = 1;
        GameData.chosenLevel = 0; GameData.ChooseLevels = 0; GameData.isHaveGameStack = false;
        GlobalData.DataLoaded = false;
        Prefs.currentMode = "Star"; Prefs.currentWorld = 0; Prefs.currentLevel = 0;
        APESingle.IsInit = true;
        new GameObject("APE").AddComponent<APESingle>();
        sound = new GameObject("Sound").AddComponent<Sound>();
        sound.bgSource = sound.gameObject.AddComponent<AudioSource>();
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.homeBG = new AudioClip(); sound.laserSellBG = new AudioClip();
        Host.Frame();
    }

    /// <summary>
    /// Creates a named object under parent; the hall finds its parts by child name, so the name
    /// must match what it looks up.
    /// </summary>
    static GameObject Make(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    static T Child<T>(Transform parent, string name) where T : Component { return Make(parent, name).AddComponent<T>(); }

    /// <summary>
    /// Texts, Slider, homepage, Layout and AddButton are found only by name, while ShopToggle and
    /// the seven game buttons are assigned to fields. The frame at the end lets the hall read its
    /// children and the saved data.
    /// </summary>
    static HallUIForm BuildHall()
    {
        var go = new GameObject("HallUIForm");
        var hall = go.AddComponent<HallUIForm>();
        foreach (var n in new[] { "GradeText", "coinTxt" }) Child<Text>(go.transform, n);
        Child<Slider>(go.transform, "Slider");
        Make(go.transform, "homepage");
        Make(go.transform, "Layout");
        Child<Button>(go.transform, "AddButton");
        hall.ShopToggle = Child<Toggle>(go.transform, "Shop");
        hall.EnergyButton = Child<Button>(go.transform, "E"); hall.HexButton = Child<Button>(go.transform, "H");
        hall.RollButton = Child<Button>(go.transform, "R"); hall.BobbleButton = Child<Button>(go.transform, "B");
        hall.OneLineButton = Child<Button>(go.transform, "O"); hall.LaserSellButtton = Child<Button>(go.transform, "L");
        hall.KlotskiButton = Child<Button>(go.transform, "K");
        Host.Frame();
        return hall;
    }

    /// <summary>
    /// Searches below the hall for the named child with SUIFW's helper and returns its Text.
    /// </summary>
    static Text Find(HallUIForm hall, string name) { return SUIFW.UnityHelper.FindTheChildNode(hall.gameObject, name).GetComponent<Text>(); }

    [Fact]
    public void HallShowsSavedDataSavesOnFirstLaunchAndLoadsBubbleDataOnce()
    {
        // The hall reads both keys on its first frame; the grade key is spelled garde, which is
        // how the hall reads it.
        PlayerPrefs.SetInt("coin", 120);
        PlayerPrefs.SetInt("garde", 7);
        var hall = BuildHall();
        Assert.Equal("120", Find(hall, "coinTxt").text);
        Assert.Equal("7", Find(hall, "GradeText").text);
        // A first launch writes isNotFirstPlayGame = 1, starts the looping home music and fills
        // the level and tutorial data.
        Assert.Equal(1, PlayerPrefs.GetInt("isNotFirstPlayGame"));
        Assert.Same(sound.homeBG, sound.bgSource.clip);
        Assert.True(sound.bgSource.isPlaying && sound.bgSource.loop);
        Assert.NotEmpty(GlobalData.levels);
        Assert.NotEmpty(GlobalData.tutorials);
        // LoadDataFinished turns true only after about a second has passed.
        Host.Run(1.05f);
        Assert.True(hall.LoadDataFinished);

        // The coin text picks up a changed GameData.coins on the next frame.
        GameData.coins = 300;
        Host.Frame();
        Assert.Equal("300", Find(hall, "coinTxt").text);
        // AddButton switches the shop toggle on.
        SUIFW.UnityHelper.FindTheChildNode(hall.gameObject, "AddButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(hall.ShopToggle.isOn);

        // Back to the hall on a later launch: no save, and the bubble data is not loaded again.
        UnityEngine.Object.Destroy(hall.gameObject);
        // Clearing every pref but setting isNotFirstPlayGame makes the next hall treat this as a
        // later launch.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("isNotFirstPlayGame", 1);
        GameData.isHaveGameStack = false;
        var again = BuildHall();
        Host.Run(1.05f);
        // No save happens, so garde stays absent after the clear.
        Assert.False(PlayerPrefs.HasKey("garde"));
        Assert.False(again.LoadDataFinished);
    }

    [Fact]
    public void EachGameButtonChoosesItsGameAsksForTheBannerAndLoadsScene1()
    {
        // Each entry pairs a button with the GameName, type and SelectedGameIndex it must set; the
        // indices do not follow button order.
        var games = new (Func<HallUIForm, Button>, string, GameTypes, int)[] {
            (h => h.EnergyButton, "EnergyNode", GameTypes.EnergyNode, 4), (h => h.HexButton, "HexaPuzzle", GameTypes.HexaPuzzle, 0),
            (h => h.RollButton, "UCommon", GameTypes.UCommon, 1), (h => h.BobbleButton, "Bobble", GameTypes.Bobble, 3),
            (h => h.OneLineButton, "OneLine", GameTypes.OneLine, 6), (h => h.LaserSellButtton, "LaserSell", GameTypes.LaserSell, 7),
            (h => h.KlotskiButton, "Klotski", GameTypes.Klotski, 2) };
        foreach (var (button, name, type, index) in games)
        {
            // Each game rebuilds the hall from scene 0 with the stack flag clear and a fresh SDK
            // log, so each click records exactly one banner request.
            GameData.isHaveGameStack = false;
            SceneManager.LoadScene(0);
            Host.Frame();
            var hall = BuildHall();
            ASCSDKInterface.ResetInstance();
            button(hall).onClick.Invoke();
            Assert.Equal(name, GameData.GameName);
            Assert.Equal(type, GameData.gameTypes);
            Assert.Equal(index, GameData.SelectedGameIndex);
            Assert.Equal(new[] { "ShowBanner()" }, ASCSDKInterface.Instance.calls);
            Host.Frame();
            // Scene 1 (Levels) becomes active one frame after the click.
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }

    /// <summary>
    /// Builds count world buttons under a Worlds parent. All the buttons share one array of four
    /// progress texts, so any of them can refresh every text.
    /// </summary>
    static Text[] WorldScreen(int count)
    {
        var texts = new Text[4];
        for (int i = 0; i < 4; i++) texts[i] = new GameObject("t" + i).AddComponent<Text>();
        var parent = new GameObject("Worlds").transform;
        for (int i = 0; i < count; i++)
        {
            var item = Child<Button>(parent, "World" + i).gameObject.AddComponent<WorldButtonItem>();
            item.levelTxt = texts;
        }
        Host.Frame();
        return texts;
    }

    [Fact]
    public void WorldScreenShowsProgressSwitchesModeAndChoosesTheClickedWorld()
    {
        GameData.SelectedGameIndex = 7; GameData.GameName = "LaserSell";
        // World 1 has 4 saved under "LaserSellWorld :1", and the second text shows 5/50, so a text
        // shows the saved count plus one. Worlds with nothing saved show 1/50.
        PlayerPrefs.SetInt("LaserSellWorld :1", 4);
        var texts = WorldScreen(4);
        Assert.Equal(new[] { "1/50", "5/50", "1/50", "1/50" }, Array.ConvertAll(texts, t => t.text));

        var worlds = GameObject.Find("Worlds").transform;
        // Clicking the third child (index 2) sets chosenWorld 3 and currentWorld 2.
        worlds.GetChild(2).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(3, GameData.chosenWorld);
        Assert.Equal(2, Prefs.currentWorld);

        // In Classic mode the third text reads unlocked_level_Classic_2 = 9 and shows 10/60. Back
        // in Star mode the same text shows 1/60.
        PlayerPrefs.SetInt("unlocked_level_Classic_2", 9);
        var item = worlds.GetChild(0).GetComponent<WorldButtonItem>();
        item.extendButtonOnClick();
        Assert.Equal("Classic", Prefs.currentMode);
        Assert.Equal("10/60", texts[2].text);
        item.baseButtonOnClick();
        Assert.Equal("Star", Prefs.currentMode);
        Assert.Equal("1/60", texts[2].text);
    }

    /// <summary>
    /// activ[0] is the locked sprite and activ[1] the cleared one, and current marks the next level
    /// to play. playScenes gives, for each SelectedGameIndex, the build index that a click loads.
    /// </summary>
    static GridItem Tile(int level)
    {
        var go = new GameObject("Tile" + level);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        var tile = go.AddComponent<GridItem>();
        tile.level = level;
        tile.activ = new[] { new Sprite(), new Sprite() };
        tile.current = new GameObject("current");
        tile.current.SetActive(false);
        tile.BackgroundLoading = new GameObject("loading");
        tile.BackgroundLoading.SetActive(false);
        tile._levelController = go.AddComponent<LevelController>();
        tile._levelController.playScenes = new[] { 3, 3, 2, 3, 3, 3, 3, 3 };
        return tile;
    }

    [Fact]
    public void LevelGridShowsClearedCurrentAndLockedAndThePuzzleButtonForTheLaserGameOnly()
    {
        // With 4 saved for LaserSell under key index 1 (chosenWorld 2), tile 4 shows the cleared
        // sprite and tile 5 is current. Tile 6 shows the locked sprite and cannot be clicked.
        GameData.SelectedGameIndex = 7; GameData.GameName = "LaserSell"; GameData.chosenWorld = 2;
        PlayerPrefs.SetInt("LaserSellWorld :1", 4);
        var tiles = new[] { Tile(4), Tile(5), Tile(6) };
        var buttons = new GameObject("Buttons").AddComponent<ButtonController>();
        buttons.PuzzleButton = new GameObject("puzzle"); buttons.otherButton = new GameObject("other");
        Host.Frame();
        Assert.Same(tiles[0].activ[1], tiles[0].GetComponent<Image>().sprite);
        Assert.False(tiles[0].current.activeSelf);
        Assert.True(tiles[1].current.activeSelf);
        Assert.Same(tiles[2].activ[0], tiles[2].GetComponent<Image>().sprite);
        Assert.False(tiles[2].GetComponent<Button>().interactable);
        // PuzzleButton shows only for LaserSell; Bobble gets otherButton.
        Assert.True(buttons.PuzzleButton.activeSelf && !buttons.otherButton.activeSelf);

        // Bobble in world 1 with nothing saved: only level 1 is current and clickable.
        GameData.SelectedGameIndex = 3; GameData.GameName = "Bobble"; GameData.chosenWorld = 1;
        var fresh = new[] { Tile(1), Tile(2) };
        var other = new GameObject("Buttons2").AddComponent<ButtonController>();
        other.PuzzleButton = new GameObject("puzzle"); other.otherButton = new GameObject("other");
        Host.Frame();
        Assert.True(!other.PuzzleButton.activeSelf && other.otherButton.activeSelf);
        Assert.True(fresh[0].current.activeSelf && fresh[0].GetComponent<Button>().interactable);
        Assert.False(fresh[1].GetComponent<Button>().interactable);
        // Saving 3 under key index 0 (world 1) marks level 2 cleared, level 3 current and level 4
        // locked.
        PlayerPrefs.SetInt("BobbleWorld :0", 3);
        var saved = new[] { Tile(2), Tile(3), Tile(4) };
        Host.Frame();
        Assert.Same(saved[0].activ[1], saved[0].GetComponent<Image>().sprite);
        Assert.True(saved[1].current.activeSelf && !saved[2].GetComponent<Button>().interactable);
    }

    [Fact]
    public void StartingALevelSetsItReportsItPlaysTheGamesMusicAndLoadsItsScene()
    {
        // For index 1 a level start plays gameMusic through this manager's audio source.
        var ucommon = new GameObject("UMusic").AddComponent<AudioClipManager>();
        ucommon.audio = ucommon.gameObject.AddComponent<AudioSource>();
        ucommon.gameMusic = new AudioClip();
        GameData.SelectedGameIndex = 1;
        // Index 1, world 1, level 5 stores currentLevel 4 and ChooseLevels 105.
        Tile(5).OnClickButton();
        Assert.Equal(4, Prefs.currentLevel);
        Assert.Equal(105, GameData.ChooseLevels);
        Assert.Same(ucommon.gameMusic, ucommon.audio.clip);
        Assert.True(ucommon.audio.isPlaying);

        var klotski = new GameObject("Klotski").AddComponent<SoundManager>();
        klotski.musicSource = klotski.gameObject.AddComponent<AudioSource>();
        klotski.backgroundMusic = new AudioClip();
        GameData.SelectedGameIndex = 2; GameData.chosenWorld = 2;
        // Index 2 in world 2 keeps level 3 as chosenLevel 3 with ChooseLevels 353, plays the
        // Klotski music, and loads playScenes[2] = 2 on the next frame.
        Tile(3).OnClickButton();
        Assert.Equal(3, GameData.chosenLevel);
        Assert.Equal(353, GameData.ChooseLevels);
        Assert.True(klotski.musicSource.isPlaying);
        Host.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        GameData.SelectedGameIndex = 0;
        // Index 0 in world 2 gives ChooseLevels 65 for level 5.
        Tile(5).OnClickButton();
        Assert.Equal(65, GameData.ChooseLevels);

        // LaserSell, world 1, level 3 gives chosenLevel 2 and ChooseLevels 453. It records a
        // StartLevel report, shows the loading overlay and switches the hall Sound to laserSellBG.
        GameData.SelectedGameIndex = 7; GameData.chosenWorld = 1;
        ASCSDKInterface.Instance.calls.Clear();
        var tile = Tile(3);
        tile.OnClickButton();
        Assert.True(tile.BackgroundLoading.activeSelf);
        Assert.Equal(2, GameData.chosenLevel);
        Assert.Equal(453, GameData.ChooseLevels);
        Assert.Equal(new[] { "StartLevel(453)" }, ASCSDKInterface.Instance.calls);
        Assert.Same(sound.laserSellBG, sound.bgSource.clip);
        // SelectModeManager gets mode 0, name World 1, 50 levels and level index 2, and the same
        // info object is still held after scene 3 loads.
        var info = SelectModeManager.Instance.currentInfoLevel;
        Assert.Equal(0, info.idCurrentMode);
        Assert.Equal("World 1", info.nameMode);
        Assert.Equal(50, info.maxLevelCurrentMode);
        Assert.Equal(2, info.idCurrentLevel);
        Assert.Equal("", info.textCurrentLevel);
        Host.Frame();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(info, SelectModeManager.Instance.currentInfoLevel);
    }
}
