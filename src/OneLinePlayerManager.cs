using UnityEngine;

/// <summary>
/// The player's coins (the collection's, GameData.coins), characters and kid mode, saved in PlayerPrefs.
/// </summary>
public class OneLinePlayerManager : OneLineSingleton<OneLinePlayerManager>
{
    public int playerCoin
    {
        get { return GameData.coins; }
    }

    protected override void Initialize()
    {
    }

    public void AddCoin(int coin)
    {
        GameData.coins += coin;
    }

    public void AddUnlockCharacters(int characterId)
    {
        PlayerPrefs.SetInt("unlockedCharacter" + characterId, 1);
    }

    public void SelectCharacter(int characterId)
    {
        PlayerPrefs.SetInt("selectedCharacter", characterId);
    }

    public void UpdateKidMode(int flag)
    {
        PlayerPrefs.SetInt("kidMode", flag);
    }
}
