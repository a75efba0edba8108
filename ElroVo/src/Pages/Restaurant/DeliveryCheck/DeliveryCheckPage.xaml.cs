/*
 * Code-behind for a delivery check page with three selectable tabs: issues, check and done. The
 * constructor loads the XAML, sets the list's item and group-header templates, logs a page event
 * and fetches the keyboard dismissal service. Each tap handler highlights one tab through
 * SetBoxView, then dismisses the keyboard. The swipe handler closes any swipe that starts unless
 * the page model allows editing.
 */
using System;
using ElroVo.PageModels.Restaurant.DeliveryCheck;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using Talteto.Shared.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCheckPage : BasePage
    {
        /// <summary>
        /// Resolved once in the constructor and may be null if no implementation is registered, so
        /// each handler calls it through the null-conditional operator.
        /// </summary>
        private IForceKeyboardDismissalService _keyboardDismissalService;
        public DeliveryCheckPage()
        {
            InitializeComponent();
            // The list is the element named in XAML, so it only exists after InitializeComponent
            // has run.
            deliveryCheckPage.ItemTemplate = CreateDeliveryCheckLineTemplate();
            // The temperature-group header binds through the deliveryCheckPage field, which
            // InitializeComponent assigns, so this must run after that call.
            deliveryCheckPage.GroupHeaderTemplate = LoadDataTemplate();
            _analyticsService.LogEvent("DeliveryCheckPage");
            _keyboardDismissalService = DependencyService.Get<IForceKeyboardDismissalService>();
        }

        public void Handle_Tapped_Issues(object sender, EventArgs e)
        {
            SetBoxView(true, false, false);
            // Dismiss keyboard to prevent crash
            _keyboardDismissalService?.DismissKeyboard();
        }

        public void Handle_Tapped_Check(object sender, EventArgs e)
        {
            // Only the second flag is true, so only the Check tab is highlighted and shows its
            // box.
            SetBoxView(false, true, false);
            // Dismiss keyboard to prevent crash
            _keyboardDismissalService?.DismissKeyboard();
        }

        public void Handle_Tapped_Done(object sender, EventArgs e)
        {
            SetBoxView(false, false, true);
            // Dismiss keyboard to prevent crash
            _keyboardDismissalService?.DismissKeyboard();
        }

        /// <summary>
        /// For each tab, a true flag makes the value and label medium_blue and shows its box. A
        /// false flag makes the value navy and the label cool_gray and hides the box.
        /// </summary>
        void SetBoxView(bool issues, bool check, bool done)
        {
            Issues_Value.TextColor = issues ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("navy");
            Issues_Label.TextColor = issues ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("cool_gray");
            Issues_Box.IsVisible = issues;

            Check_Value.TextColor = check ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("navy");
            Check_Label.TextColor = check ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("cool_gray");
            Check_Box.IsVisible = check;

            Done_Value.TextColor = done ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("navy");
            Done_Label.TextColor = done ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("cool_gray");
            Done_Box.IsVisible = done;
        }

        /// <summary>
        /// Close swipelist if started to swipe to delete items and is ReadOnlyMode 
        /// </summary>
        void SwipeView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // Starts as true, so a swipe is still closed when BindingContext is not a
            // DeliveryCheckPageModel, including when it is null.
            bool readOnlyMode = true;
            if (BindingContext is DeliveryCheckPageModel pageModel)
            {
                readOnlyMode = pageModel.ReadOnlyMode;
            }

            if (readOnlyMode)
            {
                // Close(true) animates the SwipeView back to its closed position.
                if (sender is SwipeView swipeView)
                    swipeView.Close(true);
            }
        }
    }
}
