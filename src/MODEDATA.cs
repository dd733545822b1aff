/// <summary>
/// One laser-game mode (world) as the level grid hands it to SelectModeManager.
/// </summary>
public class MODEDATA
{
    public int idMode;
    public string NameMode;
    public int TotalLevel;
    public string[] TextLevel;
}
