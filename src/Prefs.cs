using UnityEngine;

/// <summary>
/// UCommon's progress: the mode, world and level in play (world and level zero-based) and the
/// saved unlocked level and stars, which read 0 when unset.
/// </summary>
public static class Prefs
{
    public static string currentMode = "Star";
    public static int currentWorld;
    public static int currentLevel;

    public static int GetUnlockedLevel(string mode, int world)
    {
        return PlayerPrefs.GetInt("unlocked_level_" + mode + "_" + world, 0);
    }

    public static int GetNumStar(int world, int level)
    {
        return PlayerPrefs.GetInt("num_star_" + world + "_" + level, 0);
    }
}
