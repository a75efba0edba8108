/*
 * A collapsible section view for QIP items, with a Title, an item list in Data and a HasError
 * flag. It follows the same pattern as the promo-returns cell: bindable properties with two-way
 * binding, and a header tap that toggles Content. Everything the properties drive is declared in
 * the XAML, since the code here only stores values.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.ViewModels.DeliverySummary;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryQIPCellView : ContentView
    {
        /// <summary>
        /// Defaults to false. The code-behind never reads it, so any effect of the flag comes from
        /// bindings.
        /// </summary>
        public static BindableProperty HasErrorProperty = BindableProperty.Create(
          nameof(HasError),
          typeof(bool),
          typeof(DeliverySummaryQIPCellView),
          default(bool),
          BindingMode.TwoWay);

        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set
            {
                // Bools compare by value, so setting the current value again raises nothing.
                if (HasError == value)
                {
                    return;
                }

                SetValue(HasErrorProperty, value);
                OnPropertyChanged(nameof(HasError));
            }
        }

        public static BindableProperty TitleProperty = BindableProperty.Create(
          nameof(Title),
          typeof(string),
          typeof(DeliverySummaryQIPCellView),
          string.Empty,
          BindingMode.TwoWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                if (string.Equals(Title, value))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The empty default list is a single static instance shared by every cell that is not
        /// given Data.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
            nameof(Data),
            typeof(IList<DeliverySummaryQIPItemViewModel>),
            typeof(DeliverySummaryQIPCellView),
            new List<DeliverySummaryQIPItemViewModel>(),
            BindingMode.TwoWay);

        public IList<DeliverySummaryQIPItemViewModel> Data
        {
            get => (IList<DeliverySummaryQIPItemViewModel>)GetValue(DataProperty);
            set
            {
                // Reference equality on the list means the same list passed again after its items
                // change is not reassigned and raises no change here.
                if (Equals(Data, value))
                    return;

                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryQIPCellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Toggles visibility rather than setting it, so the section state depends only on how many
        /// taps have happened since the view was created.
        /// </summary>
        void Header_Tapped(object sender, System.EventArgs e)
        {
            Content.IsVisible = !Content.IsVisible;
        }
    }
}
