namespace Talteto.Models.Enums
{
    public enum TitleBarMode
    {
        /// <summary>
        /// White is 0 and so the default.
        /// </summary>
        White,
        Black,
        Gray,
        Transparent
    }
}
