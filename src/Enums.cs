/// <summary>
/// The bubble shooter's enums.
/// </summary>
public class Enums
{
    public enum GameState
    {
        null_,
        playing,
        win,
        OutOfMove,
        betweenBubbleDestroy
    }
}
