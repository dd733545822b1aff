/*
 * Serializable plain data record of level and mode fields, with strings starting empty rather than
 * null.
 */
using System;

[System.Serializable]
public class INFO_LEVEL {
    public int idCurrentLevel;
    public int idCurrentMode;
    public string nameMode = string.Empty;
    public int maxLevelCurrentMode;

    public string textCurrentLevel = string.Empty;

}
