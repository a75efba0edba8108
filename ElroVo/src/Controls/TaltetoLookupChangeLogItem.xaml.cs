/*
 * Exposes two bindable string properties, SectionKey and SubType, and passes each value on to
 * three child labels declared in the XAML: an insert label and two update labels. Values reach the
 * children in two ways. The constructor copies the current values once after the XAML is loaded.
 * After that, the static change callbacks forward every later change to all three labels.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class TaltetoLookupChangeLogItem : ContentView
    {
        /// <summary>
        /// The change callback runs whenever the stored value changes, including through data
        /// bindings, which call SetValue directly rather than the CLR setter below.
        /// </summary>
        public static BindableProperty SectionKeyProperty =
            BindableProperty.Create("SectionKey", typeof(string), typeof(TaltetoLookupChangeLogItem), default(string), defaultBindingMode: BindingMode.OneWay,
                propertyChanged: HandleSectionKeyChanged);

        public static BindableProperty SubTypeProperty =
            BindableProperty.Create("SubType", typeof(string), typeof(TaltetoLookupChangeLogItem), default(string), defaultBindingMode: BindingMode.OneWay,
                propertyChanged: HandleSubTypeChanged);

        public string SectionKey
        {
            get => (string)GetValue(SectionKeyProperty);
            set
            {
                // Ordinal comparison skips SetValue and the notification when the same string is
                // assigned again; assigning "A" twice raises only one change.
                if (string.Equals(SectionKey, value, StringComparison.Ordinal))
                    return;

                SetValue(SectionKeyProperty, value);
                OnPropertyChanged();
            }
        }

        public string SubType
        {
            get => (string)GetValue(SubTypeProperty);
            set
            {
                if (string.Equals(SubType, value, StringComparison.Ordinal))
                    return;

                SetValue(SubTypeProperty, value);
                OnPropertyChanged();
            }
        }

        public TaltetoLookupChangeLogItem()
        {
            // InitializeComponent must run first because it creates the three label fields
            // assigned below; at this point both properties still hold their null defaults.
            InitializeComponent();
            LookupInsertLabel.SectionKey = SectionKey;
            LookupInsertLabel.SubType = SubType;
            LookupUpdateLabel1.SectionKey = SectionKey;
            LookupUpdateLabel1.SubType = SubType;
            LookupUpdateLabel2.SectionKey = SectionKey;
            LookupUpdateLabel2.SubType = SubType;
        }

        static void HandleSectionKeyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The pattern match also fails for a null new value, so clearing SectionKey leaves the
            // labels with their previous key.
            if (bindable is TaltetoLookupChangeLogItem current && newValue is string newSectionKey)
            {
                current.LookupInsertLabel.SectionKey = newSectionKey;
                current.LookupUpdateLabel1.SectionKey = newSectionKey;
                current.LookupUpdateLabel2.SectionKey = newSectionKey;
            }
        }

        static void HandleSubTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // As with SectionKey, a null SubType is not forwarded to the labels.
            if (bindable is TaltetoLookupChangeLogItem current && newValue is string newSubType)
            {
                current.LookupInsertLabel.SubType = newSubType;
                current.LookupUpdateLabel1.SubType = newSubType;
                current.LookupUpdateLabel2.SubType = newSubType;
            }
        }
    }
}
