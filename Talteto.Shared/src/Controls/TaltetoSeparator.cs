/*
 * Draws a line as a plain BoxView sized by its properties. Every change of Orientation, StrokeType
 * or Thickness goes through UpdateLine, which sets the size requests and the opacity.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// A thin line: Thickness sets its width (vertical) or height (horizontal); a dotted or dashed
    /// stroke is drawn lighter, as the line has no drawing of its own.
    /// </summary>
    public class TaltetoSeparator : BoxView
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(SeparatorOrientation), typeof(TaltetoSeparator), SeparatorOrientation.Vertical, propertyChanged: OnLineChanged);
        public static readonly BindableProperty StrokeTypeProperty = BindableProperty.Create(nameof(StrokeType), typeof(StrokeType), typeof(TaltetoSeparator), StrokeType.Solid, propertyChanged: OnLineChanged);
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(double), typeof(TaltetoSeparator), 1d, propertyChanged: OnLineChanged);

        public SeparatorOrientation Orientation { get => (SeparatorOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public StrokeType StrokeType { get => (StrokeType)GetValue(StrokeTypeProperty); set => SetValue(StrokeTypeProperty, value); }
        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }

        public TaltetoSeparator()
        {
            // Default values raise no propertyChanged, so without this call a new separator would
            // keep BoxView's own size instead of being a 1-wide vertical line.
            UpdateLine();
        }

        static void OnLineChanged(BindableObject bindable, object oldValue, object newValue) => ((TaltetoSeparator)bindable).UpdateLine();

        void UpdateLine()
        {
            if (Orientation == SeparatorOrientation.Vertical)
            {
                WidthRequest = Thickness;
                // -1 clears the request on the other axis, so the line stretches along its length
                // as far as the parent allows. Switching orientation needs this, or the old
                // thickness would stay on the wrong axis.
                HeightRequest = -1;
            }
            else
            {
                HeightRequest = Thickness;
                WidthRequest = -1;
            }
            Opacity = StrokeType == StrokeType.Solid ? 1 : 0.6;
        }
    }
}
