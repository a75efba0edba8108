namespace Talteto.Shared.Styles
{
    /// <summary>
    /// Code points for the app's icon font. Each value is one UTF-16 char from the Unicode Private
    /// Use Area (U+E000 to U+F8FF), which has no standard meaning. It draws as the intended icon
    /// only with the font that maps these points; other fonts show a blank or a box. For example,
    /// icon_attachments is a string of Length 1 whose char value is 0xE900 (59648).
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// const values are compiled into every caller, so a changed value takes effect only after
        /// the referencing assemblies are rebuilt. Each value must match the font file's mapping.
        /// </summary>
        public const string icon_attachments = "\ue900";
        /// <summary>
        /// The sequence steps by one from here on: icon_cylinder is 0xE901 (59649), one above
        /// icon_attachments at 0xE900 (59648). Any constant added to this class must use a code
        /// point that the font maps, because every point from E900 through E95C is already taken.
        /// </summary>
        public const string icon_cylinder = "\ue901";
        public const string icon_download = "\ue902";
        public const string icon_emptycrate = "\ue903";
        public const string icon_multiple = "\ue904";
        /// <summary>
        /// icon_returns (E905), icon_item_returns (E928) and icon_returns1 (E93F) are three
        /// separate code points. They may draw as three different glyphs, so choose among them by
        /// the glyph wanted and not by the shared word.
        /// </summary>
        public const string icon_returns = "\ue905";
        public const string icon_shoppingcart = "\ue906";
        public const string icon_waste = "\ue907";
        public const string icon_action_add = "\ue908";
        public const string icon_nav_close = "\ue909";
        public const string icon_nav_back = "\ue90a";
        public const string icon_nav_hamburger = "\ue90b";
        public const string icon_action_settings = "\ue90c";
        public const string icon_item_checkmark_xs = "\ue90d";
        public const string icon_item_queue_xs = "\ue90e";
        public const string icon_item_sync_xs = "\ue90f";
        public const string icon_action_delete = "\ue910";
        /// <summary>
        /// The flash pair is not adjacent: flashon is E911 and flashoff is E91F. Code that toggles
        /// between them has to name both constants, since no fixed offset links them.
        /// </summary>
        public const string icon_action_flashon = "\ue911";
        /// <summary>
        /// icon_action_noconnection (E912) and icon_no_connection (E95A) are different code points
        /// with similar names.
        /// </summary>
        public const string icon_action_noconnection = "\ue912";
        public const string icon_action_scanner = "\ue913";
        /// <summary>
        /// The plain chevrons are not in direction order. Down is E914, up is E91A, right is E91B
        /// and left is E91C, so an index or offset taken from one of them does not reach the
        /// others.
        /// </summary>
        public const string icon_chevron_down = "\ue914";
        public const string icon_item_truck = "\ue915";
        public const string icon_nav_notification = "\ue916";
        public const string icon_nav_search = "\ue917";
        public const string icon_nav_user = "\ue918";
        public const string icon_nav_home = "\ue919";
        public const string icon_chevron_up = "\ue91a";
        public const string icon_chevron_right = "\ue91b";
        public const string icon_chevron_left = "\ue91c";
        public const string icon_action_dropdown = "\ue91d";
        public const string icon_action_edit = "\ue91e";
        public const string icon_action_flashoff = "\ue91f";
        public const string icon_talteto_logo = "\ue920";
        public const string icon_nav_help = "\ue921";
        public const string icon_action_connected = "\ue922";
        public const string icon_item_store = "\ue923";
        public const string icon_item_products = "\ue924";
        public const string icon_item_frozen = "\ue925";
        public const string icon_item_chilled = "\ue926";
        public const string icon_item_dry = "\ue927";
        public const string icon_item_returns = "\ue928";
        public const string icon_item_safebag = "\ue929";
        public const string icon_nav_claims = "\ue92a";
        public const string icon_item_filter = "\ue92b";
        public const string icon_nav_logout = "\ue92c";
        public const string icon_nav_cross_circle = "\ue92d";
        public const string icon_nav_news = "\ue92e";
        public const string icon_nav_more = "\ue92f";
        public const string icon_action_minus = "\ue930";
        public const string icon_event_cue_left = "\ue931";
        public const string icon_event_cue_right = "\ue932";
        public const string icon_nav_calendar = "\ue933";
        public const string icon_nav_calendar_small = "\ue934";
        public const string icon_context_multiple = "\ue935";
        public const string icon_contextual_add = "\ue936";
        /// <summary>
        /// The contextual chevrons (left E937, up E938, right E93C, down E93D) are a separate set
        /// from the plain chevrons and do not share their code points.
        /// </summary>
        public const string icon_contextual_chevronleft = "\ue937";
        public const string icon_contextual_chevronup = "\ue938";
        public const string icon_contextual_lock = "\ue939";
        public const string icon_contextual_warning = "\ue93a";
        public const string icon_nav_documents = "\ue93b";
        public const string icon_contextual_chevronright = "\ue93c";
        public const string icon_contextual_chevrondown = "\ue93d";
        public const string icon_warning = "\ue93e";
        public const string icon_returns1 = "\ue93f";
        public const string icon_camera = "\ue940";
        /// <summary>
        /// icon_information is E941 and icon_info is E94E, so the two names refer to two separate
        /// glyphs.
        /// </summary>
        public const string icon_information = "\ue941";
        public const string icon_mobile_scan = "\ue942";
        public const string icon_scanzebrahardware = "\ue943";
        public const string icon_dashboard = "\ue944";
        public const string icon_busy = "\ue945";
        public const string icon_success = "\ue946";
        public const string icon_active = "\ue947";
        public const string icon_fail = "\ue948";
        public const string icon_pin = "\ue949";
        public const string icon_oval = "\ue94a";
        public const string icon_knife_fork = "\ue94b";
        public const string icon_page_back = "\ue94c";
        public const string icon_activity_sync = "\ue94d";
        public const string icon_info = "\ue94e";
        public const string icon_handbook = "\ue94f";
        public const string icon_rotate = "\ue950";
        public const string icon_undo = "\ue951";
        public const string icon_pause = "\ue952";
        public const string icon_stop = "\ue953";
        public const string icon_stop_circle = "\ue954";
        /// <summary>
        /// The blank line after icon_templates does not break the sequence: E955 here is followed
        /// by E956 for icon_temp_general.
        /// </summary>
        public const string icon_templates = "\ue955";

        public const string icon_temp_general = "\ue956";
        public const string icon_arrow_right = "\ue957";
        public const string icon_time_outline = "\ue958"; //Time Outline
        public const string icon_time_filled = "\ue959"; //Time Outline Filled
        public const string icon_no_connection = "\ue95a"; //No connection
        public const string icon_calculator = "\ue95b";
        /// <summary>
        /// This is the last value in the class. 0xE95C is 59740, which is 92 above 0xE900 (59648),
        /// so the class holds 93 constants in all.
        /// </summary>
        public const string icon_inventory = "\ue95c"; //Inventory
    }
}
