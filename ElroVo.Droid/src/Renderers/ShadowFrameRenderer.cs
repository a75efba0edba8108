/*
 * Renders every Forms Frame. When a newly attached Frame has HasShadow set, its native control
 * gets an elevation of 40 with no added Z translation. Frames without HasShadow keep the base
 * renderer's settings.
 */
using Android.Content;
using ElroVo.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.FastRenderers;

[assembly: ExportRenderer(typeof(Frame), typeof(ShadowFrameRenderer))]
namespace ElroVo.Droid.Renderers
{
    public class ShadowFrameRenderer : FrameRenderer
    {
        public ShadowFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null && e.NewElement.HasShadow)
            {
                Control.Elevation = 40;
                Control.TranslationZ = 0;
            }
        }
    }
}
