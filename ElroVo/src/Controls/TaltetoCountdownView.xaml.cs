/*
 * Shows a TimeSpan as three number and unit label pairs over a colored background image. Setting
 * TimeDisplay, through its wrapper or a binding, runs OnStartTimeChanged, which picks
 * days/hours/minutes or hours/minutes/seconds and chooses the background from the remaining hours.
 * HasValidData is stored as a bindable flag only, with no change handler.
 */
using System;
using Xamarin.CommunityToolkit.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.Shapes;
using Point = Xamarin.Forms.Point;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaltetoCountdownView : ContentView
    {
        public TaltetoCountdownView()
        {
            // Builds the labels and CountdownBackground declared in XAML, which OnStartTimeChanged
            // writes to.
            InitializeComponent();
        }

        // A bindable property for HasValidData
        // to decide whether or not to display the
        // start time as a countdown or 
        // as a grayed countdown (no valid data).
        public static BindableProperty
            HasValidDataProperty = BindableProperty.Create(nameof(HasValidData),
                typeof(bool), typeof(TaltetoCountdownView), defaultValue: true,
                propertyChanged: null, defaultBindingMode: BindingMode.TwoWay);

        public bool HasValidData
        {
            get => (bool) GetValue(HasValidDataProperty);
            set
            {
                // Returns early on an equal value, so repeated assignments don't raise a change
                // notification.
                if (HasValidData == value)
                    return;

                SetValue(HasValidDataProperty, value);
                OnPropertyChanged(nameof(HasValidData));
            }
        }

        /// <summary>
        /// Bindings write through SetValue directly and skip the wrapper setter, so the display
        /// logic lives in the propertyChanged callback and runs either way.
        /// </summary>
        public static BindableProperty TimeDisplayProperty =
            BindableProperty.Create(nameof(TimeDisplay), typeof(TimeSpan),
                typeof(TaltetoCountdownView), default(TimeSpan),
                propertyChanged: OnStartTimeChanged, defaultBindingMode: BindingMode.TwoWay);

        public TimeSpan TimeDisplay
        {
            get => (TimeSpan) GetValue(TimeDisplayProperty);
            set
            {
                if (TimeSpan.Equals(TimeDisplay, value))
                    return;

                SetValue(TimeDisplayProperty, value);
                OnPropertyChanged(nameof(TimeDisplay));
            }
        }

        private static void OnStartTimeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // property changed
            if (newValue == oldValue || newValue == null || !(bindable is TaltetoCountdownView view))
                return;

            var newVal = (TimeSpan)newValue;

            // Beyond 24 total hours the seconds are dropped; for example, 30 hours becomes "01" D,
            // "06" H, "00" M.
            if (newVal.TotalHours > 24)
            {
                // "dd" is the Days component, "hh", "mm" and "ss" are the Hours (0 to 23), Minutes
                // and Seconds components, each padded to two digits.
                view.FirstNumLabel.Text = newVal.ToString(@"dd");
                view.FirstTimeUnitLabel.Text = @"D";
                view.SecondNumLabel.Text = newVal.ToString(@"hh");
                view.SecondTimeUnitLabel.Text = @"H";
                view.ThirdNumLabel.Text = newVal.ToString(@"mm");
                view.ThirdTimeUnitLabel.Text = @"M";
                view.CountdownBackground.Source = "green_circle_full.png";
            }
            else
            {
                view.FirstNumLabel.Text = newVal.ToString(@"hh");
                view.FirstTimeUnitLabel.Text = @"H";
                view.SecondNumLabel.Text = newVal.ToString(@"mm");
                view.SecondTimeUnitLabel.Text = @"M";
                view.ThirdNumLabel.Text = newVal.ToString(@"ss");
                view.ThirdTimeUnitLabel.Text = @"S";

                // The checks run from highest to lowest, so each color covers one band: 19 to 23
                // hours green, 13 to 18 yellow, 7 to 12 orange, 0 to 6 red; for example, 15 hours
                // gives yellow.
                if (newVal.Hours > 18)
                {
                    view.CountdownBackground.Source = "green.png";
                    return;
                }

                if (newVal.Hours > 12)
                {
                    view.CountdownBackground.Source = "yellow.png";
                    return;
                }

                if (newVal.Hours > 6)
                {
                    view.CountdownBackground.Source = "orange.png";
                }
                else
                {
                    view.CountdownBackground.Source = "red.png";
                }
            }
        }
    }
}
