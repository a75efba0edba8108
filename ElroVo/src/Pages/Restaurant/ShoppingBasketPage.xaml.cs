/*
 * Sets up the basket page's list templates after the XAML loads and logs a page-view event. It
 * sends hardware back presses to the page model's BackCommand, focuses the delivery date picker on
 * tap, and resizes the list row holding a tapped element.
 */
using ElroVo.PageModels.Restaurant;
using Talteto.Shared.Controls;
using Talteto.Shared.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoppingBasketPage : BasePage
    {
        public ShoppingBasketPage()
        {
            InitializeComponent();
            // Each delivery date cell is given this page through parentValues.
            DeliveryDatesList.ItemTemplate = new DataTemplate(() => new DeliveryDateTemplate { parentValues = new object[] { this } }.LoadDataTemplate());
            BasketLinesList.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            BasketLinesList.ItemTemplate = new DataTemplate(CreateDataTemplate);

            _analyticsService.LogEvent("ShoppingBasketPage");
        }

        protected override bool OnBackButtonPressed()
        {
            // The command is queued to the main thread, while returning true at once tells the
            // platform the back press was handled.
            MainThread.BeginInvokeOnMainThread(() =>
                                                {
                                                    (BindingContext as ShoppingBasketPageModel).BackCommand.Execute(null);
                                                });

            return true;
        }

        public void Handle_DatePickerTapped(object sender, System.EventArgs e) 
        {
          DeliveryDatePicker.Focus();
        }

        void Handle_Tap_Resize(object sender, System.EventArgs e)
        {
            Element parent = sender as Element;

            // Walks up the parent chain to the nearest ViewCell so the list recomputes that row's
            // height; if there is none, nothing happens.
            while (parent != null)
            {
                var viewCell = parent as ViewCell;

                if (viewCell != null)
                {
                    {
                        viewCell.ForceUpdateSize();
                        break;
                    }
                }
                parent = parent.Parent;
            }
        }
    }
}
