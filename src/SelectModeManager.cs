using UnityEngine;

/// <summary>
/// Holds the laser game's modes and the level chosen from them. Made when first asked for and kept
/// across scenes, so the play scene finds the level that the grid chose.
/// </summary>
public class SelectModeManager : MonoBehaviour
{
    private static SelectModeManager s_instance;

    public static SelectModeManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("SelectModeManager");
                s_instance = go.AddComponent<SelectModeManager>();
                DontDestroyOnLoad(go);
            }
            return s_instance;
        }
    }

    public MODEDATA[] modes;
    public INFO_LEVEL currentInfoLevel = new INFO_LEVEL();

    public void CreateMode(MODEDATA[] modeData)
    {
        modes = modeData;
    }

    /// <summary>
    /// world is 1-based (GameData.chosenWorld) and picks the mode with idMode world - 1; level is
    /// zero-based.
    /// </summary>
    public void OnSelectMode(int world, int level)
    {
        MODEDATA mode = modes[world - 1];
        currentInfoLevel.idCurrentMode = mode.idMode;
        currentInfoLevel.nameMode = mode.NameMode;
        currentInfoLevel.maxLevelCurrentMode = mode.TotalLevel;
        currentInfoLevel.idCurrentLevel = level;
        currentInfoLevel.textCurrentLevel = mode.TextLevel[level];
    }
}
