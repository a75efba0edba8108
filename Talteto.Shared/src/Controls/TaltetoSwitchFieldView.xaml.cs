/*
 * Shows a boolean as a pair of pill buttons, one for true and one for false, and gives the
 * selected pill and its label the selected styles. Value is two-way, and any change from code or a
 * binding runs OnValuePropertyChanged to restyle the pills. The constructor applies the same
 * styling for the starting value. Each click handler sets Value and then runs
 * SwitchValueChangedCommand with the view's BindingContext. UsesValidation decides whether
 * ValidationLabel is shown, but it only ever hides the label.
 */
using System;
using FormsToolkit;
using Talteto.Shared.Helpers;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoSwitchFieldView : ContentView
    {
        /// <summary>
        /// Executed on every pill click with BindingContext as its parameter, not the new value. A
        /// null command means no callback runs.
        /// </summary>
        public static readonly BindableProperty SwitchValueChangedCommandProperty = BindableProperty.Create(
            nameof(SwitchValueChangedCommand),
            typeof(Command),
            typeof(TaltetoSwitchFieldView), null,
            validateValue: null,
            defaultValueCreator: null,
            propertyChanged: null);
        /// <summary>
        /// Defaults to false, so before any binding the false pill is the selected one.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value),
            typeof(bool),
            typeof(TaltetoSwitchFieldView), false,
            BindingMode.TwoWay,
            validateValue: null,
            defaultValueCreator: null,
            propertyChanged: OnValuePropertyChanged);
        public static readonly BindableProperty PositiveTextProperty = BindableProperty.Create(
            nameof(PositiveText),
            typeof(string),
            typeof(TaltetoSwitchFieldView), string.Empty,
            validateValue: null,
            defaultValueCreator: null,
            propertyChanged: null);
        public static readonly BindableProperty NegativeTextProperty = BindableProperty.Create(
            nameof(NegativeText),
            typeof(string),
            typeof(TaltetoSwitchFieldView), string.Empty,
            validateValue: null,
            defaultValueCreator: null,
            propertyChanged: null);
        /// <summary>
        /// Defaults to true; only a change to false has an effect, in
        /// OnUsesValidationPropertyChanged.
        /// </summary>
        public static readonly BindableProperty UsesValidationProperty = BindableProperty.Create(
            nameof(UsesValidation),
            typeof(bool),
            typeof(TaltetoSwitchFieldView), true,
            validateValue: null,
            defaultValueCreator: null,
            propertyChanged: OnUsesValidationPropertyChanged);
        
        public Command SwitchValueChangedCommand
        {
            get => (Command)GetValue(SwitchValueChangedCommandProperty);
            set
            {
                if (Equals(SwitchValueChangedCommand, value))
                    return;
                SetValue(SwitchValueChangedCommandProperty, value);
                OnPropertyChanged(nameof(SwitchValueChangedCommand));
            }
        }

        public bool UsesValidation {  get => (bool)GetValue(UsesValidationProperty);
            set
            {
                if (UsesValidation == value)
                    return;
                SetValue(UsesValidationProperty, value);
                OnPropertyChanged(nameof(UsesValidation));
            }
        }

        public bool Value
        {
            get => (bool)GetValue(ValueProperty);
            set
            {
                // An equal value returns before SetValue, so no restyle and no notification
                // happen. The click handlers still run the command afterwards.
                if (Value == value)
                    return;
                SetValue(ValueProperty, value);
                OnPropertyChanged(nameof(Value));
            }
        }
        public string PositiveText
        {
            get => (string)GetValue(PositiveTextProperty);
            set
            {
                if (string.Equals(PositiveText, value, StringComparison.Ordinal))
                    return;
                SetValue(PositiveTextProperty, value);
                OnPropertyChanged(nameof(PositiveText));
            }
        }
        public string NegativeText
        {
            get => (string)GetValue(NegativeTextProperty);
            set
            {
                if (string.Equals(NegativeText, value, StringComparison.Ordinal))
                    return;
                SetValue(NegativeTextProperty, value);
                OnPropertyChanged(nameof(NegativeText));
            }
        }

        /// <summary>
        /// All four styles are chosen from the same bool. When it is true, the true pill and label
        /// get the selected styles and the false pair gets the plain ones; when it is false, the
        /// reverse. Each style is looked up by key through ResourceFinder on every change.
        /// </summary>
        private static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue is bool value)
            {
                (bindable as TaltetoSwitchFieldView).TrueBox.Style = value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                (bindable as TaltetoSwitchFieldView).TrueLabel.Style = value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
                (bindable as TaltetoSwitchFieldView).FalseBox.Style = !value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                (bindable as TaltetoSwitchFieldView).FalseLabel.Style = !value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
            }
        }

        private static void OnUsesValidationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue is bool value)
            {
                // Only the false case is handled, so setting UsesValidation back to true does not
                // make ValidationLabel visible again.
                if (!value)
                {
                    (bindable as TaltetoSwitchFieldView).ValidationLabel.IsVisible = false;
                }
            }
        }

        public TaltetoSwitchFieldView()
        {
            try
            {
                InitializeComponent();
                // The propertyChanged callback does not run for a default value, so the initial
                // styling is applied here. With the default Value of false, FalseBox and
                // FalseLabel get the selected styles.
                TrueBox.Style = Value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                TrueLabel.Style = Value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
                FalseBox.Style = !Value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                FalseLabel.Style = !Value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");

                // Handles the value present at construction; later changes go through
                // OnUsesValidationPropertyChanged.
                if (!UsesValidation)
                {
                    ValidationLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Trace: with Value already true, a click leaves Value and the styles unchanged but still
        /// executes the command once.
        /// </summary>
        public void TrueBox_Clicked(object sender, EventArgs e)
        {
            Value = true;
            if (SwitchValueChangedCommand != null)
                SwitchValueChangedCommand.Execute(BindingContext);
        }

        /// <summary>
        /// Mirror of TrueBox_Clicked for the false pill, with the same command call and parameter.
        /// </summary>
        public void FalseBox_Clicked(object sender, EventArgs e)
        {
            Value = false;
            if (SwitchValueChangedCommand != null)
                SwitchValueChangedCommand.Execute(BindingContext);
        }
    }
}
