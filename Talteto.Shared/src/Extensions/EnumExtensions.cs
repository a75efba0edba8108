/*
 * Maps a SortDirection to a query string: Ascending gives ASC, and every other value, including
 * undefined ones, gives DESC.
 */
using Talteto.Models.Enums;

namespace Talteto.Shared.Extensions
{
    public static class EnumExtensions
    {
        public static string Humanize(this SortDirection sort)
        {
            if (sort == SortDirection.Ascending)
            {
                return "ASC";
            }
            return "DESC";
        }
    }
}
