/// <summary>
/// What the home, level-select or play scene's popups are doing; DELAY while one animates.
/// </summary>
public enum State
{
    DELAY,
    BUYCOINS,
    GETFREECOIN,
    SHOPPING,
    NOTHING,
    WARNING,
    PLAYING
}
