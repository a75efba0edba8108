/*
 * Permission codes, each a dotted area-and-action string. Most are paired with a negated form,
 * which is the same string with a leading exclamation mark. The constants only hold the strings,
 * and nothing here reads the prefix or decides what it means. Areas are written in upper case,
 * with the action after the first dot. A few codes add further segments or a format placeholder.
 */
namespace Talteto.Shared.Helpers
{
    public static class TaltetoPermissions
    {
        // Permission strings
        public const string DistributionCenterPermission = "DISTRIBUTIONCENTER.VIEW";
        public const string RestaurantPermission = "RESTAURANT.VIEW";

        public const string CanUseOrders = "ORDER.VIEWORDERMENU";
        /// <summary>
        /// Each Cannot or Dont constant equals its partner with a leading !, for example
        /// ORDER.VIEWORDERMENU and !ORDER.VIEWORDERMENU. When a code changes, both strings have to
        /// change together or the pair stops matching.
        /// </summary>
        public const string CannotUseOrders = "!ORDER.VIEWORDERMENU";

        public const string CanUseClaims = "CLAIM.VIEWCLAIMMENU";
        public const string CannotUseClaims = "!CLAIM.VIEWCLAIMMENU";

        public const string CanUseDeliveries = "DELIVERY.VIEWDELIVERYMENU";
        public const string CannotUseDeliveries = "!DELIVERY.VIEWDELIVERYMENU";

        /// <summary>
        /// The order timeline code lives in the ORDER area, even though its constant names order
        /// deliveries.
        /// </summary>
        public const string CanUseOrderDeliveries = "ORDER.VIEWORDERTIMELINE";
        public const string CannotUseOrderDeliveries = "!ORDER.VIEWORDERTIMELINE";

        public const string CanUseCalendar = "CALENDAR.VIEWREVISEDCALENDARMENU";
        public const string CannotUseCalendar = "!CALENDAR.VIEWREVISEDCALENDARMENU";

        public const string CanUseProductCatalog = "PRODUCTASSORTMENT.VIEWPRODUCTASSORTMENTMENU";
        public const string CannotUseProductCatalog = "!PRODUCTASSORTMENT.VIEWPRODUCTASSORTMENTMENU";

        public const string CanUseOrdertemplates = "ORDER.VIEWORDERTEMPLATE";
        public const string CannotUseOrdertemplates = "!ORDER.VIEWORDERTEMPLATE";

        public const string CanUseBasket = "SHOPPINGBASKET.USEBASKET";
        public const string CannotUseBasket = "!SHOPPINGBASKET.USEBASKET";

        public const string CanUseOnboarding = "ONBOARDING.VIEWONBOARDING";
        public const string CannotUseOnboarding = "!ONBOARDING.VIEWONBOARDING";

        public const string CanUseNewsStream = "NEWSSTREAM.VIEWNEWSSTREAMMENU";
        public const string CannotUseNewsStream = "!NEWSSTREAM.VIEWNEWSSTREAMMENU";

        public const string CanUseDocuments = "DOCUMENT.VIEWDOCUMENTMENU";
        public const string CannotUseDocuments = "!DOCUMENT.VIEWDOCUMENTMENU";

        public const string CanUsePromoReturns = "PROMOQUEST.VIEWPROMOQUESTRETURN";
        public const string CannotUsePromoReturns = "!PROMOQUEST.VIEWPROMOQUESTRETURN";

        public const string CanUseQuestionnaires = "PROMOQUEST.VIEWPROMOQUEST";
        public const string CannotUseQuestionnaires = "!PROMOQUEST.VIEWPROMOQUEST";

        public const string CanUseChildAidSafeBagReturns = "ANNOUNCE.CHILDAIDSAFEBAG";
        public const string CannotUseChildAidSafeBagReturns = "!ANNOUNCE.CHILDAIDSAFEBAG";

        public const string CanViewDeliverySummary = "DELIVERY.SHOWDELIVERYSUMMARY";
        public const string CannotViewDeliverySummary = "!DELIVERY.SHOWDELIVERYSUMMARY";

        public const string CanUseDeliveryCheck = "DELIVERY.MOBILE.CHECK";
        public const string CannotUseDeliveryCheck = "!DELIVERY.MOBILE.CHECK";

        public const string CanSeeTruckDelays = "TRUCKDELAY.SHOW";
        public const string CannotSeeTruckDelays = "!TRUCKDELAY.SHOW";

        public const string CanAddLocalEvent = "CALENDAR.ADDLOCALEVENT";
        public const string CannotAddLocalEvent = "!CALENDAR.ADDLOCALEVENT";

        public const string CanViewLinePrices = "ORDER.VIEWLINEPRICE";
        public const string CannotViewLinePrices = "!ORDER.VIEWLINEPRICE";

