/*
 * Renders the shared horizontal scroll view control with the stock scroll view renderer. Whenever
 * a property of the element changes, it turns off both scroll bars on the first native child.
 */
using Android.Content;
using Android.Views;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Talteto.Shared.Controls.TaltetoHorizontalScrollView), typeof(Talteto.Shared.Droid.Renderers.HorizontalScrollViewRenderer))]
namespace Talteto.Shared.Droid.Renderers
{
    public class HorizontalScrollViewRenderer : ScrollViewRenderer
    {
        public HorizontalScrollViewRenderer(Context context) : base(context)
        { }
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            // Subscribes only when attaching to an element that has no previous one.
            if (e.OldElement != null || this.Element == null)
                return;

            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }

            e.NewElement.PropertyChanged += OnElementPropertyChanged;


        }
        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The child count is checked because GetChildAt(0) returns null before any child view
            // has been added.
            if (this.ChildCount > 0)
            {
                this.GetChildAt(0).HorizontalScrollBarEnabled = false;
                this.GetChildAt(0).VerticalScrollBarEnabled = false;
            }

        }
    }
}
