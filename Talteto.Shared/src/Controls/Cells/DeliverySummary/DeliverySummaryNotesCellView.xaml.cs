/*
 * Collapsible summary cell that exposes a Title, a scanned-notes count and a list of
 * DriverNoteViewModel items as two-way bindable properties for its XAML layout. Tapping the header
 * shows or hides the Content.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryNotesCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(DeliverySummaryNotesCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal. An equal value returns before SetValue, so no
                // PropertyChanged is raised.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The count is a string, so callers format it before assigning and the cell shows the text
        /// as given.
        /// </summary>
        public static BindableProperty NumberOfNotesScannedProperty = BindableProperty.Create(
           nameof(NumberOfNotesScanned),
           typeof(string),
           typeof(DeliverySummaryNotesCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string NumberOfNotesScanned
        {
            get { return (string)GetValue(NumberOfNotesScannedProperty); }
            set
            {
                // The comparison is of text, not of numbers: "3" and "03" are different values and
                // both trigger an update.
                if (string.Equals(NumberOfNotesScanned, value, StringComparison.Ordinal))
                    return;
                SetValue(NumberOfNotesScannedProperty, value);
                OnPropertyChanged(nameof(NumberOfNotesScanned));
            }
        }

        /// <summary>
        /// The default list is created once in the static initializer and is shared by every
        /// instance that never receives Data.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<DriverNoteViewModel>),
           typeof(DeliverySummaryNotesCellView),
           new List<DriverNoteViewModel>(),
           BindingMode.TwoWay);
        public IList<DriverNoteViewModel> Data
        {
            get { return (IList<DriverNoteViewModel>)GetValue(DataProperty); }
            set
            {
                // The check is reference equality on the list. Reassigning the same mutated list
                // raises nothing, while a new list with equal items updates.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryNotesCellView()
        {
            InitializeComponent();
        }

        void Header_Tapped(object sender, EventArgs e)
        {
            // Each tap inverts the current visibility, so taps alternate between hiding and
            // showing.
            Content.IsVisible = !Content.IsVisible;
        }
    }
}
