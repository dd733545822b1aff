/*
 * Picks and shows the level chosen in GameData, and records progress when it is won. Awake
 * collects every OneLineLevel child, including inactive ones. Start activates the one whose id
 * matches, sets the label and listens for "GameOver". On a win it stores a per-world value that
 * can only rise, then opens the win dialog. FindSuggestPathForAllLevels computes suggestion paths
 * for levels that lack one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class OneLineLevelManager : MonoBehaviour
{
    // Level is an Empty Object including components: Suggestion, OneLineLevel
    private List<OneLineLevel> allLevels;
    public Text Level_text;
    public GameObject winDialog;
    
    public void Awake()
    {
        allLevels = GetComponentsInChildren<OneLineLevel>(true).ToList();
    }

    public void Start()
    {
        int levelChosenId = GameData.chosenLevel;
        OneLineLevel findLevel = FindLevelById(levelChosenId);
        if(findLevel != null){
            findLevel.gameObject.SetActive(true);
        }
        // The label shows the chosen number even when no level with that id was found.
        Level_text.text = "Level " + GameData.chosenLevel.ToString();      
        OneLineEventManager.StartListening("GameOver", ShowWinDialog);
    }

    void ShowWinDialog(EventInfo info)
    {
        // The grid reads the current tile, one past the won one; it never goes down.
        string key = GameData.GameName + "World :" + (GameData.chosenWorld - 1);
        // Example: world 2, level 30 gives 30 - 25*1 + 1 = 6, and Math.Max keeps a higher stored
        // value.
        PlayerPrefs.SetInt(key, Math.Max(PlayerPrefs.GetInt(key), GameData.chosenLevel - 25 * (GameData.chosenWorld - 1) + 1));
        winDialog.SetActive(true);
    }

    OneLineLevel FindLevelById(int id)
    {
        foreach (var level in allLevels)
        {
            if (level.id == id)
            {
                return level;
            }
        }
        return null;
    }

    public void FindSuggestPathForAllLevels()
    {
        Suggestion[] suggestionLevels = GetComponentsInChildren<Suggestion>(true);
        foreach (var level in suggestionLevels)
        {
            // Levels that already have a path are skipped, so running this again only fills in
            // empty ones.
            if (level.suggestingPath == null || level.suggestingPath.Count == 0)
            {
                level.BuildNodeGraph();
                level.SearchSuggestedPath();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
