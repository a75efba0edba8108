/*
 * Keeps a claim field cell and its checkbox in step. ValidationMessage and Value flow from
 * bindings into the CheckBox through static change callbacks, and the checked handler sends the
 * checkbox state back into Value. IsRequired and IsValid are stored as bindable properties with no
 * change callbacks. The constructor builds the XAML before touching CheckBox, then copies Value in
 * once.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Arguments;
using Talteto.Shared.Controls;
using Talteto.Shared.Converters;
using Talteto.Shared.i18n;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestCallClaimFieldViewCell : BaseClaimFieldViewCell
    {

        #region Bindable properties

        /// <summary>
        /// Defaults to null; a change runs OnValidationMessagePropertyChanged, which pushes the
        /// text into the checkbox.
        /// </summary>
        public static readonly BindableProperty ValidationMessageProperty =
            BindableProperty.Create(propertyName: nameof(ValidationMessage), returnType: typeof(string), declaringType: typeof(GuestCallClaimFieldViewCell), defaultValue: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) => OnValidationMessagePropertyChanged(bindable, oldValue, newValue), propertyChanging: null, coerceValue: null, defaultValueCreator: null);

        /// <summary>
        /// Unlike ValidationMessage and Value, IsRequired and IsValid have no change callback, so
        /// setting them does not touch the checkbox from this class.
        /// </summary>
        public static readonly BindableProperty IsRequiredProperty =
        BindableProperty.Create(propertyName: nameof(IsRequired), returnType: typeof(bool), declaringType: typeof(GuestCallClaimFieldViewCell), defaultValue: false, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsValidProperty =
        BindableProperty.Create(propertyName: nameof(IsValid), returnType: typeof(bool), declaringType: typeof(GuestCallClaimFieldViewCell), defaultValue: false, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The change callback mirrors a new bool into CheckBox.IsChecked; the default false fires
        /// no callback, which is why the constructor syncs it by hand.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(propertyName: nameof(Value), returnType: typeof(bool), declaringType: typeof(GuestCallClaimFieldViewCell), defaultValue: false, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: (bindable, oldValue, newValue) => OnValuePropertyChanged(bindable, oldValue, newValue), propertyChanging: null, coerceValue: null, defaultValueCreator: null);

        #endregion

        #region Properties

        /// <summary>
        /// Each wrapper returns early when the new value equals the current one, so for example
        /// setting IsValid to false while it is already false changes nothing.
        /// </summary>
        public bool IsValid { get => (bool)GetValue(IsValidProperty); set { if (IsValid == value) return; SetValue(IsValidProperty, value); OnPropertyChanged(nameof(IsValid)); } }

        public string ValidationMessage { get => (string)GetValue(ValidationMessageProperty); set { if (String.Equals(ValidationMessage, value, StringComparison.Ordinal)) return; SetValue(ValidationMessageProperty, value); OnPropertyChanged(nameof(ValidationMessage)); } }

        public bool IsRequired { get => (bool)GetValue(IsRequiredProperty); set { if (IsRequired == value) return; SetValue(IsRequiredProperty, value); OnPropertyChanged(nameof(IsRequired)); } }

        public bool Value { get => (bool)GetValue(ValueProperty); set { if (Value == value) return; SetValue(ValueProperty, value); OnPropertyChanged(nameof(Value)); } }

        #endregion

        #region Methods

        private static void OnValidationMessagePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null message is forwarded as well, so a cleared message clears the checkbox.
            if (newValue == null || newValue is string)
                   (bindable as GuestCallClaimFieldViewCell).CheckBox.ValidationMessage = newValue as string;
        }

        /// <summary>
        /// Casts the bindable to this cell type before reaching its CheckBox.
        /// </summary>
        private static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Null and non-bool values are ignored and leave the checkbox as it was.
            if (newValue != null)
                if (newValue is bool _value)
                    (bindable as GuestCallClaimFieldViewCell).CheckBox.IsChecked = _value;
        }

        #endregion

        public GuestCallClaimFieldViewCell()
        {
            // CheckBox is created by the XAML, so it only exists after this call.
            InitializeComponent();
            CheckBox.IsChecked = Value;
        }

        #region Event Handlers
        /// <summary>
        /// Value is read from the checkbox state, so it stays in step with the checkbox. A bound
        /// Value change also re-sets IsChecked, which is a no-op once they already agree.
        /// </summary>
        public void Handle_Tapped(object sender, CheckedEventArgs e)
        {
            // When the checkbox state already matches Value, the setter's equality check returns
            // early and no notification is raised.
            Value = CheckBox.IsChecked;
        }

        #endregion
    }
}
