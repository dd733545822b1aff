using UnityEngine;

/// <summary>
/// WinDialog picks its title from these; values run from zero in declaration order.
/// </summary>
public enum GameTypes
{
    HexaPuzzle = 0,
    UCommon,
    Klotski,
    Bobble,
    OneLine,
    LaserSell,
    EnergyNode
}

/// <summary>
/// GPGS leaderboard and achievement Ids
/// </summary>
public static class LaserSellGPGSIds
{
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";
    
}

/// <summary>
/// The collection's shared state. coins is the same value as the "coin" pref that the bubble
/// shooter's store reads and writes; the other saved fields go through LoadGameData and SavaGameData.
/// </summary>
public static class GameData
{
    public static int coins
    {
        get { return PlayerPrefs.GetInt("coin", 0); }
        set { PlayerPrefs.SetInt("coin", value); }
    }

    public static int garde;
    public static bool isNotFirstPlayGame;
    public static int Buy5, Buy8, Buy10, Buy18;
    public static System.DateTime overTime;
    public static System.DateTime StarTime;

    /// <summary>
    /// Time since the last ceremony claim, in whole seconds.
    /// </summary>
    public static System.TimeSpan remainingTime
    {
        get { return System.TimeSpan.FromSeconds(System.Math.Floor((StarTime - overTime).TotalSeconds)); }
    }

    public static int SelectedGameIndex;
    public static string GameName = string.Empty;
    public static GameTypes gameTypes;
    public static int chosenWorld = 1;
    public static int chosenLevel;
    public static int ChooseLevels;
    public static bool isHaveGameStack;
    public static State state;

    public static void LoadGameData()
    {
        garde = PlayerPrefs.GetInt("garde", 0);
        isNotFirstPlayGame = PlayerPrefs.GetInt("isNotFirstPlayGame", 0) == 1;
        Buy5 = PlayerPrefs.GetInt("Buy5", 0);
        Buy8 = PlayerPrefs.GetInt("Buy8", 0);
        Buy10 = PlayerPrefs.GetInt("Buy10", 0);
        Buy18 = PlayerPrefs.GetInt("Buy18", 0);
        overTime = new System.DateTime(long.Parse(PlayerPrefs.GetString("overTime", "0")));
        StarTime = System.DateTime.Now;
    }

    public static void SavaGameData()
    {
        PlayerPrefs.SetInt("garde", garde);
        PlayerPrefs.SetInt("isNotFirstPlayGame", isNotFirstPlayGame ? 1 : 0);
        PlayerPrefs.SetInt("Buy5", Buy5);
        PlayerPrefs.SetInt("Buy8", Buy8);
        PlayerPrefs.SetInt("Buy10", Buy10);
        PlayerPrefs.SetInt("Buy18", Buy18);
        PlayerPrefs.SetString("overTime", overTime.Ticks.ToString());
        PlayerPrefs.Save();
    }
}
