/*
 * A collapsible section view with a Title and a list of promo-return groups in Data. Tapping the
 * header toggles the visibility of Content. The two bindable properties default to an empty title
 * and an empty list and are only stored here. All display comes from the view's XAML.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.ViewModels;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryPromoReturnsCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
          nameof(Title),
          typeof(string),
          typeof(DeliverySummaryPromoReturnsCellView),
          string.Empty,
          BindingMode.TwoWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                // Skips SetValue when the text is unchanged, so no PropertyChanged is raised for
                // repeated sets from code.
                if (string.Equals(Title, value))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default list is created once, when the static field is initialized, so every
        /// instance that never receives Data reads the same list object.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
          nameof(Data),
          typeof(IList<DeliverySummaryPromoReturnGroupViewModel>),
          typeof(DeliverySummaryPromoReturnsCellView),
          new List<DeliverySummaryPromoReturnGroupViewModel>(),
          BindingMode.TwoWay);

        public IList<DeliverySummaryPromoReturnGroupViewModel> Data
        {
            get => (IList<DeliverySummaryPromoReturnGroupViewModel>)GetValue(DataProperty);
            set
            {
                // Compares by reference for lists, so assigning a different list with the same
                // items still updates.
                if (Equals(Data, value))
                    return;

                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        } 

        public DeliverySummaryPromoReturnsCellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Flips the current visibility, so consecutive taps alternate between showing and hiding
        /// Content.
        /// </summary>
        void Header_Tapped(object sender, System.EventArgs e)
        {
            Content.IsVisible = !Content.IsVisible;
        }
            
    }
}
