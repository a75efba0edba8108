/*
 * Collapsible summary cell that exposes a Title and a single DeliverySummaryFreightViewModel as
 * two-way bindable properties for its XAML layout. Tapping the header shows or hides the Content.
 */
using System;
using Talteto.Shared.ViewModels.DeliverySummary;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryFreightCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(DeliverySummaryFreightCellView),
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
        /// The default view model is created once in the static initializer and is shared by every
        /// instance that never receives Data.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(DeliverySummaryFreightViewModel),
           typeof(DeliverySummaryFreightCellView),
           new DeliverySummaryFreightViewModel(),
           BindingMode.TwoWay);
        public DeliverySummaryFreightViewModel Data
        {
            get { return (DeliverySummaryFreightViewModel)GetValue(DataProperty); }
            set
            {
                // object.Equals returns true for the same instance or for two nulls. Otherwise it
                // defers to the view model's own Equals, which decides whether the update is
                // skipped.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryFreightCellView()
        {
            InitializeComponent();
        }

        void Header_Tapped(object sender, EventArgs e)
        {
            // Each tap inverts the current flag, so taps alternate between hiding and showing.
            Content.IsVisible = !Content.IsVisible;
        }
    }
}
