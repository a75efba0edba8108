/*
 * A Xamarin.Forms quantity picker made of a wrapper, decrease and increase buttons, a value
 * display, a unit label, a multiples hint and a busy spinner, all created from XAML by
 * InitializeComponent. Each public property is a one-way bindable property, and its static change
 * callback copies the new value onto named child views. State flows in from the parent's bindings
 * and the control renders it, while the buttons and the editable entry run whatever commands were
 * bound. Two entries show the value: ValueEntry is the read-only display, and ValueTaltetoEntry
 * takes its place once AllowManualEntry becomes true. That editable entry also receives the focus
 * command, unfocus command, linked id and keyboard flag. The constructor repeats the callbacks'
 * work for the default values.
 */
using System.Windows.Input;
using Talteto.Shared.Helpers;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoQuantitySelector : ContentView
    {
        /// <summary>
        /// Holds any object and is not passed on to a child view; its callback only writes a
        /// non-null value back through the public setter.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty = BindableProperty.Create(
            "ParentContext",
            typeof(object),
            typeof(TaltetoQuantitySelector),
            default(object),
            BindingMode.OneWay,
            propertyChanged: OnParentContextPropertyChanged);

        /// <summary>
        /// The default is -1, and the entries get text only from the change callback. Until Value
        /// is first set to something other than -1, both entries show whatever text the XAML gave
        /// them.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
    "Value",
    typeof(int),
    typeof(TaltetoQuantitySelector),
    -1,
    BindingMode.OneWay,
    propertyChanged: OnValuePropertyChanged);

        /// <summary>
        /// Defaults to an empty string; the callback copies the text unchanged into UnitTypeLabel.
        /// </summary>
        public static readonly BindableProperty UnitTypeProperty = BindableProperty.Create(
            "UnitType",
            typeof(string),
            typeof(TaltetoQuantitySelector),
            string.Empty,
            BindingMode.OneWay,
            propertyChanged: OnUnitTypePropertyChanged);

        /// <summary>
        /// Registered on this type, separate from the inherited VisualElement.IsEnabledProperty,
        /// and defaults to true, so a new control starts enabled.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(
            "IsEnabled",
            typeof(bool),
            typeof(TaltetoQuantitySelector),
            true,
            BindingMode.OneWay,
            propertyChanged: OnIsEnabledPropertyChanged);

        /// <summary>
        /// CanIncrease and CanDecrease each gate one button together with IsEnabled: a button is
        /// enabled only while both its Can flag and IsEnabled are true.
        /// </summary>
        public static readonly BindableProperty CanIncreaseProperty = BindableProperty.Create(
            "CanIncrease",
            typeof(bool),
            typeof(TaltetoQuantitySelector),
            true,
            BindingMode.OneWay,
            propertyChanged: OnCanIncreasePropertyChanged);

        public static readonly BindableProperty CanDecreaseProperty = BindableProperty.Create(
            "CanDecrease",
            typeof(bool),
            typeof(TaltetoQuantitySelector),
            true,
            BindingMode.OneWay,
            propertyChanged: OnCanDecreasePropertyChanged);

        /// <summary>
        /// Defaults to null, so the increase button has no command until a non-null one is bound.
        /// The decrease command below follows the same rule.
        /// </summary>
        public static readonly BindableProperty IncreaseCommandProperty = BindableProperty.Create(
            "IncreaseCommand",
            typeof(ICommand),
            typeof(TaltetoQuantitySelector),
            default(Command),
            BindingMode.OneWay,
            propertyChanged: OnIncreaseCommandPropertyChanged);

        public static readonly BindableProperty DecreaseCommandProperty = BindableProperty.Create(
            "DecreaseCommand",
            typeof(ICommand),
            typeof(TaltetoQuantitySelector),
            default(Command),
            BindingMode.OneWay,
            propertyChanged: OnDecreaseCommandPropertyChanged);

        /// <summary>
        /// No change callback. Setting this property does not update any child view in this
        /// control.
        /// </summary>
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
            "MaxValue",
            typeof(int?),
            typeof(TaltetoQuantitySelector),
            100000,
            BindingMode.OneWay);

        /// <summary>
        /// Like MaxValue, MinValue has no change callback and defaults to 0, so setting it updates
        /// no child view of this control.
        /// </summary>
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
            "MinValue",
            typeof(int?),
            typeof(TaltetoQuantitySelector),
            0,
            BindingMode.OneWay);

        /// <summary>
        /// Defaults to 0, which counts as a step of 1 or less, so the constructor starts with the
        /// multiples hint hidden.
        /// </summary>
        public static readonly BindableProperty StepSizeProperty = BindableProperty.Create(
            "StepSize",
            typeof(int?),
            typeof(TaltetoQuantitySelector),
            0,
            BindingMode.OneWay,
            propertyChanged: OnStepSizeChanged);

        /// <summary>
        /// While true, the read-only value entry is hidden and the spinner is shown and running;
        /// false reverses both.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(
            "IsBusy",
            typeof(bool),
            typeof(TaltetoQuantitySelector),
            false,
            BindingMode.OneWay,
            propertyChanged: OnIsBusyPropertyChanged);

        /// <summary>
        /// Defaults to false. The callback acts only when the value turns true.
        /// </summary>
        public static readonly BindableProperty AllowManualEntryProperty = BindableProperty.Create(
                    "AllowManualEntry",
                    typeof(bool),
                    typeof(TaltetoQuantitySelector),
                    false,
                    BindingMode.OneWay,
                    propertyChanged: OnAllowManualEntryPropertyChanged);

        /// <summary>
        /// Forwarded to the editable entry's UnfocusCommand, while ManualQuantityFocusedCommand
        /// below goes to its FocusCommand.
        /// </summary>
        public static readonly BindableProperty ManualQuantityCommandProperty = BindableProperty.Create(
            "ManualQuantityCommand",
            typeof(ICommand),
            typeof(TaltetoQuantitySelector),
            default(Command),
            BindingMode.OneWay,
            propertyChanged: OnManualQuantityCommandPropertyChanged);

        public static readonly BindableProperty ManualQuantityFocusedCommandProperty = BindableProperty.Create(
            "ManualQuantityFocusedCommand",
            typeof(ICommand),
            typeof(TaltetoQuantitySelector),
            default(Command),
            BindingMode.OneWay,
            propertyChanged: OnManualQuantityFocusedCommandPropertyChanged);

        /// <summary>
        /// Passed unchanged to the editable entry's LinkedItemId whenever a non-null value is set.
        /// </summary>
        public static readonly BindableProperty LinkedItemIdProperty = BindableProperty.Create(
            "LinkedItemId",
            typeof(object),
            typeof(TaltetoQuantitySelector),
            default(object),
            BindingMode.OneWay,
            propertyChanged: OnLinkedItemIdPropertyChanged);

        /// <summary>
        /// Defaults to false. Because the callback does not run for that default, the constructor
        /// copies it onto the editable entry itself.
        /// </summary>
        public static readonly BindableProperty EnableDismissingKeyboardProperty = BindableProperty.Create(
            nameof(EnableDismissingKeyboard),
            typeof(bool),
            typeof(TaltetoQuantitySelector),
            default(bool),
            BindingMode.OneWay,
            propertyChanged: EnableDismissingKeyboardPropertyChanged);

        private string _prevValue = string.Empty;

        /// <summary>
        /// Bindable callbacks do not run for default values, so the constructor sets up the
        /// buttons, colours, multiples hint and keyboard flag for the defaults itself. Without this
        /// block the first render would not reflect IsEnabled, CanIncrease, CanDecrease or StepSize
        /// until one of them changed.
        /// </summary>
        public TaltetoQuantitySelector()
        {
            // Must come first: it creates Wrapper, both buttons, both entries, the multiples views
            // and the spinner, which every following line writes to.
            InitializeComponent();

            // Uses the same rule as the change callbacks: a button is enabled only when the
            // control is enabled and its Can flag is true. With the defaults (true, true, true),
            // both buttons start enabled.
            IncreaseButton.IsEnabled = IsEnabled && CanIncrease;
            DecreaseButton.IsEnabled = IsEnabled && CanDecrease;

            // StepSize is nullable. A null compares as not greater than 1 and takes the else
            // branch, where ToString of null gives an empty string.
            if (StepSize > 1)
            {
                MultiplesIndicator.IsVisible = true;
                // The negative top margin lifts the value by 12 units while the multiples hint is
                // shown. The other branch resets it to zero so toggling the hint does not leave
                // the offset behind.
                ValueEntry.Margin = new Thickness(0, -12, 0, 0);
                MultiplesValue.Text = StepSize.ToString();
            }
            else
            {
                MultiplesIndicator.IsVisible = false;
                ValueEntry.Margin = new Thickness(0, 0);
                MultiplesValue.Text = StepSize.ToString();
            }

            // Colours are looked up by key through ResourceFinder. An enabled control gets a white
            // background, a disabled one cool_gray_30; a button gets navy text only when it is
            // usable, otherwise cool_gray. With the defaults, that gives white and navy
            // throughout.
            Wrapper.BackgroundColor = IsEnabled ? ResourceFinder.Get<Color>("white") : ResourceFinder.Get<Color>("cool_gray_30");
            DecreaseButton.TextColor = IsEnabled && CanDecrease ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
            IncreaseButton.TextColor = IsEnabled && CanIncrease ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
            ValueTaltetoEntry.EnableDismissingKeyboard = EnableDismissingKeyboard;
        }

        public object ParentContext
        {
            get
            {
                return GetValue(ParentContextProperty);
            }

            set
            {
                // Each setter skips SetValue when the value is unchanged, so no PropertyChanged is
                // raised for a repeat assignment.
                if (Equals(ParentContext, value))
                {
                    return;
                }

                SetValue(ParentContextProperty, value);
                // OnPropertyChanged with no argument takes the calling member's name, here
                // ParentContext. The other setters use the same form for their own properties.
                OnPropertyChanged();
            }
        }

        private static void OnParentContextPropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // The stored value already equals newValue when this callback runs, so the setter
            // called below finds no change and returns before calling SetValue again, which ends
            // the recursion.
            if (newValue != oldValue)
            {
                // A null ParentContext leaves everything as it was.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).ParentContext = newValue;
                }
            }
        }

        public int Value
        {
            get
            {
                return (int)GetValue(ValueProperty);
            }

            set
            {
                if (Value == value)
                {
                    return;
                }

                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnValuePropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // The != test compares the two boxed objects by reference, not by their int values.
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    // Example: setting Value to 3 gives both entries the text "3". Setting it back
                    // to -1 later shows "-1", because only the initial default skips the callback.
                    TaltetoQuantitySelector taltetoQuantitySelector = (bindable as TaltetoQuantitySelector);
                    // Both the read-only label-style entry and the editable entry get the text, so
                    // whichever one is visible shows the current value.
                    taltetoQuantitySelector.ValueEntry.Text = newValue.ToString();
                    taltetoQuantitySelector.ValueTaltetoEntry.Text = newValue.ToString();
                }
            }
        }

        public string UnitType
        {
            get
            {
                return (string)GetValue(UnitTypeProperty);
            }

            set
            {
                // Ordinal comparison, so units differing only in case or culture-specific form
                // count as a change.
                if (string.Equals(UnitType, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(UnitTypeProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnUnitTypePropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // A null unit clears the label rather than calling ToString on null.
            if (newValue != oldValue)
            {
                (bindable as TaltetoQuantitySelector).UnitTypeLabel.Text = newValue == null ? string.Empty : newValue.ToString();
            }
        }

        /// <summary>
        /// This property hides the inherited VisualElement.IsEnabled with its own bindable
        /// property. Setting it through this member recolours the wrapper and gates the two
        /// buttons, but does not change the base IsEnabled of the view.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return (bool)GetValue(IsEnabledProperty);
            }

            set
            {
                if (IsEnabled == value)
                {
                    return;
                }

                SetValue(IsEnabledProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnIsEnabledPropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // IsEnabled on the buttons still requires the matching Can flag, but their text
            // colours here follow the new IsEnabled value alone. For example, enabling the control
            // while CanDecrease is false leaves the decrease button disabled, yet its text turns
            // navy.
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).Wrapper.BackgroundColor = (bool)newValue ? ResourceFinder.Get<Color>("white")
                        : ResourceFinder.Get<Color>("cool_gray_30");
                    (bindable as TaltetoQuantitySelector).IncreaseButton.IsEnabled = (bool)newValue && (bindable as TaltetoQuantitySelector).CanIncrease;
                    (bindable as TaltetoQuantitySelector).DecreaseButton.IsEnabled = (bool)newValue && (bindable as TaltetoQuantitySelector).CanDecrease;
                    (bindable as TaltetoQuantitySelector).DecreaseButton.TextColor = (bool)newValue ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
                    (bindable as TaltetoQuantitySelector).IncreaseButton.TextColor = (bool)newValue ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
                }
            }
        }

        public bool CanIncrease
        {
            get
            {
                return (bool)GetValue(CanIncreaseProperty);
            }

            set
            {
                if (CanIncrease == value)
                {
                    return;
                }

                SetValue(CanIncreaseProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnCanIncreasePropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // The button is enabled only if the control's IsEnabled is also true, but its text
                // colour depends on CanIncrease alone, whatever IsEnabled is.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).IncreaseButton.IsEnabled = (bool)newValue && (bindable as TaltetoQuantitySelector).IsEnabled;
                    (bindable as TaltetoQuantitySelector).IncreaseButton.TextColor = (bool)newValue ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
                }
            }
        }

        public bool CanDecrease
        {
            get
            {
                return (bool)GetValue(CanDecreaseProperty);
            }

            set
            {
                if (CanDecrease == value)
                {
                    return;
                }

                SetValue(CanDecreaseProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnCanDecreasePropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // Mirrors the increase case: being enabled needs IsEnabled too, while the text
                // colour follows CanDecrease only.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).DecreaseButton.IsEnabled = (bool)newValue && (bindable as TaltetoQuantitySelector).IsEnabled;
                    (bindable as TaltetoQuantitySelector).DecreaseButton.TextColor = (bool)newValue ? ResourceFinder.Get<Color>("navy") : ResourceFinder.Get<Color>("cool_gray");
                }
            }
        }

        public ICommand IncreaseCommand
        {
            get
            {
                return (ICommand)GetValue(IncreaseCommandProperty);
            }

            set
            {
                if (Equals(IncreaseCommand, value))
                {
                    return;
                }

                SetValue(IncreaseCommandProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnIncreaseCommandPropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // A null command is ignored, so the button keeps the command it already had
                // instead of having it cleared.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).IncreaseButton.Command = (ICommand)newValue;
                }
            }
        }

        public ICommand DecreaseCommand
        {
            get
            {
                return (ICommand)GetValue(DecreaseCommandProperty);
            }

            set
            {
                if (Equals(DecreaseCommand, value))
                {
                    return;
                }

                SetValue(DecreaseCommandProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnDecreaseCommandPropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // As with the increase command, a null value leaves the previously set command on
                // the decrease button.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).DecreaseButton.Command = (ICommand)newValue;
                }
            }
        }
        /// <summary>
        /// Nullable, so null can be stored; defaults to 100000 and has no change callback.
        /// </summary>
        public int? MaxValue
        {
            get
            {
                return (int?)GetValue(MaxValueProperty);
            }

            set
            {
                if (Equals(MaxValue, value))
                {
                    return;
                }

                SetValue(MaxValueProperty, value);
                OnPropertyChanged();
            }
        }

        public int? MinValue
        {
            get
            {
                return (int?)GetValue(MinValueProperty);
            }

            set
            {
                if (Equals(MinValue, value))
                {
                    return;
                }

                SetValue(MinValueProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnStepSizeChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // Checks for a null bindable, then pattern-matches the type, so this callback writes
            // to child views only when it really has a TaltetoQuantitySelector.
            if (bindable != null)
            {
                if (bindable as TaltetoQuantitySelector is TaltetoQuantitySelector selector)
                {
                    if (newValue != null)
                    {
                        // A step of 1 or less, including the default 0, hides the multiples hint.
                        // For example, StepSize 6 shows the hint with text "6" and shifts the
                        // value up by 12. A null step leaves the current layout untouched.
                        if ((int)newValue > 1)
                        {
                            selector.MultiplesIndicator.IsVisible = true;
                            selector.ValueEntry.Margin = new Thickness(0, -12, 0, 0);
                            selector.MultiplesValue.Text = newValue.ToString();
                        }
                        else
                        {
                            selector.MultiplesIndicator.IsVisible = false;
                            selector.ValueEntry.Margin = new Thickness(0, 0);
                            // The text is set even while the hint is hidden, so MultiplesValue
                            // always holds the last non-null step, for example "1" or "0".
                            selector.MultiplesValue.Text = newValue.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nullable: a null step is stored, but the callback above leaves the hint and margin as
        /// they were.
        /// </summary>
        public int? StepSize
        {
            get
            {
                return (int?)GetValue(StepSizeProperty);
            }

            set
            {
                if (Equals(StepSize, value))
                {
                    return;
                }

                SetValue(StepSizeProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }

            set
            {
                if (IsBusy == value)
                {
                    return;
                }

                SetValue(IsBusyProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnIsBusyPropertyChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // This callback does not check AllowManualEntry and never touches
                // ValueTaltetoEntry. Clearing IsBusy always makes ValueEntry visible again, even
                // after manual entry has hidden it.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).ValueEntry.IsVisible = !(bool)newValue;
                    (bindable as TaltetoQuantitySelector).Spinner.IsVisible = (bool)newValue;
                    (bindable as TaltetoQuantitySelector).Spinner.IsRunning = (bool)newValue;
                }
            }
        }

        public bool AllowManualEntry
        {
            get
            {
                return (bool)GetValue(AllowManualEntryProperty);
            }

            set
            {
                if (AllowManualEntry == value)
                {
                    return;
                }

                SetValue(AllowManualEntryProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnAllowManualEntryPropertyChanged(
                        BindableObject bindable, object oldValue, object newValue)
        {
            // Only true changes the view. It hides the read-only entry and shows the editable one.
            // Setting false later does not switch back, so manual entry stays visible once turned
            // on.
            if (newValue is bool switchFlag)
            {
                // Besides swapping which entry is visible, the true branch centres the editable
                // entry's text each time it runs.
                if (switchFlag)
                {
                    (bindable as TaltetoQuantitySelector).ValueEntry.IsVisible = false;
                    (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.IsVisible = true;
                    (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.HorizontalTextAlignment = TextAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Has no effect on any view until a non-null value reaches its callback, which passes it
        /// on as the editable entry's UnfocusCommand.
        /// </summary>
        public ICommand ManualQuantityCommand
        {
            get
            {
                return (ICommand)GetValue(ManualQuantityCommandProperty);
            }

            set
            {
                if (Equals(ManualQuantityCommand, value))
                {
                    return;
                }

                SetValue(ManualQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand ManualQuantityFocusedCommand
        {
            get
            {
                return (ICommand)GetValue(ManualQuantityFocusedCommandProperty);
            }

            set
            {
                if (Equals(ManualQuantityFocusedCommand, value))
                {
                    return;
                }

                SetValue(ManualQuantityFocusedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The value is cast to the concrete Command type, not ICommand, so an ICommand bound here
        /// must be a Command or the cast throws InvalidCastException. A null value keeps the
        /// previous FocusCommand.
        /// </summary>
        private static void OnManualQuantityFocusedCommandPropertyChanged(
        BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.FocusCommand = (Command)newValue;
                }
            }
        }

        /// <summary>
        /// The same Command cast applies here, and the result becomes the entry's UnfocusCommand. A
        /// null value leaves the existing one in place.
        /// </summary>
        private static void OnManualQuantityCommandPropertyChanged(
        BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.UnfocusCommand = (Command)newValue;
                }
            }
        }

        public object LinkedItemId
        {
            get
            {
                return (object)GetValue(LinkedItemIdProperty);
            }

            set
            {
                if (object.Equals(LinkedItemId, value))
                {
                    return;
                }

                SetValue(LinkedItemIdProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnLinkedItemIdPropertyChanged(
        BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != oldValue)
            {
                // A null id leaves the entry's previous LinkedItemId unchanged instead of clearing
                // it.
                if (newValue != null)
                {
                    (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.LinkedItemId = newValue;
                }
            }
        }

        public bool EnableDismissingKeyboard
        {
            get
            {
                return (bool)GetValue(EnableDismissingKeyboardProperty);
            }

            set
            {
                if (EnableDismissingKeyboard == value)
                {
                    return;
                }

                SetValue(EnableDismissingKeyboardProperty, value);
                OnPropertyChanged();
            }
        }

        private static void EnableDismissingKeyboardPropertyChanged(
        BindableObject bindable, object oldvalue, object newvalue)
        {
            // The cast to bool? is non-null whenever the boxed value is a bool, so any real true
            // or false is forwarded to the editable entry.
            var newBool = newvalue as bool?;

            if (newBool != null)
            {
                // A direct unbox is safe here because newBool is non-null only when newvalue is a
                // boxed bool.
                var state = (bool)newvalue;

                (bindable as TaltetoQuantitySelector).ValueTaltetoEntry.EnableDismissingKeyboard = state;
            }
        }

        private void EntryLayout_Tapped(object sender, System.EventArgs e)
        {
            // Taps on the entry area focus the editable entry only when it is visible, which
            // happens only after AllowManualEntry has been set to true. Otherwise the tap does
            // nothing.
            if (ValueTaltetoEntry.IsVisible)
            {
                ValueTaltetoEntry.Focus();
            }
        }
    }
}
