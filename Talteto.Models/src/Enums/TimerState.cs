namespace Talteto.Models.Enums
{
    public enum TimerState
    {
        /// <summary>
        /// Values step down by 6, e.g. 20 falls between Green at 18 and Full at 24.
        /// </summary>
        Full = 24,
        Green = 18,
        Yellow = 12,
        Orange = 6,
        Red = 0,
        // Names the basket countdown uses for the same steps.
        NinetyPercent = Green,
        SeventyFivePercent = Yellow,
        FiftyPercent = Orange,
        Empty = Red,
        // Names the order countdowns use for the same steps.
        _24 = Full,
        _18 = Green,
        _12 = Yellow,
        _6 = Orange,
        _0 = Red,
        Percent100 = Full,
        Percent75 = Green,
        Percent50 = Yellow,
        Percent25 = Orange,
        Percent0 = Red,
        Elapsed = -1
    }
}
