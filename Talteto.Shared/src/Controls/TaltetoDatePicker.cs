/*
 * A DatePicker that can hold no date. NullableDate is the source of truth. When it has a value,
 * UpdateDate applies DateFormat (or "D") and copies the value into Date. When it is null,
 * UpdateDate replaces Format with a quoted placeholder, so the picker shows fixed text instead of
 * a date. Every setter, binding-context change and property-change notification ends in
 * UpdateDate. A Date change, such as the user picking a day, is copied back into NullableDate.
 */
using System;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public class TaltetoDatePicker : DatePicker
	{
        /// <summary>
        /// Receives the current Format each time UpdateDate takes the placeholder branch.
        /// </summary>
        private string _format;

        /// <summary>
        /// Null means no date is chosen; it is two-way, so a user pick flows back to the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(TaltetoDatePicker), null, BindingMode.TwoWay);
        public DateTime? NullableDate
        {
            get
            {
                return (DateTime?)GetValue(NullableDateProperty);
            }
            set
            {
                // Returning early on an equal value stops the Date-to-NullableDate copy in
                // OnPropertyChanged from re-entering this setter forever.
                if (NullableDate == value)
                    return;

                SetValue(NullableDateProperty, value);
                UpdateDate();
                OnPropertyChanged(nameof(NullableDate));
            }
        }

        public static readonly BindableProperty DateFormatProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(string), null, BindingMode.TwoWay);
        public string DateFormat
        {
            get
            {
                return (string)GetValue(DateFormatProperty);
            }
            set
            {
                if (string.Equals(DateFormat, value, StringComparison.Ordinal))
                    return;

                SetValue(DateFormatProperty, value);
                UpdateDate();
                OnPropertyChanged(nameof(DateFormat));
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(string), null, BindingMode.TwoWay);
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                UpdateDate();
                OnPropertyChanged(nameof(Text));
            }
        }

        public static readonly BindableProperty PickADateTextProperty = BindableProperty.Create(nameof(PickADateText), typeof(string), typeof(string));
        public string PickADateText
        {
            get
            {
                return (string)GetValue(PickADateTextProperty);
            }
            set
            {
                if (string.Equals(PickADateText, value, StringComparison.Ordinal))
                    return;

                SetValue(PickADateTextProperty, value);
                UpdateDate();
                OnPropertyChanged(nameof(PickADateText));
            }
        }


        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                // A null or empty DateFormat falls back to the standard "D" long-date pattern.
                Format = string.IsNullOrEmpty(DateFormat) ? "D" : DateFormat;
                Date = NullableDate.Value;
            }
            else
            {
                _format = Format;
                // Single quotes make the date formatter print the text literally. For example,
                // with Text null and PickADateText "Choose", Format becomes "'Choose'" and the
                // picker shows Choose whatever Date holds.
                Format = string.IsNullOrEmpty(Text) ? $"'{PickADateText}'" : $"'{Text}'";
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            UpdateDate();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Mirrors picker selections into NullableDate; the setter's equality check ends the
            // loop when the value is unchanged.
            if (propertyName == nameof(Date))
            {
                NullableDate = Date;
            }
            // UpdateDate's own writes to Format and Date raise notifications that come back here,
            // so it must give the same result for the same inputs.
            UpdateDate();
        }
    }
}
