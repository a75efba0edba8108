/*
 * Provides a rounded, tappable selector control whose bindable properties write their values
 * straight into named child views from its XAML. The command goes to a tap recognizer, the text to
 * a title label, and the validity flag drives the border colour and a validation label. Each
 * property wrapper returns early on an equal value, so only real changes reach SetValue and the
 * callbacks.
 */
using System;
using System.Windows.Input;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaltetoRoundSelector
    {
        /// <summary>
        /// The callback hands the new command to TapGestureRecognizer, so tapping the control
        /// executes it; a null value leaves the tap with no command.
        /// </summary>
        public static BindableProperty SelectCommandProperty = BindableProperty.Create(
          propertyName: "SelectCommand",
          returnType: typeof(ICommand),
          declaringType: typeof(TaltetoRoundSelector),
          defaultValue: null,
          propertyChanged: (bindable, oldVal, newval) =>
          {
              var p = (TaltetoRoundSelector)bindable;
              p.TapGestureRecognizer.Command = (ICommand)newval;
          });

        public ICommand SelectCommand
        {
            get { return (ICommand)GetValue(SelectCommandProperty); }
            set
            {
                // object.Equals is used so that two null commands count as equal and the setter
                // returns early.
                if (object.Equals(this.SelectCommand, value)) return;

                SetValue(SelectCommandProperty, value);
                OnPropertyChanged();
            }
        }


        public static BindableProperty TextProperty =
          BindableProperty.Create(nameof(Text), typeof(string),
              typeof(TaltetoRoundSelector), propertyChanged: (bindable, oldVal, newval) =>
              {
                  var p = (TaltetoRoundSelector)bindable;
                  // A null value becomes null label text through the ?. operator, and any other
                  // value passes through ToString.
                  p.TitleLabel.Text = newval?.ToString();
              });

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                if (this.Text == value) return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No change callback is registered, so setting this updates no child view from this class.
        /// </summary>
        public static BindableProperty SelectedTextProperty =
          BindableProperty.Create(nameof(SelectedText), typeof(string),
              typeof(TaltetoRoundSelector));

        public string SelectedText
        {
            get
            {
                return (string)GetValue(SelectedTextProperty);
            }
            set
            {
                if (this.SelectedText == value) return;

                SetValue(SelectedTextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The default is false, and the callback runs only when the value changes, so setting
        /// false first leaves the border and label as the XAML declares them.
        /// </summary>
        public static BindableProperty IsValidProperty =
          BindableProperty.Create(nameof(IsValid), typeof(bool),
              typeof(TaltetoRoundSelector), propertyChanged: (bindable, oldVal, newval) =>
              {
                  var p = (TaltetoRoundSelector)bindable;

                  // For example, true gives a cool_gray_50 border and hides the validation label,
                  // while false gives tomato_red and shows it.
                  p.RoundedView.BorderColor = ((bool)newval) ?
                                               ResourceFinder.Get<Color>("cool_gray_50")
                                               : ResourceFinder.Get<Color>("tomato_red");
                  p.ValidationTextLabel.IsVisible = !((bool)newval);

              });

        public bool IsValid
        {
            get
            {
                return (bool)GetValue(IsValidProperty);
            }
            set
            {
                if (this.IsValid == value) return;

                SetValue(IsValidProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like SelectedText, this property has no change callback.
        /// </summary>
        public static BindableProperty ValidationTextProperty =
          BindableProperty.Create(nameof(ValidationText), typeof(string),
              typeof(TaltetoRoundSelector));

        public string ValidationText
        {
            get
            {
                return (string)GetValue(ValidationTextProperty);
            }
            set
            {
                if (this.ValidationText == value) return;

                SetValue(ValidationTextProperty, value);
                OnPropertyChanged();
            }
        }

        public TaltetoRoundSelector()
        {
            // This must run before any property callback fires, because the callbacks dereference
            // child views that it creates.
            InitializeComponent();
        }
    }
}
