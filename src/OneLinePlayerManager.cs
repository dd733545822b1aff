using UnityEngine;

/// <summary>
/// The player's coins (the collection's, GameData.coins), characters and kid mode, saved in PlayerPrefs.
/// </summary>
public class OneLinePlayerManager : OneLineSingleton<OneLinePlayerManager>
{
    public int selectedCharacter;
    public int kidMode;

    public int playerCoin
    {
        get { return GameData.coins; }
    }

    protected override void Initialize()
    {
        selectedCharacter = PlayerPrefs.GetInt("selectedCharacter", 0);
        kidMode = PlayerPrefs.GetInt("kidMode", 0);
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
        selectedCharacter = characterId;
        PlayerPrefs.SetInt("selectedCharacter", characterId);
    }

    public void UpdateKidMode(int flag)
    {
        kidMode = flag;
        PlayerPrefs.SetInt("kidMode", flag);
    }
}
