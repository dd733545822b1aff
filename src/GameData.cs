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
