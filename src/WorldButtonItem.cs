/*
 * One button on the world-select screen. Its world number comes from its position among its
 * siblings, and a click stores that world in GameData.chosenWorld and, zero-based, in
 * Prefs.currentWorld for GridItem to read. Start fills levelTxt with progress for each world,
 * reading the same keys GridItem uses for the current game and showing it against that game's
 * tiles per world. baseButtonOnClick and extendButtonOnClick switch Prefs.currentMode and rewrite
 * the texts from that mode's unlocked levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldButtonItem : MonoBehaviour
{
    public Image Medal;
    private int world;
    public string currentDifficulty;
    public Text[] levelTxt;

    void Start()
    {
        // The first sibling is world 1, so reordering the buttons in the hierarchy changes which
        // world each one opens.
        world = transform.GetSiblingIndex() + 1;
        // chosenWorld stays 1-based while Prefs.currentWorld is 0-based, matching the chosenWorld
        // - 1 in GridItem's keys.
        GetComponent<Button>().onClick.AddListener(() => { GameData.chosenWorld = world; Prefs.currentWorld = world - 1; });
        switch (GameData.SelectedGameIndex)
        {
            case 0:
                // Keys take the zero-based world, as GridItem builds them with chosenWorld - 1, so
                // an unset key shows 0/60. The 60 matches the per-world size used in
                // OnClickButton.
                int levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 0);
                levelTxt[0].text = levlecount+"/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 1);
                levelTxt[1].text = levlecount+"/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 2);
                levelTxt[2].text = levlecount+"/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 3);
                levelTxt[3].text = levlecount+"/60";
                break;
            case 1:
                Debug.Log(Prefs.currentMode);
                // Plus one, matching GridItem's unlockedLevel, so the count includes the current
                // tile.
                levelTxt[0].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 0) + 1 + "/" + UConst.NUMLEVEL; ;
                levelTxt[1].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 1) + 1 + "/" + UConst.NUMLEVEL; ;
                levelTxt[2].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 2) + 1 + "/" + UConst.NUMLEVEL; ;
                levelTxt[3].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 3) + 1 + "/" + UConst.NUMLEVEL;
                break;
            case 2:
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 0);
                levelTxt[0].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 1);
                levelTxt[1].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 2);
                levelTxt[2].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 3);
                levelTxt[3].text = levlecount + "/50";
                break;
            case 3:
                // This game fills five worlds, so levelTxt needs at least five entries here.
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 0);
                levelTxt[0].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 1);
                levelTxt[1].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 2);
                levelTxt[2].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 3);
                levelTxt[3].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 4);
                levelTxt[4].text = levlecount + "/60";
                break;
            case 4:
                // Keys are the game name plus the 1-based world, for example EnergyNode1, the same
                // keys GridItem.EnergySolutionPoint reads.
                levlecount = PlayerPrefs.GetInt(GameData.GameName +1);
                Debug.Log(levlecount);
                levelTxt[0].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + 2);
                Debug.Log(levlecount);
                levelTxt[1].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + 3);
                Debug.Log(levlecount);
                levelTxt[2].text = levlecount + "/60";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + 4);
                Debug.Log(levlecount);
                levelTxt[3].text = levlecount + "/60";
                break;
            case 5:
                break;
            case 6:
                // 25 per world, as in the OneLine flattening in OnClickButton.
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 0);
                levelTxt[0].text = levlecount + "/25";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 1);
                levelTxt[1].text = levlecount + "/25";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 2);
                levelTxt[2].text = levlecount + "/25";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 3);
                levelTxt[3].text = levlecount + "/25";
                break;
            case 7:
                // Plus one, as LaserSellShowLevel also places the current tile one past the stored
                // value.
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 0) + 1;
                levelTxt[0].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 1) + 1;
                levelTxt[1].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 2) + 1;
                levelTxt[2].text = levlecount + "/50";
                levlecount = PlayerPrefs.GetInt(GameData.GameName + "World :" + 3) + 1;
                levelTxt[3].text = levlecount + "/50";
                break;
        }
    }

    public void baseButtonOnClick()
    {
        // GridItem reads Prefs.currentMode in its Start, so this choice carries into level select.
        Prefs.currentMode = "Star";
        levelTxt[0].text = Prefs.GetUnlockedLevel(Prefs.currentMode,0) + 1  + "/" + UConst.NUMLEVEL; ;
        levelTxt[1].text = Prefs.GetUnlockedLevel(Prefs.currentMode,1) + 1  + "/" + UConst.NUMLEVEL; ;
        levelTxt[2].text = Prefs.GetUnlockedLevel(Prefs.currentMode,2) + 1  + "/" + UConst.NUMLEVEL; ;
        levelTxt[3].text =Prefs.GetUnlockedLevel(Prefs.currentMode,3) + 1 + "/" + UConst.NUMLEVEL;
    }

    public void extendButtonOnClick()
    {
        // Same refresh for the Classic mode.
        Prefs.currentMode = "Classic";
        levelTxt[0].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 0) + 1 + "/" + UConst.NUMLEVEL; ;
        levelTxt[1].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 1) + 1 + "/" + UConst.NUMLEVEL; ;
        levelTxt[2].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 2) + 1 + "/" + UConst.NUMLEVEL; ;
        levelTxt[3].text = Prefs.GetUnlockedLevel(Prefs.currentMode, 3) + 1 + "/" + UConst.NUMLEVEL;
    }

}
