/*
 * Overlay view that starts its animation half a second after construction, without awaiting it.
 * Any exception goes to an empty handler.
 */
using System;
using System.Threading.Tasks;
using MvvmHelpers;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Overlays
{
    public partial class IconOverlayTemplate : ContentView
    {
        public IconOverlayTemplate()
        {
            InitializeComponent();

            MvvmHelpers.Utils.SafeFireAndForget(PlayAnimation(), OnException);
        }

        void OnException(Exception obj)
        {
        }

        async Task PlayAnimation()
        {
            // animationView was assigned by InitializeComponent before this task started.
            await Task.Delay(500);
            animationView.PlayAnimation();
        }
    }
}
