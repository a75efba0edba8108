/*
 * Replaces the native background of Xamarin.Forms buttons with a rounded state list. The normal
 * drawable uses the element's background and border, and the pressed one is 5% lower in
 * luminosity. Clicks go through a Reactive Extensions stream that passes only the first click in
 * each 500 ms window to the button controller, and the subscription is disposed with the renderer.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Talteto.Shared.Controls;
using System.Reactive.Disposables;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(Talteto.Shared.Droid.Renderers.TaltetoButtonRenderer))]
namespace Talteto.Shared.Droid.Renderers
{
    public class TaltetoButtonRenderer : ButtonRenderer
    {
        GradientDrawable _normal;
        GradientDrawable _pressed;
        private IDisposable _disposable;

        public TaltetoButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // Density is clamped to at least 1, so a CornerRadius of 8 at density 2.5 gives a
                // 20 px radius and never less than 8.
                var density = Math.Max(1, Resources.DisplayMetrics.Density);
                var ctrl = e.NewElement;

                var radius = ctrl.CornerRadius * density;
                // The stroke is truncated to whole pixels: BorderWidth 1.5 at density 2.5 gives
                // 3.75, drawn as 3.
                var strokeWidth = (int)(ctrl.BorderWidth * density);

                _normal = new GradientDrawable();
                _normal.SetColor(ctrl.BackgroundColor.ToAndroid());
                _normal.SetStroke((int)strokeWidth, ctrl.BorderColor.ToAndroid());
                _normal.SetCornerRadius(radius);

                _pressed = new GradientDrawable();
                var pressedColor = ctrl.BackgroundColor.AddLuminosity(-0.05);
                var norm = pressedColor.ToAndroid();
                _pressed.SetColor(norm);
                _pressed.SetStroke((int)strokeWidth, ctrl.BorderColor.ToAndroid());
                _pressed.SetCornerRadius(radius);

                var statelist = new StateListDrawable();
                // The state list uses the first matching entry, so the pressed state must come
                // before the empty set, which matches every state.
                statelist.AddState(new[] { global::Android.Resource.Attribute.StatePressed }, _pressed);
                statelist.AddState(new int[] { }, _normal);

                Control.SetBackground(statelist);
                Control.SetTextColor(Element.TextColor.ToAndroid());
            }

            if (e.OldElement == null)
            {
                var button = Control;
                // The existing listener is cleared first, so taps reach the controller only
                // through the throttled stream.
                if (button is { HasOnClickListeners: true })
                {
                    button.SetOnClickListener(null!);
                   _disposable = Observable
                        .FromEventPattern<EventHandler, EventArgs>(
                            handler => button.Click += handler,
                            handler => button.Click -= handler)
                        .ThrottleFirst(TimeSpan.FromMilliseconds(500))
                        .Subscribe(pattern =>
                        {
                            var controller = e.NewElement as Xamarin.Forms.IButtonController;
                            controller?.SendClicked();
                        });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            _disposable?.Dispose();
            base.Dispose(disposing);
        }
    }
}
