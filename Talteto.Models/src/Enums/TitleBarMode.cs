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
        Transparent,
        // Names the app's frames use: the same meanings as above, then modes of their own.
        Default = White,
        Normal = White,
        None = 4,
        Colored,
        BackgroundColor,
        BackgroundInfo,
        BeamingInfo,
        Light,
        Large,
        Language,
        Detail,
        Edit,
        Back,
        Close,
        DarkWithBlueBackground,
        DarkWithDarkStatusAndBackground,
        WhiteWithWhiteStatusAndBackground
    }
}
