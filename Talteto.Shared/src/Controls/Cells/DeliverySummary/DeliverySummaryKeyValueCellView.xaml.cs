/*
 * Collapsible summary cell that exposes a Title and a list of string key/value pairs as two-way
 * bindable properties for its XAML layout to render as rows. Tapping the header shows or hides the
 * Content.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryKeyValueCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(DeliverySummaryKeyValueCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal, so a change in case alone still updates. An equal
                // value returns before SetValue and raises nothing.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default list is created once in the static initializer, so instances that are never
        /// given Data all read the same list object.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<KeyValuePair<string, string>>),
           typeof(DeliverySummaryKeyValueCellView),
           new List<KeyValuePair<string, string>>(),
           BindingMode.TwoWay);
        public IList<KeyValuePair<string, string>> Data
        {
            get { return (IList<KeyValuePair<string, string>>)GetValue(DataProperty); }
            set
            {
                // The check is reference equality on the list. Mutating the bound list and
                // assigning it again is skipped, while a fresh list with the same pairs goes
                // through.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryKeyValueCellView()
        {
            InitializeComponent();
        }

        void Header_Tapped(object sender, EventArgs e)
        {
            // Taps alternate between hiding and showing.
            Content.IsVisible = !Content.IsVisible;
        }
    }
}
