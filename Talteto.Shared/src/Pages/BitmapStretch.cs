/*
 * Stretch modes where AspectFit and AspectFill equal Uniform and UniformToFill.
 */
namespace Talteto.Shared.Pages
{
    public enum BitmapStretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,
        AspectFit = Uniform,
        AspectFill = UniformToFill
    }
}
