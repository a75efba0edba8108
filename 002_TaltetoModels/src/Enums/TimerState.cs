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
        Red = 0
    }
}
