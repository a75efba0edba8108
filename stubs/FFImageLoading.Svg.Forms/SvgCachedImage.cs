// Stand-in for FFImageLoading.Svg.Forms (package not served): SvgCachedImage is a CachedImage whose
// source names an SVG file; the text screen shows it like any other image.
namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
