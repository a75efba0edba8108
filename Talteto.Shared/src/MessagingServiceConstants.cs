/*
 * Message names for the app's messaging service, held as string constants. A message is identified
 * only by its string, so a sender and a subscriber must use the same value for it to reach the
 * subscriber. Keeping these in one place avoids typos and lets a rename go through every sender
 * and subscriber at once.
 */
namespace Talteto.Shared
{
    public static class MessagingServiceConstants
    {
        /// <summary>
        /// Most values come from nameof, so each string equals its constant's name, and renaming a
        /// constant also changes the message string every subscriber listens for.
        /// </summary>
        public const string BasketStatusChanged = nameof(BasketStatusChanged);
        /// <summary>
        /// The one literal: BasketContentsChanged carries the string ProductAddedToBasket. Renaming
        /// this constant leaves the message unchanged, and code that uses the literal
        /// ProductAddedToBasket still matches it.
        /// </summary>
        public const string BasketContentsChanged = "ProductAddedToBasket";
        public const string StopViewSwipedOpen = nameof(StopViewSwipedOpen);
        public const string ConnectivityChanged = nameof(ConnectivityChanged);
        public const string SignatureChanged = nameof(SignatureChanged);
        public const string TransitionChanged = nameof(TransitionChanged);
        public const string ToggleTaskMenu = nameof(ToggleTaskMenu);
        public const string FilterDeleted = nameof(FilterDeleted);
        public const string ProductSearchInitiated = nameof(ProductSearchInitiated);
        public const string ClaimSaved = nameof(ClaimSaved);
        public const string ClaimWizardSwitchToggled = nameof(ClaimWizardSwitchToggled);
        public const string BusinessPartnerSyncComplete = nameof(BusinessPartnerSyncComplete);
        public const string GdprAccepted = nameof(GdprAccepted);
        public const string StopCompleted = nameof(StopCompleted);
        public const string InvalidateCanvasSurface = nameof(InvalidateCanvasSurface);
        public const string PictureCropSuccess = nameof(PictureCropSuccess);
        public const string ProgressBarCountChanged = nameof(ProgressBarCountChanged);
        public const string BarcodeScannedNewItem = nameof(BarcodeScannedNewItem);
        public const string StartAnimationWorkCalendar = nameof(StartAnimationWorkCalendar);
        public const string StopAnimationWorkCalendar = nameof(StopAnimationWorkCalendar);
        public const string ZebraScanned = nameof(ZebraScanned);
        public const string ScannerTypeChanged = nameof(ScannerTypeChanged);
        public const string DriverHandbookLoaded = nameof(DriverHandbookLoaded);
        public const string QRScannedNewItem = nameof(QRScannedNewItem);
        public const string HasBeenAuthenticated = nameof(HasBeenAuthenticated);
        public const string ClaimsScrollHack = nameof(ClaimsScrollHack);
        public const string DelayChanged = nameof(DelayChanged);
        public const string ScrollToItem = nameof(ScrollToItem);
    }
}
