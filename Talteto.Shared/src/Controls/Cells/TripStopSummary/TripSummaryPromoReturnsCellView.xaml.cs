/*
 * Summary cell that exposes a Title and a list of DeliverySummaryPromoReturnItemViewModel items as
 * two-way bindable properties for its XAML layout.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.TripStopSummary
{
    public partial class TripSummaryPromoReturnsCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(TripSummaryPromoReturnsCellView),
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
        /// The default list is created once in the static initializer, so all instances that are
        /// never given Data share that list object.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<DeliverySummaryPromoReturnItemViewModel>),
           typeof(TripSummaryPromoReturnsCellView),
           new List<DeliverySummaryPromoReturnItemViewModel>(),
           BindingMode.TwoWay);
        public IList<DeliverySummaryPromoReturnItemViewModel> Data
        {
            get { return (IList<DeliverySummaryPromoReturnItemViewModel>)GetValue(DataProperty); }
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

        public TripSummaryPromoReturnsCellView()
        {
            InitializeComponent();
        }   
    }
}
