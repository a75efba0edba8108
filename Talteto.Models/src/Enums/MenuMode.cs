namespace Talteto.Models.Enums
{
    public enum MenuMode
    {
        /// <summary>
        /// None is 0.
        /// </summary>
        None,
        MainMenu,
        // Names the app's frames use: the same meanings as above, then modes of their own.
        Disabled = None,
        Enabled = MainMenu,
        Visible = MainMenu,
        Menu = MainMenu,
        Back = MainMenu,
        BackButton = 2,
        ExpandableMenu = 3,
        LowerMenu,
        Light,
        EndBarsOnly
    }
}
