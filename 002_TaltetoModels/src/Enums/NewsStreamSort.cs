namespace Talteto.Models.Enums
{
    public enum NewsStreamSort
    {
        /// <summary>
        /// ByDate is the default.
        /// </summary>
        ByDate,
        BySeverity
    }
}
