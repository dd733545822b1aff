/// <summary>
/// UCommon's constants.
/// </summary>
public static class UConst
{
    /// <summary>
    /// Levels in one UCommon world, as many as the level grid's 60 tiles.
    /// </summary>
    public const int NUMLEVEL = 60;
}
