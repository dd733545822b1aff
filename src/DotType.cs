/// <summary>
/// What a dot of the one-line puzzle is: a dot to light, a square that blocks, or where the line starts.
/// </summary>
public enum DotType
{
    NORMAL_DOT,
    SQUARE,
    START_DOT
}
