/*
 * Summary cell that exposes a Title and a list of groups as two-way bindable properties for its
 * XAML layout. Each group pairs a string key with its own list of strings.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.TripStopSummary
{
    public partial class TripSummaryGroupedCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(TripSummaryGroupedCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal. An equal value returns before SetValue and raises
                // nothing.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default outer list is created once in the static initializer and is shared by every
        /// instance that never receives Data.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<KeyValuePair<string, List<string>>>),
           typeof(TripSummaryGroupedCellView),
           new List<KeyValuePair<string, List<string>>>(),
           BindingMode.TwoWay);
        public IList<KeyValuePair<string, List<string>>> Data
        {
            get { return (IList<KeyValuePair<string, List<string>>>)GetValue(DataProperty); }
            set
            {
                // Only the outer list reference is compared. Changes inside the groups or their
                // inner lists, followed by reassigning the same outer list, are skipped.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public TripSummaryGroupedCellView()
        {
            InitializeComponent();
        }   
    }
}
