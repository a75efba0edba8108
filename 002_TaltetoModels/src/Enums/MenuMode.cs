namespace Talteto.Models.Enums
{
    public enum MenuMode
    {
        /// <summary>
        /// None is 0.
        /// </summary>
        None,
        MainMenu
    }
}
