using Xamarin.Forms;

namespace Talteto.Shared.Helpers
{
    /// <summary>
    /// Pairs a ControlTemplate with a View; both are plain settable properties.
    /// </summary>
    public class Overlay
    {
        public ControlTemplate Template { get; set; }
        public View Content { get; set; }
    }
}
