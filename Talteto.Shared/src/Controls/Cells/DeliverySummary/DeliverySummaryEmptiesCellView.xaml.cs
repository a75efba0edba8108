/*
 * Collapsible summary cell that exposes a Title and a list of DriverEmptyViewModel items as
 * two-way bindable properties for its XAML layout to render. Tapping the header shows or hides the
 * Content.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryEmptiesCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(DeliverySummaryEmptiesCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal, so "Empties" and "empties" count as different values.
                // An equal value returns before SetValue, so no PropertyChanged is raised.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default list is built once in the static initializer, so every instance that is
        /// never given Data reads that same list object.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<DriverEmptyViewModel>),
           typeof(DeliverySummaryEmptiesCellView),
           new List<DriverEmptyViewModel>(),
           BindingMode.TwoWay);
        public IList<DriverEmptyViewModel> Data
        {
            get { return (IList<DriverEmptyViewModel>)GetValue(DataProperty); }
            set
            {
                // For a plain List, object.Equals is reference equality. Reassigning the same
                // instance after changing its items raises nothing, while a new list with
                // identical items does update.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryEmptiesCellView()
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
