/*
 * Formats a Forms Color as #RRGGBB and drops alpha; each 0–1 channel is scaled by 255 and
 * truncated, so R 0.5 gives 127, which is 7F.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Extensions
{
    public static class ColorExtensions
    {
        public static string ToHtml(this Color color)
        {
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);

            return $"#{red:X2}{green:X2}{blue:X2}";
        }
    }
}
