namespace Configurations
{
    /// <summary>
    /// Everything the bubble shooter's store sells.
    /// </summary>
    public enum BoosterItem
    {
        RAINBOW,
        SUPERAIM,
        SUPERSWAP,
        DRAGONEGG,
        ANTI_BADBOON,
        ANTI_DEATH,
        ANTI_LATERNDRAIN,
        _10EXTRA,
        LANDTERNFILL_BLUE,
        LANDTERNFILL_RED,
        LANDTERNFILL_YELLOW,
        LANDTERNFILL_GREEN
    }
}
