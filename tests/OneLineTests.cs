/*
 * Tests the one-line drawing game against a scripted host that stands in for the engine and lets a
 * test step frames, advance time and inject touches. Each test builds a scene in code: a shared
 * Dot prefab, levels whose dots are laid out on a grid, and the managers and dialogs that the
 * level manager is wired to. The tests then drive dots through `CallCheckPath` and
 * `CallCheckNextMove` and fire named events. They check which dots are lit, how connectors are
 * angled, what is saved to `PlayerPrefs`, how hints run, how levels are edited and how touches and
 * swipes are recognised.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OneLineTests
{
    GameObject dotPrefab, win;
    Sprite lit, gray, square;
    /// <summary>
    /// The click sound is handed to the sound component; the drawing test expects exactly one clip
    /// played at a point after the first connection.
    /// </summary>
    AudioClip click = new AudioClip();
    Text label;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a reset host, an
    /// emptied object pool and fresh prefabs.
    /// </summary>
    public OneLineTests()
    {
        Host.Reset();
        GameObjectUtil.DestroyObjectPool();
        GameData.gameTypes = GameTypes.OneLine;
        Prefabs();
    }

    /// <summary>
    /// Called again after `Host.Reset` in the first test, because the reset discards the prefab
    /// objects made here.
    /// </summary>
    void Prefabs()
    {
        lit = new Sprite(); gray = new Sprite(); square = new Sprite();
        dotPrefab = Host.Prefab("Dot");
        dotPrefab.AddComponent<SpriteRenderer>();
        dotPrefab.AddComponent<RotateByAngle>();
        Dot dot = dotPrefab.AddComponent<Dot>();
        dot.dotSprite = new List<Sprite> { lit };
        dot.grayDotSprite = gray;
        dot.squareSprite = square;
        dot.connectorPrefab = Host.Prefab("Connector");
        dot.dotEffectPrefab = Host.Prefab("DotEffect");
    }

    // "Level<id>": a width x height grid 2 apart, the start at (0,0), squares at the given children.
    OneLineLevel Level(Transform root, int id, int width, int height, params int[] squares)
    {
        GameObject go = new GameObject("Level" + id);
        go.transform.SetParent(root);
        OneLineLevel level = go.AddComponent<OneLineLevel>();
        go.AddComponent<Suggestion>();
        level.width = width;
        level.height = height;
        // With spacing 2, a 3x2 grid is centred on the origin: x runs -2, 0, 2 and y runs -1, 1.
        level.distanceBetween2Dots = 2;
        level.dotPrefab = dotPrefab;
        level.GenerateLevel();
        // Dot types can only be set once `GenerateLevel` has created the children, so this must
        // come after it; square indices count row by row from (0,0).
        Dots(level)[0].dotType = DotType.START_DOT;
        foreach (int i in squares) Dots(level)[i].dotType = DotType.SQUARE;
        return level;
    }

    /// <summary>
    /// Passing `true` also returns dots under inactive levels, and the scene deactivates every
    /// level.
    /// </summary>
    static Dot[] Dots(OneLineLevel level) { return level.GetComponentsInChildren<Dot>(true); }

    // The level scene: Level1 (2x1) and Level3 (3x2, children (0,0)S (1,0) (2,0) (0,1) (1,1) (2,1)square).
    OneLineLevel Scene(int chosenLevel)
    {
        GameData.chosenLevel = chosenLevel;
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<OneLineSoundGame>().clickSound = click;
        managers.AddComponent<OneLineSoundManager>();
        managers.AddComponent<MyPlayerManager>();
        GameObject root = new GameObject("Levels");
        // Both levels start inactive, so any level that shows was switched on by the level
        // manager.
        Level(root.transform, 1, 2, 1).gameObject.SetActive(false);
        OneLineLevel level3 = Level(root.transform, 3, 3, 2, 5);
        level3.gameObject.SetActive(false);
        label = new GameObject("LevelText").AddComponent<Text>();
        win = new GameObject("WinDialog");
        win.SetActive(false);
        win.AddComponent<Canvas>();
        WinDialog dialog = win.AddComponent<WinDialog>();
        dialog.levelName = new GameObject("Title").AddComponent<Text>();
        dialog.stars = new[] { new GameObject("Star"), new GameObject("Star"), new GameObject("Star") };
        // The manager is added last, after the levels, label and win dialog it is given already
        // exist.
        OneLineLevelManager manager = root.AddComponent<OneLineLevelManager>();
        manager.Level_text = label;
        manager.winDialog = win;
        // The level manager gets two frames before the scene is returned, and the first test reads
        // the active level and label straight after.
        Host.Frame();
        Host.Frame();
        return level3;
    }

    static Transform Connector(Dot dot)
    {
        // A connector counts only while its object is active; after an undo it is hidden, so this
        // returns null.
        foreach (Transform child in dot.transform) if (child.gameObject.activeSelf) return child;
        return null;
    }

    [Fact]
    public void TheChosenLevelShowsAndAnUnknownIdShowsNone()
    {
        OneLineLevel level3 = Scene(3);
        OneLineLevel[] levels = level3.transform.parent.GetComponentsInChildren<OneLineLevel>(true);
        // Children come back in creation order, Level1 then Level3, so only the chosen Level3 is
        // shown.
        Assert.Equal(new[] { false, true }, levels.Select(l => l.gameObject.activeSelf));
        Assert.Equal("Level 3", label.text);

        Host.Reset();
        Prefabs();
        // Id 7 matches no level, yet the label still shows the requested number.
        levels = Scene(7).transform.parent.GetComponentsInChildren<OneLineLevel>(true);
        Assert.DoesNotContain(levels, l => l.gameObject.activeSelf);
        Assert.Equal("Level 7", label.text);
    }

    [Fact]
    public void DrawingJoinsNeighboursTrimsUndoesAndTheLastDotWins()
    {
        GameData.GameName = "OneLine"; GameData.chosenWorld = 1;
        Dot[] d = Dots(Scene(3));
        // d[1] at (1,0) is next to the start, so it lights and gets a connector pointing back at
        // it.
        d[1].CallCheckPath();
        Assert.Same(lit, d[1].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(180f, Connector(d[1]).eulerAngles.z, 2);   // the start lies to its left
        Assert.Single(Host.ClipsPlayedAtPoint);
        d[4].CallCheckNextMove();
        Assert.True(d[4].isOn);
        Assert.Equal(270f, Connector(d[4]).eulerAngles.z, 2);   // the previous dot lies below
        d[1].CallCheckNextMove();                                // dragged back: undo
        Assert.False(d[4].isOn);
        Assert.Same(gray, d[4].GetComponent<SpriteRenderer>().sprite);
        Assert.Null(Connector(d[4]));

        d[3].CallCheckPath();                                    // diagonal to the end
        d[2].CallCheckNextMove();
        d[5].CallCheckPath();                                    // a square next to the end
        d[5].CallCheckNextMove();
        // d[3] was refused because (0,1) is diagonal to the path end (1,0); d[2] joined, and the
        // square d[5] never lights.
        Assert.Equal(new[] { true, true, true, false, false, false }, d.Select(x => x.isOn));

        d[0].CallCheckPath();                                    // the start: trims all after it
        Assert.Equal(new[] { true, false, false, false, false, false }, d.Select(x => x.isOn));
        d[3].CallCheckPath();
        d[4].CallCheckNextMove();
        d[1].CallCheckNextMove();
        // The route 0,3,4,1,2 covers the five non-square dots, so the win needs d[2] as well and
        // does not wait for the square.
        Assert.False(win.activeSelf);
        d[2].CallCheckNextMove();
        Assert.True(win.activeSelf);
        // After winning level 3 the stored value is 4, one past the finished level.
        Assert.Equal(4, PlayerPrefs.GetInt("OneLineWorld :0"));
        PlayerPrefs.SetInt("OneLineWorld :0", 9);
        // Firing GameOver again leaves the value set just before at 9, which is checked next.
        OneLineEventManager.TriggerEvent("GameOver", null);
        Assert.Equal(9, PlayerPrefs.GetInt("OneLineWorld :0"));
        Host.Frame();
        // The dialog title is filled in only after a frame has passed.
        Assert.Equal("一笔画", win.GetComponent<WinDialog>().levelName.text);
    }

    [Fact]
    public void HintLightsTheLongestRouteStepByStepAndSpendsOneHint()
    {
        OneLineLevel level = Scene(3);
        // Suggested paths have to be computed before the hint event can replay one.
        level.transform.parent.GetComponent<OneLineLevelManager>().FindSuggestPathForAllLevels();
        Dot[] d = Dots(level);
        d[1].CallCheckPath();

        OneLineEventManager.TriggerEvent("SuggestThePath", null);
        // The hint first trims the drawn d[1] back to the start and then lights d[3], the first
        // step of the route 0,3,4,1,2.
        Assert.Equal(new[] { true, false, false, true, false, false }, d.Select(x => x.isOn));
        // After 0.15 s one more step (d[4]) is lit; a further 0.3 s completes the route and wins
        // the level.
        Host.Run(0.15f);
        Assert.Equal(new[] { true, false, false, true, true, false }, d.Select(x => x.isOn));
        Host.Run(0.3f);
        Assert.Equal(new[] { true, true, true, true, true, false }, d.Select(x => x.isOn));
        Assert.True(win.activeSelf);
        Assert.Equal(9, PlayerPrefs.GetInt("suggestRemainingTime"));

        // With no hints left the event changes nothing: d[1] stays lit and the stored count stays
        // 0.
        OneLineSingleton<MyPlayerManager>.Instance.UpdateSuggestRemainingTime(0);
        OneLineEventManager.TriggerEvent("SuggestThePath", null);
        Assert.True(d[1].isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("suggestRemainingTime"));
    }

    [Fact]
    public void TheEditorLaysOutNamesSearchesAndRemovesLevels()
    {
        Host.IsPlaying = false;
        GameObject root = new GameObject("Levels");
        OneLineLevel a = Level(root.transform, 1, 3, 2, 5);
        OneLineLevel b = Level(root.transform, 2, 2, 1);
        Dot[] d = Dots(a);
        // The corner dots land at the edges of the centred grid, while d[5] keeps its grid
        // coordinate (2,1).
        Assert.Equal(new Vector3(-2, -1, 0), d[0].transform.position);
        Assert.Equal(new Vector3(2, 1, 0), d[5].transform.position);
        Assert.Equal(new[] { 2, 1 }, new[] { d[5].coor.x, d[5].coor.y });

        Host.Frame();
        // Names and sprites follow each dot's type only after a frame has passed.
        Assert.Equal(new[] { "StartingDot", "NormalDot", "Square" }, new[] { d[0].name, d[1].name, d[5].name });
        Assert.Equal(new[] { lit, gray, square }, new[] { d[0], d[1], d[5] }.Select(x => x.GetComponent<SpriteRenderer>().sprite));

        // Giving b a path in advance shows the search leaves a non-empty path alone.
        b.GetComponent<Suggestion>().suggestingPath.Add(Dots(b)[0]);   // an authored path is kept
        root.AddComponent<OneLineLevelManager>().FindSuggestPathForAllLevels();
        // The route found for `a` visits all five non-square dots, starts at the start dot and
        // leaves out the square at index 5.
        Assert.Equal(new[] { 0, 3, 4, 1, 2 }, a.GetComponent<Suggestion>().suggestingPath.Select(x => System.Array.IndexOf(d, x)));
        Assert.Single(b.GetComponent<Suggestion>().suggestingPath);

        // Removing a level destroys its dots and clears its suggested path.
        a.RemoveLevel();
        Assert.Equal(0, a.transform.childCount);
        Assert.Empty(a.GetComponent<Suggestion>().suggestingPath);
    }

    static Touch T(TouchPhase phase, float x, float y)
    {
        // Builds a touch with only a phase and a screen position set.
        return new Touch { phase = phase, position = new Vector2(x, y) };
    }

    [Fact]
    public void TouchesAreForwardedPerFingerAndOnlyQuickLongTouchesSwipe()
    {
        OneLineMultiTouchReceiver receiver = new GameObject("Touch").AddComponent<OneLineMultiTouchReceiver>();
        List<string> seen = new List<string>();
        receiver.touchDownEvent.AddListener(p => seen.Add("down " + p.x + "," + p.y));
        receiver.touchMoveEvent.AddListener(p => seen.Add("move " + p.x + "," + p.y));
        receiver.touchEndedEvent.AddListener(p => seen.Add("end " + p.x + "," + p.y));
        // Began, Moved and Ended touches each raise their own event, while the Stationary touch
        // raises nothing.
        Host.SetTouches(T(TouchPhase.Began, 1, 2), T(TouchPhase.Moved, 3, 4), T(TouchPhase.Stationary, 5, 6));
        Host.Frame();
        Host.SetTouches(T(TouchPhase.Ended, 7, 8));
        Host.Frame();
        Assert.Equal(new[] { "down 1,2", "move 3,4", "end 7,8" }, seen);

        new GameObject("Swipe").AddComponent<SwipeUtil>();
        List<string> swipes = new List<string>();
        foreach (string name in new[] { "SwipeTurnRight", "SwipeTurnLeft", "SwipeTurnUp", "SwipeTurnDown" })
            OneLineEventManager.StartListening(name, info => swipes.Add(name));
        // Presses at the origin, holds for the given seconds, then releases at (x, y).
        void Swipe(float x, float y, float seconds)
        {
            Host.SetTouches(T(TouchPhase.Began, 0, 0));
            Host.Frame();
            Host.Run(seconds);
            Host.SetTouches(T(TouchPhase.Ended, x, y));
            Host.Frame();
        }
        // A swipe of 150 within 0.2 s fires its direction in each of the four cases; the larger
        // axis decides the direction.
        Swipe(150, 10, 0.2f);
        Swipe(-150, 10, 0.2f);
        Swipe(10, 150, 0.2f);
        Swipe(0, -150, 0.2f);
        // 100 is too short and 0.6 s is too slow, so the thresholds lie between 100 and 150 in
        // distance and between 0.2 s and 0.6 s in time.
        Swipe(100, 0, 0.2f);   // too short
        Swipe(300, 0, 0.6f);   // too slow
        Assert.Equal(new[] { "SwipeTurnRight", "SwipeTurnLeft", "SwipeTurnUp", "SwipeTurnDown" }, swipes);
    }
}
