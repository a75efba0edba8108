/*
 * Wraps a platform CheckBox with a tappable label and a red validation line, keeping IsChecked as
 * the single state they follow. A tap on the box writes IsChecked through the box's event, and a
 * tap on the label inverts it. Any change, including one from a binding, runs OnCheckedChanged,
 * which pushes the value back into the box and raises CheckedChanged.
 */
using System;
using Talteto.Shared.Arguments;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// A check box with its Label beside it and a ValidationMessage below. Tapping the box or
    /// the label toggles IsChecked; every change raises CheckedChanged with the new state.
    /// </summary>
    public class TaltetoCheckbox : ContentView
    {
        /// <summary>
        /// IsChecked binds two-way by default, so a bound view model receives taps. The callback
        /// runs only when the value differs, so the initial false raises no event.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(TaltetoCheckbox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((TaltetoCheckbox)b).OnCheckedChanged((bool)n));
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(TaltetoCheckbox), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TaltetoCheckbox), Color.Default);
        public static readonly BindableProperty ValidationMessageProperty = BindableProperty.Create(nameof(ValidationMessage), typeof(string), typeof(TaltetoCheckbox), null);

        public event EventHandler<CheckedEventArgs> CheckedChanged;

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string ValidationMessage
        {
            get => (string)GetValue(ValidationMessageProperty);
            set => SetValue(ValidationMessageProperty, value);
        }

        readonly CheckBox box = new CheckBox();

        public TaltetoCheckbox()
        {
            box.CheckedChanged += (s, e) => IsChecked = e.Value;

            var label = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            // Inside this class the property named Label hides the Label type, so the type is
            // spelled Xamarin.Forms.Label. Each binding uses this control as its source, so the
            // binding context does not affect it.
            label.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(Label), source: this));
            label.SetBinding(Xamarin.Forms.Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = !IsChecked) });

            var validation = new Label { TextColor = Color.Red };
            validation.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(ValidationMessage), source: this));
            // The line shows only when ValidationMessage is non-empty; a message of only spaces
            // still counts as text and shows.
            validation.SetBinding(IsVisibleProperty, new Binding(nameof(ValidationMessage), source: this, converter: new NotEmptyConverter()));

            Content = new StackLayout
            {
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { box, label } },
                    validation
                }
            };
        }

        void OnCheckedChanged(bool isChecked)
        {
            // Setting box.IsChecked makes the box raise its own CheckedChanged, which sets
            // IsChecked to the same value. An unchanged bindable value raises no callback, so the
            // round trip stops there and the event below fires once per change.
            box.IsChecked = isChecked;
            CheckedChanged?.Invoke(this, new CheckedEventArgs { IsChecked = isChecked });
        }

        class NotEmptyConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !string.IsNullOrEmpty(value as string);
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
