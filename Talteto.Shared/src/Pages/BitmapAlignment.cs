/*
 * Three alignment positions for a bitmap: start, center and end.
 */
namespace Talteto.Shared.Pages
{
    public enum BitmapAlignment
    {
        Start,
        Center,
        End
    }
}
