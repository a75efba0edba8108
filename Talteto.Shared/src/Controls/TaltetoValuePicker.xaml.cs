/*
 * A picker-style input that displays validation state. IsError and IsWarning each have a change
 * handler that sets the visibility of ValidationLabel, AllErrors and AllWarnings and picks styles
 * for ValidationLabel and RoundedView from resource keys. ShowAllErrors chooses between the single
 * ValidationLabel and the AllErrors or AllWarnings views. It has no handler of its own, so a
 * change to it shows only when IsError or IsWarning next changes. Text and ValidationText are
 * stored with no change logic here.
 */
using System;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoValuePicker : ContentView
    {
        /// <summary>
        /// When ShowAllErrors is false, ValidationLabel shows for either an error or a warning.
        /// When it is true, AllErrors shows for an error, and AllWarnings shows only for a warning
        /// without an error. Error styles take precedence over warning styles; with neither flag
        /// set, the label style is cleared to null and RoundedView returns to input_material.
        /// </summary>
        public static readonly BindableProperty IsErrorProperty =
            BindableProperty.Create(nameof(IsError), typeof(bool), typeof(TaltetoValuePicker), false, BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newval) =>
            {
                var taltetoValidationBox = (TaltetoValuePicker)bindable;
                var isError = (bool)newval;

                // Example: with IsError true, IsWarning false and ShowAllErrors false, the label
                // is visible with validation_text_error, AllErrors and AllWarnings are hidden, and
                // RoundedView gets input_material_invalid.
                taltetoValidationBox.ValidationLabel.IsVisible = (isError || taltetoValidationBox.IsWarning) && !taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.AllErrors.IsVisible = isError && taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.AllWarnings.IsVisible = !isError && taltetoValidationBox.IsWarning && taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.ValidationLabel.Style = isError ? ResourceFinder.Get<Style>("validation_text_error") : (taltetoValidationBox.IsWarning ? ResourceFinder.Get<Style>("validation_text_warning") : null);
                taltetoValidationBox.RoundedView.Style = isError ? ResourceFinder.Get<Style>("input_material_invalid") : (taltetoValidationBox.IsWarning ? ResourceFinder.Get<Style>("input_material_warning") : ResourceFinder.Get<Style>("input_material"));
            });

        /// <summary>
        /// Uses the same visibility rules as the error handler, but checks the warning first when
        /// picking styles, so setting IsWarning true while IsError is also true applies the warning
        /// styles.
        /// </summary>
        public static readonly BindableProperty IsWarningProperty =
            BindableProperty.Create(nameof(IsWarning), typeof(bool), typeof(TaltetoValuePicker), false, BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newval) =>
            {
                var taltetoValidationBox = (TaltetoValuePicker)bindable;
                var isWarning = (bool)newval;

                taltetoValidationBox.ValidationLabel.IsVisible = (isWarning || taltetoValidationBox.IsError) && !taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.AllErrors.IsVisible = taltetoValidationBox.IsError && taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.AllWarnings.IsVisible = !taltetoValidationBox.IsError && isWarning && taltetoValidationBox.ShowAllErrors;
                taltetoValidationBox.ValidationLabel.Style = isWarning ? ResourceFinder.Get<Style>("validation_text_warning") : (taltetoValidationBox.IsError ? ResourceFinder.Get<Style>("validation_text_error") : null);
                taltetoValidationBox.RoundedView.Style = isWarning ? ResourceFinder.Get<Style>("input_material_warning") : (taltetoValidationBox.IsError ? ResourceFinder.Get<Style>("input_material_invalid") : ResourceFinder.Get<Style>("input_material"));
            });

        /// <summary>
        /// Bindable property describing the whether or not to display all errors at once
        /// </summary>
        public static readonly BindableProperty ShowAllErrorsProperty =
            BindableProperty.Create(nameof(ShowAllErrors), typeof(bool), typeof(TaltetoValuePicker), false, BindingMode.OneWay);

        /// <summary>
        /// Bindable property describing the value of the selected item
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TaltetoValuePicker), null, BindingMode.OneWay);

        /// <summary>
        /// Bindable property describing the validation text
        /// </summary>
        public static BindableProperty ValidationTextProperty = BindableProperty.Create(nameof(ValidationText), typeof(string), typeof(TaltetoValuePicker), null, BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The default binding mode is TwoWay, so a value set here from code also flows back to a
        /// bound source. Bindings bypass this setter and call SetValue directly.
        /// </summary>
        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set
            {
                if (IsError == value)
                    return;

                SetValue(IsErrorProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsWarning
        {
            get => (bool)GetValue(IsWarningProperty);
            set
            {
                if (IsWarning == value)
                    return;

                SetValue(IsWarningProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Both validation handlers read this value at the moment they run; it is not watched for
        /// changes.
        /// </summary>
        public bool ShowAllErrors
        {
            get => (bool)GetValue(ShowAllErrorsProperty);
            set
            {
                if (ShowAllErrors == value)
                    return;

                SetValue(ShowAllErrorsProperty, value);
                OnPropertyChanged();
            }
        }

        public string ValidationText
        {
            get => (string)GetValue(ValidationTextProperty);
            set
            {
                if (string.Equals(ValidationText, value, StringComparison.Ordinal))
                    return;

                SetValue(ValidationTextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No initial styling runs here. The handlers fire only when IsError or IsWarning first
        /// change from false, so until then the named views keep the state InitializeComponent gave
        /// them.
        /// </summary>
        public TaltetoValuePicker()
        {
            InitializeComponent();
        }
    }
}
