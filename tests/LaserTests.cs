/*
 * Tests the laser puzzle's object pool, laser drawing, checkpoint lighting, guide, sound manager,
 * sound and status buttons, camera fitting and a self-creating singleton. The constructor clears
 * the pool and sound-manager singletons and the mute flag. It then creates a sound manager with
 * two recording sources and ten named clips, so each test starts unmuted. Pool builds a prefab
 * with a line renderer, two dots and a direction guide. It keeps the pool object inactive while
 * its fields are set, because Unity runs a component's Awake only when its object becomes active.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaserTests
{
    LaserSellSoundManager sounds;

    public LaserTests()
    {
        Host.Reset();
        LaserObjectPool.Instance = null;
        LaserSellSoundManager.Instance = null;
        LaserSellSoundManager.MUTE = false;
        sounds = new GameObject("Sounds").AddComponent<LaserSellSoundManager>();
        sounds.adsMain = sounds.gameObject.AddComponent<AudioSource>();
        sounds.adsClick = sounds.gameObject.AddComponent<AudioSource>();
        sounds.clips = new AudioClip[10];
        for (int i = 0; i < 10; i++) sounds.clips[i] = new AudioClip { name = "clip" + i };
    }

    /// <summary>
    /// Writes a non-public instance field by reflection, for fields the tests cannot assign
    /// directly. A wrong name makes GetField return null, so SetValue throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static LaserObjectPool Pool()
    {
        var prefab = Host.Prefab("Laser");
        var laser = prefab.AddComponent<LaserScript>();
        laser.lineRenderer = prefab.AddComponent<LineRenderer>();
        laser.DotGo = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            laser.DotGo[i] = new GameObject("Dot" + i);
            laser.DotGo[i].transform.SetParent(prefab.transform);
        }
        var guide = new GameObject("Direction");
        guide.transform.SetParent(prefab.transform);
        laser.laserDirection = guide.AddComponent<LaserDirection>();
        laser.laserDirection._renderer = guide.AddComponent<MeshRenderer>();

        var go = new GameObject("Pool");
        go.SetActive(false);
        var pool = go.AddComponent<LaserObjectPool>();
        pool.laserPrefab = prefab;
        pool.numberLaserStart = 2;
        pool.nameLaserPrefix = "L";
        go.SetActive(true);
        return pool;
    }

    /// <summary>
    /// Places a checkpoint on the CHECKPOINT layer with a circle collider, or a box collider when
    /// box is set; its light starts off. Passing another tag builds one the laser must ignore.
    /// </summary>
    static CheckPointScript CheckPoint(Vector3 at, bool box = false, string tag = "CheckPoint")
    {
        var go = new GameObject("cp");
        go.transform.position = at;
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("CHECKPOINT");
        if (box) go.AddComponent<BoxCollider2D>(); else go.AddComponent<CircleCollider2D>();
        var cp = go.AddComponent<CheckPointScript>();
        cp.lightOn = new GameObject("light");
        cp.lightOn.SetActive(false);
        return cp;
    }

    [Fact]
    public void PoolHandsOutLasersAndALaserDrawsLightsCrossedCheckpointsAndRunsItsGuide()
    {
        var pool = Pool();
        // The pool made two lasers, named L_0 and L_1, and hands them out inactive. A third
        // request grows the pool and raises numberLaserStart to 3. Each copy owns its own dots.
        var a = pool._LASER();
        var b = pool._LASER();
        var c = pool._LASER();
        Assert.Equal(new[] { "L_0", "L_1" }, new[] { a.name, b.name });
        Assert.False(a.gameObject.activeSelf);
        Assert.NotSame(a.DotGo[0], b.DotGo[0]);
        Assert.Equal(3, pool.numberLaserStart);

        // The path runs (0,0) to (4,0) to (4,3). Lit: one point on the first leg and a box at y
        // 0.3 whose unit box reaches y 0. Dark: one point off the path, one on the second leg, and
        // one untagged point on the first leg.
        var crossed = new[] { CheckPoint(new Vector3(1, 0, 0)), CheckPoint(new Vector3(3, 0.3f, 0), true) };
        var missed = new[] { CheckPoint(new Vector3(2, 2, 0)), CheckPoint(new Vector3(4, 2, 0)),
            CheckPoint(new Vector3(2, 0, 0), false, "Untagged") };
        a.gameObject.SetActive(true);
        // Points are given in world space and stored relative to the laser at x 1, so (0,0)
        // becomes (-1,0) and (4,3) becomes (3,3). The second dot sits on the corner (4,0).
        a.transform.position = new Vector3(1, 0, 0);
        a.AddPoints(new[] { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 3, 0) });
        Assert.Equal(3, a.lineRenderer.positionCount);
        Assert.Equal(new Vector3(-1, 0, 0), a.lineRenderer.GetPosition(0));
        Assert.Equal(new Vector3(3, 3, 0), a.lineRenderer.GetPosition(2));
        Assert.True(a.DotGo[1].activeSelf);
        Assert.Equal(new Vector3(4, 0, 0), a.DotGo[1].transform.position);
        Assert.All(crossed, cp => Assert.True(cp.lightOn.activeSelf));
        Assert.All(missed, cp => Assert.False(cp.lightOn.activeSelf));
        // Only one clip is recorded on adsMain for the whole draw.
        Assert.Single(sounds.adsMain.played);

        var guide = a.laserDirection;
        // The guide moves along the path: near x 2 after 1 s, hidden at 2 s, and shown again near
        // the start by 4.95 s.
        Host.Run(1f);
        Assert.InRange(guide.transform.position.x, 1.9f, 2.1f);
        Host.Run(1f);
        Assert.False(guide._renderer.enabled);
        Host.Run(2.95f);
        Assert.True(guide._renderer.enabled);
        Assert.InRange(guide.transform.position.x, 0f, 0.2f);

        // Reset deactivates each laser and its dots and empties its line; the next request returns
        // the first laser again.
        pool._ResetAllLaser();
        Assert.False(a.gameObject.activeSelf || a.DotGo[0].activeSelf);
        Assert.Equal(0, a.lineRenderer.positionCount);
        Assert.Same(a, pool._LASER());
    }

    [Fact]
    public void SoundsPlayUnlessMutedIgnoreQuickRepeatsAndMapTaps()
    {
        // The checkpoint uses clip 5 and the laser clip 4, and an immediate repeat of either is
        // dropped. At 0.55 s the laser clip plays again but the checkpoint clip is still held
        // back; at 1.05 s it plays.
        var played = sounds.adsMain.played;
        sounds.PlayClipCheckPoint(); sounds.PlayClipCheckPoint();
        sounds.PlayClipLaser(); sounds.PlayClipLaser();
        Assert.Equal(new[] { sounds.clips[5], sounds.clips[4] }, played);
        Host.Run(0.55f);
        sounds.PlayClipCheckPoint(); sounds.PlayClipLaser();
        Assert.Equal(3, played.Count);
        Host.Run(0.5f);
        sounds.PlayClipCheckPoint();
        Assert.Equal(sounds.clips[5], played[3]);
        // Traced taps: 2, 4 and 6 give 6, 7 and 8; 8, 12 and 14 give 6, 7 and 8 again; 3 gives 0.
        Assert.Equal(new[] { 6, 7, 8, 6, 7, 8, 0 }, Array.ConvertAll(new[] { 2, 4, 6, 8, 12, 14, 3 }, sounds.indexTap));

        // With MUTE set, none of the four play methods records on either source.
        LaserSellSoundManager.MUTE = true;
        sounds.PlayClipHint(); sounds.PlayClipGoodJob(); sounds.PlayClipTap(2); sounds.PlayClipClickButton();
        Assert.Equal(4, played.Count);
        Assert.Empty(sounds.adsClick.played);
    }

    [Fact]
    public void SoundButtonShowsFlipsAndSavesItsStateAndStatusButtonShowsEnabled()
    {
        // Sound = 0 shows sprite 1 and mutes. Each click flips the saved key, MUTE and the sprite,
        // and plays a click sound only when sound turns on.
        PlayerPrefs.SetInt("Sound", 0);
        var go = new GameObject("SoundButton");
        var toggle = go.AddComponent<ButtonStatusImg>();
        var img = go.AddComponent<Image>();
        Set(toggle, "imgbtn", img);
        toggle.keyName = "Sound";
        toggle.sprs = new[] { new Sprite(), new Sprite() };
        Host.Frame();
        Assert.Same(toggle.sprs[1], img.sprite);
        sounds.PlayClipHint();
        Assert.Empty(sounds.adsMain.played);
        toggle.OnClickButton();
        Assert.Same(toggle.sprs[0], img.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(LaserSellSoundManager.MUTE);
        Assert.Single(sounds.adsClick.played);
        toggle.OnClickButton();
        Assert.True(LaserSellSoundManager.MUTE);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Single(sounds.adsClick.played);

        var status = new GameObject("Status").AddComponent<ButtonStatus>();
        var btn = status.gameObject.AddComponent<Button>();
        Set(status, "imgStatus", status.gameObject.AddComponent<Image>());
        Set(status, "btn", btn);
        status.colors = new[] { new Color(0, 1, 0), new Color(1, 0, 0) };
        // SETUP(false) disables the button and colours the image with colors[1]; SETUP(true)
        // enables it and uses colors[0].
        status.SETUP(false);
        Assert.False(btn.enabled);
        Assert.Equal(1f, status.GetComponent<Image>().color.r);
        status.SETUP(true);
        Assert.True(btn.enabled);
        Assert.Equal(1f, status.GetComponent<Image>().color.g);
    }

    [Fact]
    public void CameraCentresOnThePivotAndFitsTheWidthAndOneBoxManagerIsKept()
    {
        var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // A half-aspect camera fitted to a 10 by 6 area moves to the given pivot and gets
        // orthographic size 12.58.
        cam.aspect = 0.5f;
        var control = new GameObject("Control").AddComponent<CameraControl>();
        control.SETUP(new Vector3(3, 4, -10), new Vector2(10, 6));
        Assert.Equal(new Vector3(3, 4, -10), cam.transform.position);
        Assert.Equal(12.58f, cam.orthographicSize, 3);

        // No instance exists until Instance is read, which creates one named "Singleton -
        // BoxGManager". A second component added later is destroyed within a frame.
        Assert.False(BoxGMananger.HasInstance());
        var first = BoxGMananger.Instance;
        Assert.Equal("Singleton - BoxGManager", first.name);
        var second = new GameObject("Second").AddComponent<BoxGMananger>();
        Host.Frame();
        Assert.True(second == null);
        Assert.Same(first, BoxGMananger.Instance);
    }
}
