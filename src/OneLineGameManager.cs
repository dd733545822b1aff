using System;
using UnityEngine;

/// <summary>
/// Which optional scenes the one-line puzzle has.
/// </summary>
[Serializable]
public class GameInformation
{
    public bool hasCampaignScene;
    public bool hasShopScene;
}

/// <summary>
/// Holds the one-line puzzle's game information, set in the scene.
/// </summary>
public class OneLineGameManager : OneLineSingleton<OneLineGameManager>
{
    public GameInformation gameInformation;

    protected override void Initialize()
    {
    }
}
