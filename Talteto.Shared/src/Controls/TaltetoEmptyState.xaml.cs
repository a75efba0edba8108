/*
 * A Grid-based empty-state view. It exposes one-way bindable properties for a message, its colour,
 * and a command with its parameter and button style, which the markup loaded by
 * InitializeComponent can use. The constructor fills in colour, background and style defaults from
 * app resources.
 */
using System.Windows.Input;
using Talteto.Shared.Helpers;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoEmptyState : Grid
    {
        /// <summary>
        /// Declared with no default; the constructor assigns the real starting colour.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public Color TextColor
        {
            get
            {
                return (Color)GetValue(TextColorProperty);
            }
            set
            {
                // Bindings and styles call SetValue directly and skip this setter, so the equality
                // check only affects assignments made in code.
                if (TextColor == value)
                    return;

                SetValue(TextColorProperty, value);
                OnPropertyChanged(nameof(TextColor));
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                // string.Equals with two arguments compares ordinally and treats two nulls as
                // equal.
                if (string.Equals(Text, value))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public static readonly BindableProperty CommandTextProperty = BindableProperty.Create(nameof(CommandText), typeof(string), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public string CommandText
        {
            get
            {
                return (string)GetValue(CommandTextProperty);
            }
            set
            {
                if (string.Equals(CommandText, value))
                {
                    return;
                }

                SetValue(CommandTextProperty, value);
                OnPropertyChanged(nameof(CommandText));
            }
        }

        /// <summary>
        /// Stored only; this class never executes the command itself.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                // Commands are compared by Equals, which is reference identity unless the command
                // type overrides it.
                if (Equals(Command, value))
                    return;

                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public object CommandParameter
        {
            get
            {
                return GetValue(CommandParameterProperty);
            }
            set
            {
                if (Equals(CommandParameter, value))
                    return;

                SetValue(CommandParameterProperty, value);
                OnPropertyChanged(nameof(CommandParameter));
            }
        }

        public static readonly BindableProperty CommandStyleProperty = BindableProperty.Create(nameof(CommandStyle), typeof(Style), typeof(TaltetoEmptyState), null, BindingMode.OneWay);
        public Style CommandStyle
        {
            get
            {
                return (Style)GetValue(CommandStyleProperty);
            }
            set
            {
                if (Equals(CommandStyle, value))
                    return;

                SetValue(CommandStyleProperty, value);
                OnPropertyChanged(nameof(CommandStyle));
            }
        }

        /// <summary>
        /// The values set here are only defaults: attributes written on a usage of this control in
        /// XAML are applied after construction and replace them.
        /// </summary>
        public TaltetoEmptyState()
        {
            // InitializeComponent runs first so the markup's elements exist before the defaults
            // below raise property changes.
            InitializeComponent();

            // The lookups depend on the "white", "dark_gray" and "button_blue" keys being present
            // in the app's resources.
            BackgroundColor = ResourceFinder.Get<Color>("white");
            TextColor = ResourceFinder.Get<Color>("dark_gray");
            CommandStyle = ResourceFinder.Get<Style>("button_blue");
        }
    }
}
