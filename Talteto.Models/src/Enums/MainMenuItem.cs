/*
 * Main menu entries numbered from 0, with None as the default value.
 */
namespace Talteto.Models.Enums
{
    public enum MainMenuItem
    {
        None,
        Home,
        Notifications,
        Search,
        Profile
    }
}