        public const string CanViewPrice = "PRICE.VIEWPRICE";
        public const string CannotViewPrice = "!PRICE.VIEWPRICE";

        public const string CanConfirmOrder = "ORDER.ALLOWORDERCONFIRM";
        public const string CannotConfirmOrder = "!ORDER.ALLOWORDERCONFIRM";

        public const string CanSelectFutureOrder = "ORDER.ADDLINETOFUTUREORDER";
        public const string CannotSelectFutureOrder = "!ORDER.ADDLINETOFUTUREORDER";

        public const string CanUseDeliveryClaim = "CLAIM.ALLOWCLAIMINDELIVERY";
        public const string CannotUseDeliveryClaim = "!CLAIM.ALLOWCLAIMINDELIVERY";

        public const string CanUseDeliveryDownload = "DELIVERY.USEDELIVERYDOWNLOAD";
        public const string CannotUseDeliveryDownload = "!DELIVERY.USEDELIVERYDOWNLOAD";

        /// <summary>
        /// Manual booking and reopening both use the DELIVERYSTATE area. The retransfer constants
        /// map to the REOPEN action.
        /// </summary>
        public const string CanBookManually = "DELIVERYSTATE.SETBOOKEDMANUAL";
        public const string CannotBookManually = "!DELIVERYSTATE.SETBOOKEDMANUAL";

        public const string CanRetransferDelivery = "DELIVERYSTATE.REOPEN";
        public const string CannotRetransferDelivery = "!DELIVERYSTATE.REOPEN";
        public const string CanSetOrderlineToZero = "ORDER.SETORDERLINETOZERO";
        public const string CannotSetOrderlineToZero = "!ORDER.SETORDERLINETOZERO";

        public const string CanUseOrderReview = "ORDERDELIREVIEW.EXECUTEREVIEW";
        public const string CannotUseOrderReview = "!ORDERDELIREVIEW.EXECUTEREVIEW";

        /// <summary>
        /// The return unit-of-measure switch uses the PROMORETQUEST area, which differs from the
        /// PROMOQUEST codes above.
        /// </summary>
        public const string CanUseReturnUomSwitch = "PROMORETQUEST.USEDIFFERENTUOM";
        public const string CannotUseReturnUomSwitch = "!PROMORETQUEST.USEDIFFERENTUOM";

        /// <summary>
        /// The names read Show and DontShow here, and Use and Dontuse for the contact page below,
        /// but the ! convention is the same.
        /// </summary>
        public const string ShowPilotExplanation = "NATIVEAPP.SHOWPILOTINFORMATION";
        public const string DontShowPilotExplanation = "!NATIVEAPP.SHOWPILOTINFORMATION";

        public const string CanViewPlanInfo = "ORDER.SHOWPLANINFO";
        public const string CannotViewPlanInfo = "!ORDER.SHOWPLANINFO";

        public const string UsePrismicForContact = "STATCONT.USEPRISMICCONTACTPAGE";
        public const string DontusePrismicForContact = "!STATCONT.USEPRISMICCONTACTPAGE";

        /// <summary>
        /// This code is also the start of the per-item format below, so a prefix match on
        /// HDD.IMAGERECOGNITION covers both.
        /// </summary>
        public const string CanUseImageRecognition = "HDD.IMAGERECOGNITION";
        public const string CannotUseImageRecognition = "!HDD.IMAGERECOGNITION";

        /// <summary>
        /// Holds a {0} placeholder. For example, string.Format(CanUseImageRecognitionBC, "X")
        /// yields HDD.IMAGERECOGNITION.X.
        /// </summary>
        public const string CanUseImageRecognitionBC = "HDD.IMAGERECOGNITION.{0}";
        /// <summary>
        /// Negated form of the format above, filled in the same way. Refer to it by the name
        /// exactly as written.
        /// </summary>
        public const string CannotCanUseImageRecognitionBC = "!HDD.IMAGERECOGNITION.{0}";

        /// <summary>
        /// The HDD codes from here on cover picking up unannounced child-aid bags, creating delays
        /// and giving a delay reason, each with its negated form.
        /// </summary>
        public const string CanPickupUnannouncedSafeBags = "HDD.CHILDAID.PICKUPUNANNOUNCED";

        public const string CannotPickupUnannouncedSafeBags = "!HDD.CHILDAID.PICKUPUNANNOUNCED";

        public const string CanCreateDelays = "HDD.DELAY.CREATE";

        public const string CannotCreateDelays = "!HDD.DELAY.CREATE";

        public const string CanSpecifyDelayReason = "HDD.DELAY.REASON";

        public const string CannotSpecifyDelayReason = "!HDD.DELAY.REASON";

        /// <summary>
        /// The only pair in the MIT area.
        /// </summary>
        public const string CanUseInventoryTakerManager = "MIT.VIEWMIT";
        public const string CannotUseInventoryTakerManager = "!MIT.VIEWMIT";

    }
}
