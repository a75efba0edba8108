/*
 * Renders Labels with the fast label renderer and hides both native scroll bars after base setup
 * for a new element. Element removal is skipped, and any exception during setup is ignored.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.FastRenderers;

[assembly: ExportRenderer(typeof(Label), typeof(Talteto.Shared.Droid.Renderers.TaltetoLabelRenderer))]
namespace Talteto.Shared.Droid.Renderers
{
    public class TaltetoLabelRenderer : Xamarin.Forms.Platform.Android.FastRenderers.LabelRenderer
    {
        public TaltetoLabelRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            try
            {
                if (e.NewElement == null)
                    return;

                base.OnElementChanged(e);

                if (this.Control != null)
                {
                    this.Control.VerticalScrollBarEnabled = false;
                    this.Control.HorizontalScrollBarEnabled = false;
                }

            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// The Android runtime calls this handle-based constructor when it wraps an existing Java
        /// object, and the constructor performs no setup.
        /// </summary>
        [Obsolete]
        public TaltetoLabelRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
        }
    }
}
