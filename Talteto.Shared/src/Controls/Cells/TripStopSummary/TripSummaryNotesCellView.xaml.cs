/*
 * Summary cell that exposes a Title and a single notes string as two-way bindable properties for
 * its XAML layout.
 */
using System;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.TripStopSummary
{
    public partial class TripSummaryNotesCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(TripSummaryNotesCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal, so a change in case alone still updates. An equal
                // value returns before SetValue.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(string),
           typeof(TripSummaryNotesCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Data
        {
            get { return (string)GetValue(DataProperty); }
            set
            {
                // Data is compared as text in the same way as Title. For example, re-setting "No
                // notes" to "No notes" raises no PropertyChanged, and setting null over null is
                // also skipped.
                if (string.Equals(Data, value, StringComparison.Ordinal))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public TripSummaryNotesCellView()
        {
            InitializeComponent();
        }   
    }
}
