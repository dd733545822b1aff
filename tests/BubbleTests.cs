/*
 * BubbleScene builds the bubble game's scenes from code. Make fills a component's public fields by
 * reflection, Enter loads a scene by build index, and Level builds a playable level with its
 * lantern bottles and a loaded bubble. BubbleTests then drive Bottle, GameplayController and
 * AudioClipManager, checking water fill amounts, game states, the loaded bubble's ID and the clips
 * played as time passes through Host.Run.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Builds the bubble shooter's scene objects in code, as the scenes hold them.</summary>
static class BubbleScene
{
    /// <summary>A new object with T; empty fields get inactive GameObjects with an Animator, or
    /// components on their own objects, filled in turn down to depth.</summary>
    public static T Make<T>(int depth = 2) where T : Component
    {
        return (T)Make(typeof(T), typeof(T).Name, depth);
    }

    static Component Make(Type type, string name, int depth)
    {
        Component c = new GameObject(name).AddComponent(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that already hold a value are kept, so only null fields are filled.
            if (f.GetValue(c) != null) continue;
            // GameObject and RectTransform fields are filled at any depth, but component fields
            // only while depth is above 0. With the default 2, T's components are built at depth 1
            // and theirs at depth 0, and those get no components of their own. Arrays and other
            // field types stay null.
            if (f.FieldType == typeof(GameObject))
            {
                var go = new GameObject(f.Name);
                go.AddComponent<Animator>();
                go.SetActive(false);
                f.SetValue(c, go);
            }
            else if (f.FieldType == typeof(RectTransform))
                f.SetValue(c, new GameObject(f.Name).transform);
            else if (depth > 0 && f.FieldType.IsSubclassOf(typeof(Component)))
                f.SetValue(c, Make(f.FieldType, f.Name, depth - 1));
        }
        return c;
    }

    public static Text[] Texts(int n)
    {
        var texts = new Text[n];
        for (int i = 0; i < n; i++) texts[i] = new GameObject("t" + i).AddComponent<Text>();
        return texts;
    }

    /// <summary>Loads build index <paramref name="scene"/> of the bubble game.</summary>
    public static void Enter(int scene)
    {
        // This order makes index 0 Hall, 1 Home, 2 LevelSelect and 3 Play.
        Host.SetScenes("Hall", "Home", "LevelSelect", "Play");
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>The play scene of a bubble level: level data, tutorial, particles, bottles,
    /// the gameplay with a loaded bubble of ID 2, one frame run.</summary>
    public static Bottle Level(int level)
    {
        GameData.chosenLevel = level;
        GlobalData.LoadLevelData();
        GlobalData.LoadTutorial();
        new GameObject("BGameManager").AddComponent<BGameManager>();
        Make<TutorialController>();
        // The lantern pop clones these particle prefabs; the lantern test finds the red one by its
        // clone name.
        var prefabs = new GameObject("Prefabs").AddComponent<BubblePrefabManager>();
        prefabs.RedParticle = Particle("RedParticle");
        prefabs.BlueParticle = Particle("BlueParticle");
        prefabs.YellowParticle = Particle("YellowParticle");
        prefabs.GreenParticle = Particle("GreenParticle");
        Bottle bottle = Make<Bottle>();
        // Make gives the bottle a GameplayController of its own. It is destroyed at once and
        // replaced by a bare one whose bottle, lose menu and loaded bubble are wired by hand.
        UnityEngine.Object.DestroyImmediate(bottle.gamePlayController.gameObject);
        var gameplay = new GameObject("Gameplay").AddComponent<GameplayController>();
        foreach (Image water in new[] { bottle.redWater, bottle.blueWater, bottle.greenWater, bottle.yellowWater })
            water.fillAmount = 0f;
        gameplay.bottle = bottle;
        bottle.gamePlayController = gameplay;
        gameplay.loseMenu = new GameObject("LoseMenu");
        gameplay.loseMenu.SetActive(false);
        Bubble bubble = new GameObject("Loaded").AddComponent<Bubble>();
        // There are nine parts, with only part 2 active to match ID 2. The lantern tests expect a
        // new ID to show the part of the same index, as parts[5] for ID 5.
        bubble.parts = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            bubble.parts[i] = new GameObject("part" + i);
            bubble.parts[i].SetActive(i == 2);
        }
        bubble.ID = 2;
        bubble.ShowingPart = bubble.parts[2];
        gameplay._loadedBubble = bubble;
        // This frame runs Start on everything built here, after all the fields are wired.
        Host.Frame();
        return bottle;
    }

    static GameObject Particle(string name)
    {
        // The prefab stays inactive and carries EffectSettings, so each clone has the component
        // whose Target the lantern test reads.
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<EffectSettings>();
        prefab.SetActive(false);
        return prefab;
    }
}

public class BubbleTests
{
    public BubbleTests()
    {
        // Bottle.lastLevel and isShowed record whether the lantern tutorial has shown and persist
        // as statics. The audio switches are turned on so every test starts with sound and music.
        Host.Reset();
        Bottle.lastLevel = 0;
        Bottle.isShowed = false;
        AudioClipManager.isSound = true;
        AudioClipManager.isMusic = true;
    }

    [Fact]
    public void LanternIsFilledByAPopThenUsedOnceForItsSpecialBubbleAndTheTutorialShows()
    {
        Bottle bottle = BubbleScene.Level(1);
        GameplayController gameplay = bottle.gamePlayController;
        Assert.Equal(Enums.GameState.playing, gameplay.State);
        Assert.True(bottle.bottleRed.activeSelf);
        Assert.False(bottle.bottleBlue.activeSelf || bottle.bottleGreen.activeSelf || bottle.bottleYellow.activeSelf);

        // The pop of bottle 1 sends a red particle to bottleRed. The particle exists after 0.35
        // seconds, sits on the bottle with the water full by 1.65 seconds, and is destroyed by
        // 2.25.
        bottle.StartCoroutine(bottle.PopLanternFill(1, new Vector3(2, -4, 0), new GameObject("Pop")));
        Host.Run(0.35f);
        GameObject particle = GameObject.Find("RedParticle(Clone)");
        Assert.Same(bottle.bottleRed, particle.GetComponent<EffectSettings>().Target);
        Host.Run(1.3f);
        Assert.Equal(1f, bottle.redWater.fillAmount);
        Assert.True(bottle.Red_Effect.activeSelf);
        Assert.Equal(bottle.bottleRed.transform.position, particle.transform.position);
        Host.Run(0.6f);
        Assert.True(particle == null);

        // Using the full lantern records the loaded ID 2 and part name under index 1 and swaps in
        // bubble 5 within 1.8 seconds. By 2.9 seconds the water is empty and the level is playing
        // again; the tutorial panel follows 0.45 seconds later.
        bottle.UseBottle(1);
        Assert.Equal(Enums.GameState.betweenBubbleDestroy, gameplay.State);
        Assert.False(bottle.Red_Effect.activeSelf);
        Assert.Equal(2, bottle.booster.replacedIDs[1]);
        Assert.Equal("part2", bottle.booster.replacedParts[1]);
        Host.Run(1.8f);
        Assert.Equal(5, gameplay._loadedBubble.ID);
        Assert.True(gameplay._loadedBubble.parts[5].activeSelf);
        Host.Run(1.1f);
        Assert.Equal(0f, bottle.redWater.fillAmount);
        Assert.Equal(Enums.GameState.playing, gameplay.State);
        Assert.False(TutorialController.instance.panel.activeSelf);
        Host.Run(0.45f);
        Assert.True(TutorialController.instance.panel.activeSelf);
        Assert.StartsWith("Tap a full lantern", TutorialController.instance.message.text);
        Assert.True(Bottle.isShowed);
        Assert.Equal(1, Bottle.lastLevel);

        // Refilled and reloaded with bubble 3, the lantern is refused the second time: the ID
        // stays 3 and the water stays full.
        gameplay.UpdateBottleStatus(1, true);
        gameplay.UpdateLoadedBubble(3);
        bottle.UseBottle(1);
        Host.Run(3f);
        Assert.Equal(3, gameplay._loadedBubble.ID);
        Assert.Equal(1f, bottle.redWater.fillAmount);
    }

    [Fact]
    public void BottleIsRefusedWhenWonOutOfMovesShootingEmptyOrBeforeTheLevelRuns()
    {
        Bottle bottle = BubbleScene.Level(4);
        GameplayController gameplay = bottle.gamePlayController;
        gameplay.UpdateBottleStatus(0, true);
        // Use is refused in the won, out-of-moves and null_ states, during a shot and for bottle
        // 3, which is left unfilled. The bubble stays 2 and the blue water stays full.
        foreach (Enums.GameState state in new[] { Enums.GameState.win, Enums.GameState.OutOfMove, Enums.GameState.null_ })
        {
            gameplay.State = state;
            bottle.UseBottle(2);
        }
        gameplay.State = Enums.GameState.playing;
        gameplay.isShooting = true;
        bottle.UseBottle(2);
        gameplay.isShooting = false;
        bottle.UseBottle(3);
        Host.Run(3f);
        Assert.Equal(2, gameplay._loadedBubble.ID);
        Assert.Equal(1f, bottle.blueWater.fillAmount);
        Assert.Equal(0, bottle.EffectID);

        // While playing with no shot in flight, bottle 2 works and gives bubble 6 and effect 2.
        // Level 4 shows no lantern tutorial.
        bottle.UseBottle(2);
        Host.Run(3f);
        Assert.Equal(6, gameplay._loadedBubble.ID);
        Assert.Equal(2, bottle.EffectID);
        Assert.False(TutorialController.instance.panel.activeSelf);
        Assert.False(Bottle.isShowed);
    }

    [Fact]
    public void DrainLanternsEmptiesEveryBottleInUse()
    {
        Bottle bottle = BubbleScene.Level(2);
        for (int id = 0; id < 4; id++) bottle.gamePlayController.UpdateBottleStatus(id, true);
        // Red and blue drain with their explosions, and RedDeactive plays first. The explosions
        // end by 1.6 seconds and the water is empty by 2.1, while green and yellow keep theirs.
        bottle.DrainLanterns();
        Assert.True(bottle.RedDrainExplosion.activeSelf && bottle.BlueDrainExplosion.activeSelf);
        Assert.Equal("RedDeactive", bottle.redAnim.played[0]);
        Host.Run(1.6f);
        Assert.False(bottle.RedDrainExplosion.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(0f, bottle.redWater.fillAmount);
        Assert.Equal(0f, bottle.blueWater.fillAmount);
        Assert.Equal(1f, bottle.greenWater.fillAmount);
        Assert.Equal(1f, bottle.yellowWater.fillAmount);
    }

    [Fact]
    public void AudioPlaysMusicInALoopAndEffectsOnlyWithSoundOn()
    {
        AudioClipManager audio = BubbleScene.Make<AudioClipManager>();
        audio.gameMusic = new AudioClip();
        audio.sfxPop = new AudioClip();
        audio.sfxLantern = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // Play loops the music clip, and played lists every clip started. With sound off the
        // second Pop adds nothing, and LanternFull here plays the third lantern clip.
        audio.Play();
        Assert.Same(audio.gameMusic, audio.audio.clip);
        Assert.True(audio.audio.loop && audio.audio.isPlaying);
        audio.Pop();
        audio.LanternFull();
        AudioClipManager.isSound = false;
        audio.Pop();
        Assert.Equal(new[] { audio.gameMusic, audio.sfxPop, audio.sfxLantern[2] }, audio.audio.played);
        audio.Pause();
        Assert.False(audio.audio.isPlaying);
        audio.Play();
        // Stop leaves both loop and playback off.
        audio.Stop();
        Assert.False(audio.audio.loop || audio.audio.isPlaying);
    }
}
