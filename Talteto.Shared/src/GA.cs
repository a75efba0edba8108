/*
 * Lowercase strings for tracking events, kept in three groups. Categories name areas of the app,
 * actions name what the user did, and labels add detail such as the menu item, filter or claim
 * entry point involved. A value is only a plain string, so whoever reads the tracked data sees
 * exactly these texts. Changing one therefore splits the recorded history between the old and new
 * spelling.
 */
namespace Talteto.Shared
{
    public static class GA
    {
        // CATEGORIES
        public const string CAT_NAVIGATION = "navigation";
        /// <summary>
        /// Category values contain spaces and are sent as written. CAT_NEWS_STREAM is "news
        /// stream", while the matching menu label below is "newsstream", so the two do not compare
        /// equal.
        /// </summary>
        public const string CAT_DETAIL_PAGE = "detail page";
        public const string CAT_DASHBOARD = "dashboard";
        public const string CAT_ASSORTMENT = "assortment";
        public const string CAT_CLAIMS = "claims";
        public const string CAT_CLAIM_FORM = "claim form";
        public const string CAT_CALENDAR = "calendar";
        public const string CAT_NEWS_STREAM = "news stream";

        // ACTIONS
        public const string ACT_OPEN_MENU = "open menu";
        /// <summary>
        /// Opening the menu and opening an item in it are separate actions with their own strings.
        /// </summary>
        public const string ACT_OPEN_MENU_ITEM = "open menu item";
        public const string ACT_OPEN_PRODUCT_DETAIL_PAGE = "open product detail page";
        public const string ACT_OPEN_TIMER = "open timer";
        public const string ACT_OPEN_PRODUCT = "open product";
        public const string ACT_SEARCH = "search";
        public const string ACT_ENABLE_FILTER = "enable filter";
        public const string ACT_DISABLE_FILTER = "disable filter";
        public const string ACT_CLEAR_FILTERS = "clear filters";
        public const string ACT_CREATE_CLAIM = "create claim";
        /// <summary>
        /// Draft claims have their own open, edit and send actions, separate from ACT_SEND_CLAIM
        /// and ACT_OPEN_SENT_CLAIM, so the two flows are recorded under different strings.
        /// </summary>
        public const string ACT_OPEN_DRAFT_CLAIM = "open draft claim";
        public const string ACT_EDIT_DRAFT_CLAIM = "edit draft claim";
        public const string ACT_SEND_DRAFT_CLAIM = "send draft claim";
        public const string ACT_OPEN_SENT_CLAIM = "open sent claim";
        public const string ACT_SET_SORT_OPTION = "set sort option";
        public const string ACT_CHOOSE_CLAIM_CHARACTER = "choose claim character";
        public const string ACT_CHOOSE_PRODUCT = "choose product";
        public const string ACT_CHOOSE_CLAIM_TYPE = "choose claim type";
        public const string ACT_CHOOSE_CLAIM_REASON = "choose claim reason";
        public const string ACT_GO_TO_NEXT_PAGE_IN_WIZARD = "go to next page in wizard";
        public const string ACT_GO_TO_PREVIOUS_PAGE_IN_WIZARD = "go to previous page in wizard";
        public const string ACT_SAVE_DRAFT = "save draft";
        public const string ACT_SEND_CLAIM = "send claim";
        public const string ACT_OPEN_DATE = "open date";
        public const string ACT_OPEN_DATE_VIA_PICKER = "open date via picker";
        public const string ACT_OPEN_EVENT = "open event";
        public const string ACT_OPEN_OVERVIEW = "open overview";
        public const string ACT_READ_MESSAGE = "read message";
        public const string ACT_OPEN_ATTACHMENT = "open attachment";
        public const string ACT_MARK_ALL_AS_READ = "mark all as read";

        // LABELS
        public const string LABEL_MENU_ITEM_DELIVERIES = "deliveries";
        public const string LABEL_MENU_ITEM_ORDERTEMPLATES = "ordertemplates";
        public const string LABEL_MENU_ITEM_NEWSSTREAM = "newsstream";
        public const string LABEL_MENU_ITEM_ASSORTMENT = "assortment";
        public const string LABEL_MENU_ITEM_CLAIMS = "claims";
        public const string LABEL_MENU_ITEM_RETURNS = "returns";
        public const string LABEL_MENU_ITEM_DOCUMENTS = "documents";
        public const string LABEL_MENU_ITEM_EVENTS = "events";

        /// <summary>
        /// Filter labels have the form group, space, hyphen, space, flag name, as in "exceptions -
        /// ispushed". The tempzone labels below use the same form.
        /// </summary>
        public const string LABEL_FILTER_EXCEPTIONS_ISPUSHED = "exceptions - ispushed";
        public const string LABEL_FILTER_EXCEPTIONS_ISFORECASTED = "exceptions - isforecasted";
        public const string LABEL_FILTER_EXCEPTIONS_CANBEORDERED = "exceptions - canbeordered";

        public const string LABEL_FILTER_TEMPZONES_ISDRY = "tempzones - isdry";
        public const string LABEL_FILTER_TEMPZONES_ISFROZEN = "tempzones - isfrozen";
        public const string LABEL_FILTER_TEMPZONES_ISCHILLED = "tempzones - ischilled";

        /// <summary>
        /// Claim creation labels: the first two name the button used to start a claim, the last two
        /// the kind of claim chosen.
        /// </summary>
        public const string LABEL_CREATECLAIM_EMPTY_STATE_BUTTON = "empty state button";
        public const string LABEL_CREATECLAIM_PLUS_BUTTON = "plus button";
        public const string LABEL_CREATECLAIM_PRODUCT_CLAIM = "product claim";
        public const string LABEL_CREATECLAIM_SERVICE_CLAIM = "service claim";
    }
}
