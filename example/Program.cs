// The host's part, and no more: Unity would load the hall scene from a file; here the hall's
// objects are built in code, the frames are run, what the hall shows is printed, and the game
// named on the command line (HexaPuzzle, UCommon, Klotski, Bobble, OneLine, LaserSell or
// EnergyNode) is pressed, printing the scene that loads.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// These names are also the button objects' names under Layout, so the command-line argument is
    /// checked against them before it is used to look a button up.
    /// </summary>
    static readonly string[] Games = { "HexaPuzzle", "UCommon", "Klotski", "Bobble", "OneLine", "LaserSell", "EnergyNode" };

    static void Main(string[] args)
    {
        Host.SetScenes("Hall", "WorldSelect");
        // Subscribed before any frame runs, so the load started by the pressed button is reported
        // with GameData.GameName as it stands when the scene arrives.
        SceneManager.sceneLoaded += (scene, mode) =>
            Console.WriteLine("Scene loaded: " + scene.buildIndex + " (" + scene.name + ") for " + GameData.GameName);

        BuildHallScene();
        // Frames run first so the hall's components have started before its texts and music are
        // read below.
        Host.Run(1.5f);
        HallUIForm hall = GameObject.Find("HallUIForm").GetComponent<HallUIForm>();
        Console.WriteLine("Coins: " + Find<Text>(hall, "coinTxt").text);
        Console.WriteLine("Grade: " + Find<Text>(hall, "GradeText").text);
        Console.WriteLine("Music: " + (Sound.instance.bgSource.isPlaying ? Sound.instance.bgSource.clip.name : "none"));

        if (args.Length > 0)
        {
            if (Array.IndexOf(Games, args[0]) < 0)
            {
                Console.WriteLine("Unknown game " + args[0] + "; one of: " + string.Join(", ", Games));
                return;
            }
            Console.WriteLine("Pressing " + args[0]);
            Find<Button>(hall, args[0]).onClick.Invoke();
            // SceneManager.LoadScene finishes on a later frame, so one more frame lets the
            // requested scene load and the handler above print it.
            Host.Frame();
        }
    }

    static void BuildHallScene()
    {
        var sound = new GameObject("Sound").AddComponent<Sound>();
        sound.bgSource = sound.gameObject.AddComponent<AudioSource>();
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.homeBG = new AudioClip { name = "HomeBG" };
        sound.laserSellBG = new AudioClip { name = "LaserSellBG" };
        sound.buttonClip = new AudioClip { name = "Button" };
        sound.clickClip = new AudioClip { name = "Click" };

        new GameObject("APESingle").AddComponent<APESingle>();

        var root = new GameObject("HallUIForm");
        // While the root is inactive, components added to it do not wake; HallUIForm wakes only
        // when the root is activated at the end, after every child exists and its button and
        // toggle fields are assigned.
        root.SetActive(false);
        Add<Text>(root, "GradeText");
        Add<Text>(root, "coinTxt");
        Add<Slider>(root, "Slider");
        Add<Transform>(root, "homepage");
        Add<Button>(root, "AddButton");
        Transform layout = Add<Transform>(root, "Layout");
        HallUIForm hall = root.AddComponent<HallUIForm>();
        hall.ShopToggle = Add<Toggle>(root, "ShopToggle");
        hall.HexButton = Add<Button>(layout.gameObject, "HexaPuzzle");
        hall.RollButton = Add<Button>(layout.gameObject, "UCommon");
        hall.KlotskiButton = Add<Button>(layout.gameObject, "Klotski");
        hall.BobbleButton = Add<Button>(layout.gameObject, "Bobble");
        hall.OneLineButton = Add<Button>(layout.gameObject, "OneLine");
        hall.LaserSellButtton = Add<Button>(layout.gameObject, "LaserSell");
        hall.EnergyButton = Add<Button>(layout.gameObject, "EnergyNode");
        root.SetActive(true);
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // Every GameObject already has a Transform, so for Add<Transform> the existing one is
        // returned instead of a second being added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static T Find<T>(Component root, string name)
    {
        // The child is looked up by name under the given component's object, so the names given in
        // BuildHallScene are the lookup keys.
        return SUIFW.UnityHelper.FindTheChildNode(root.gameObject, name).GetComponent<T>();
    }
}
