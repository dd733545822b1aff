using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bubble level's data: the pandas to save and the lantern fills (a fill above 0 puts that
/// lantern in the level).
/// </summary>
public class BubbleLevel
{
    public int targetPanda;
    public int bombFill;
    public int fireFill;
    public int snakeFill;
    public int horzFill;
}

/// <summary>
/// A tutorial: the level and moment it shows at, and its message.
/// </summary>
public class TutorialInfo
{
    public int level;
    public TutorialAppear appear;
    public string message;
}

/// <summary>
/// The bubble shooter's data. Resources "BubbleLevels" holds one line per level, from level 1:
/// "targetPanda bombFill fireFill snakeFill horzFill". Resources "BubbleTutorials" holds one line
/// per tutorial: "level moment message".
/// </summary>
public static class GlobalData
{
    public static bool DataLoaded;
    public static List<BubbleLevel> levels = new List<BubbleLevel>();
    public static List<TutorialInfo> tutorials = new List<TutorialInfo>();

    public static void LoadLevelData()
    {
        levels.Clear();
        foreach (string line in Lines("BubbleLevels"))
        {
            string[] v = line.Split(' ');
            BubbleLevel level = new BubbleLevel();
            level.targetPanda = int.Parse(v[0]);
            level.bombFill = int.Parse(v[1]);
            level.fireFill = int.Parse(v[2]);
            level.snakeFill = int.Parse(v[3]);
            level.horzFill = int.Parse(v[4]);
            levels.Add(level);
        }
    }

    public static void LoadTutorial()
    {
        tutorials.Clear();
        foreach (string line in Lines("BubbleTutorials"))
        {
            string[] v = line.Split(new char[] { ' ' }, 3);
            TutorialInfo tutorial = new TutorialInfo();
            tutorial.level = int.Parse(v[0]);
            tutorial.appear = (TutorialAppear)System.Enum.Parse(typeof(TutorialAppear), v[1]);
            tutorial.message = v[2];
            tutorials.Add(tutorial);
        }
    }

    public static int GetCurrentLevel()
    {
        return GameData.chosenLevel;
    }

    private static string[] Lines(string path)
    {
        TextAsset text = Resources.Load(path) as TextAsset;
        return text.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
