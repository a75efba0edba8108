// Jobs of the news area: news stream (J24), business calendar (J25), local events
// (J26), promotion returns (J28) and child-aid safe bags (J29), and the rules they rest on.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using ElroVo.PageModels.Restaurant;
using Talteto.Models.Enums;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>
    /// All tests here share the one AppSession of the "app" collection and run one after another,
    /// so each starts on whatever page the last test left; that is why they begin by signing in
    /// again through Dashboard or a helper that calls it.
    /// </summary>
    [Collection("app")]
    public class NewsEventsReturnsTests
    {
        readonly AppSession _app;
        public NewsEventsReturnsTests(AppSession app) => _app = app;

        /// <summary>
        /// Waits for the dashboard's model to be on top, takes the command from that live model,
        /// runs it on the main loop as a tap, then waits up to 20 seconds for a page whose model is
        /// a T and returns that model.
        /// </summary>
        static T Open<T>(Func<DashboardPageModel, ICommand> command, string restaurant = "1001") where T : class
        {
            AppSession.Tap(command(AppSession.WaitForPageModel<DashboardPageModel>()));
            return AppSession.WaitForPageModel<T>();
        }

        /// <summary>
        /// Resolves from the app's own container, so reads go through the same services and
        /// signed-in session the app itself uses.
        /// </summary>
        static TService Service<TService>() where TService : class => AppContainer.Resolve<TService>();

        /// <summary>Reads from the server through the app's service, off the main loop.</summary>
        static T Server<T>(Func<System.Threading.Tasks.Task<T>> read) => System.Threading.Tasks.Task.Run(read).Result;

        /// <summary>Polls on the test thread (for conditions that call the server).</summary>
        static bool Eventually(Func<bool> condition)
        {
            // Checks the condition before each 100 ms sleep, so a condition that is already true
            // returns at once; the deadline is fixed once, 20 seconds after the first call.
            for (var until = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < until; System.Threading.Thread.Sleep(100))
                if (condition()) return true;
            // Returning false rather than throwing leaves the failure to the caller's Assert.True.
            return false;
        }

        /// <summary>
        /// The invariant culture keeps the typed date in the same four-digit-year, two-digit month
        /// and day form on any machine, matching what the date entries are fed.
        /// </summary>
        static string Day(DateTime d) => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>Answers the open question with its first option (the accept button).</summary>
        static void Accept()
        {
            // Nothing is answered until at least one dialog is open on the text screen.
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.OpenDialogs > 0), HeadlessHost.Screen.Text);
            var text = HeadlessHost.Screen.Text;
            // Takes the text after the last "answer: " prompt (8 is that prompt's length) up to
            // the line's end, then the part before the first " / ": for a prompt line "answer: Yes
            // / No" it answers "Yes".
            var options = text.Substring(text.LastIndexOf("answer: ", StringComparison.Ordinal) + 8).Split('\n')[0];
            AppSession.Screen("answer " + options.Split(" / ")[0].Trim());
        }

        /// <summary>
        /// Signs in afresh on 1001, opens the calendar and waits for the month's events before
        /// typing the day, then waits until the model holds that day and has stopped loading, so
        /// callers read that day's events only.
        /// </summary>
        EventsPageModel Calendar(DateTime day)
        {
            _app.Dashboard();
            var events = Open<EventsPageModel>(d => d.OpenEventsCommand);
            Assert.True(AppSession.WaitFor(() => events.EventsForTheMonth.Any()), HeadlessHost.Screen.Text);
            // Entry 1 is the calendar's date entry on the text screen.
            AppSession.Screen("type 1 " + Day(day));
            Assert.True(AppSession.WaitFor(() => events.SelectedDate.Date == day.Date && !events.CalendarLoading), HeadlessHost.Screen.Text);
            return events;
        }

        /// <summary>
        /// Matches the event by its short description among the selected day's events and taps the
        /// first match; the detail page is returned only once its LocalEvent has loaded, so callers
        /// can read its fields straight away.
        /// </summary>
        EventDetailPageModel OpenLocalEvent(DateTime day, string title)
        {
            var events = Calendar(day);
            Assert.True(AppSession.WaitFor(() => events.FilteredDayEvents.Any(e => e.ShortDescription == title)), HeadlessHost.Screen.Text);
            AppSession.Tap(events.SelectDayEventCommand, events.FilteredDayEvents.First(e => e.ShortDescription == title));
            var detail = AppSession.WaitForPageModel<EventDetailPageModel>();
            Assert.True(AppSession.WaitFor(() => detail.LocalEvent != null), HeadlessHost.Screen.Text);
            return detail;
        }

        [Fact]
        public void J24_news_is_listed_filtered_read_and_marked_all_read()
        {
            _app.Dashboard();
            var news = Open<NewsStreamPageModel>(d => d.OpenNewsStreamCommand);
            Assert.True(AppSession.WaitFor(() => news.HasData), HeadlessHost.Screen.Text);
            Assert.Contains("New frozen fries supplier", HeadlessHost.Screen.Text);

            AppSession.Tap(news.OpenFilterCommand);
            var filter = AppSession.WaitForPageModel<NewsStreamFilterPageModel>();
            AppSession.Tap(filter.ToggleUrgentCommand);
            // Toggling only the urgent flag gives a filter count of 1.
            Assert.Equal(1, filter.FilterCount);
            AppSession.Tap(filter.SearchCommand);
            // Waits until the stream page is back on top as the same model instance and its
            // grouped items, flattened, are exactly the one urgent title.
            Assert.True(AppSession.WaitFor(() => AppSession.PageModel<NewsStreamPageModel>() == news
                && news.NewsItems.SelectMany(g => g).Select(i => i.ShortDescription).SequenceEqual(new[] { "Holiday delivery schedule" })), HeadlessHost.Screen.Text);

            // Item 601 is taken from the filter's item list, since the shown groups now hold only
            // the urgent item.
            var fries = news.Filter.NewsItems.First(i => i.StatContId == 601);
            AppSession.Tap(news.NewsItemSelectedCommand, fries);
            AppSession.WaitForPageModel<NewsStreamDetailsPageModel>();
            // The news body is rendered as web content, which the screen marks with "[web]".
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("[web] From next week the 9mm fries come from a new supplier")), HeadlessHost.Screen.Text);
            // Marking read happens on the server in its own time, so the read flag is polled off
            // the main loop; the service's dictionary values are flattened before item 601 is
            // picked.
            Assert.True(Eventually(() => Server(() => Service<INewsStreamService>().GetAllNewsItems(true)).SelectMany(m => m.Value).Single(i => i.StatContId == 601).IsRead));

            // 1002's news is still unread.
            _app.Dashboard(restaurant: "1002");
            news = Open<NewsStreamPageModel>(d => d.OpenNewsStreamCommand);
            // After signing in on 1002 its stream counts exactly one unread item.
            Assert.True(AppSession.WaitFor(() => news.TotalUnreadCount == 1), HeadlessHost.Screen.Text);
            AppSession.Tap(news.MarkAllAsReadCommand);
            Assert.True(AppSession.WaitFor(() => news.TotalUnreadCount == 0));
            // Every item the service now returns for 1002 must be read on the server, not only in
            // the page's counter.
            Assert.True(Eventually(() => Server(() => Service<INewsStreamService>().GetAllNewsItems(true)).SelectMany(m => m.Value).All(i => i.IsRead)));
        }

        [Fact]
        public void News_opened_offline_lists_the_news_cached_online()
        {
            _app.Dashboard();
            var news = Open<NewsStreamPageModel>(d => d.OpenNewsStreamCommand);
            // The first, online visit is what fills the cache the offline visit reads.
            Assert.True(AppSession.WaitFor(() => news.HasData), HeadlessHost.Screen.Text);
            // Going back to the signed-in start page lets the news command be tapped from the
            // dashboard again.
            HeadlessHost.Run(() => AppSession.App.SwitchToAuthenticatedPage());
            HeadlessHost.Run(() => Xamarin.Essentials.Connectivity.SetNetworkAccess(Xamarin.Essentials.NetworkAccess.None));
            try
            {
                news = Open<NewsStreamPageModel>(d => d.OpenNewsStreamCommand);
                Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("New frozen fries supplier")), HeadlessHost.Screen.Text);
            }
            finally
            {
                // Network access is restored even when an assertion fails, so the tests that
                // follow in the shared session stay online.
                HeadlessHost.Run(() => Xamarin.Essentials.Connectivity.SetNetworkAccess(Xamarin.Essentials.NetworkAccess.Internet));
            }
        }

        [Fact]
        public void J25_calendar_selects_a_week_and_day_and_opens_the_order_of_an_event()
        {
            _app.Dashboard();
            var first = Open<EventsPageModel>(d => d.OpenEventsCommand);
            Assert.True(AppSession.WaitFor(() => first.EventsForTheMonth.Any(e => e.Type == EventType.Order)), HeadlessHost.Screen.Text);
            // Picks an order in the future and a delivery after it, both from the month loaded by
            // this first visit.
            var order = first.EventsForTheMonth.First(e => e.Type == EventType.Order && e.EventDate > DateTime.Now);
            var delivery = first.EventsForTheMonth.First(e => e.Type == EventType.Delivery && e.EventDate > order.EventDate);

            // The week that starts on the delivery day, then the order's day within the loaded weeks.
            var events = Calendar(delivery.EventDate.Value.Date);
            Assert.Contains("Delivery", HeadlessHost.Screen.Text);
            // Set straight on the model; the order's day is expected to fall in the weeks already
            // loaded for the delivery's week.
            events.SelectedDate = order.EventDate.Value.Date;
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Order deadline")), HeadlessHost.Screen.Text);

            AppSession.Tap(events.SelectDayEventCommand, events.FilteredDayEvents.First(e => e.Type == EventType.Order));
            // The overlay shows the tapped event, which must offer the view-order action before
            // the command is run.
            Assert.True(AppSession.WaitFor(() => events.IsOverlayVisible && events.SelectedEvent.ShowViewOrder), HeadlessHost.Screen.Text);
            AppSession.Tap(events.ViewOrderDeliveriesCommand);
            var detail = AppSession.WaitForPageModel<CustomerOrderDetailPageModel>();
            // The order detail shows the order number.
            Assert.Contains("#100101", HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J26_a_local_event_is_created_through_the_wizard_edited_and_deleted()
        {
            // Ten days ahead is past the four-day limit, so the created event must show its edit
            // button.
            var day = DateTime.Today.AddDays(10);
            _app.Dashboard();
            var events = Open<EventsPageModel>(d => d.OpenEventsCommand);
            AppSession.Tap(events.AddCommand);
            AppSession.WaitForPageModel<EventWizardCreateEditPageModel>();
            // Each line is a screen command: "tap n" taps item n, "type n text" types into entry
            // n, and "tap NEXT" and the other words tap buttons by label; 20 typed into entry 3
            // becomes the "+ 20%" shown in the summary.
            foreach (var line in new[] { "tap 1", "type 1 Jazz night", "type 2 Live jazz on the square", "tap NEXT", "tap YES", "tap 1", "tap PLUS",
                "type 3 20", "tap NEXT", "type 1 " + Day(day), "type 2 " + Day(day), "tap NO", "tap NEXT" })
                AppSession.Screen(line);
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("+ 20%")), HeadlessHost.Screen.Text);
            AppSession.Screen("tap CREATE");
            AppSession.WaitForPageModel<EventsPageModel>();

            var detail = OpenLocalEvent(day, "Jazz night");
            // The server id is kept so the edit and the delete can be checked on the server later.
            var id = detail.LocalEvent.LocalEvent.LocalEventId.Value;
            Assert.True(detail.ShowEditButton);
            Assert.Contains("Live jazz on the square", HeadlessHost.Screen.Text);

            AppSession.Tap(detail.EditEventCommand);
            var wizard = AppSession.WaitForPageModel<EventWizardCreateEditPageModel>();
            // Waits until the wizard has loaded this event before the script runs, so the typed
            // title edits it rather than a new one.
            Assert.True(AppSession.WaitFor(() => wizard.LocalEventModel.EventId == id), HeadlessHost.Screen.Text);
            foreach (var line in new[] { "tap 1", "type 1 Jazz night late", "tap NEXT", "tap YES", "tap 1", "tap NEXT", "tap NEXT" })
                AppSession.Screen(line);
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Jazz night late")), HeadlessHost.Screen.Text);
            AppSession.Screen("tap EDIT");
            AppSession.WaitForPageModel<EventDetailPageModel>();
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Jazz night late")), HeadlessHost.Screen.Text);
            // The new title must also be stored on the server, read back through the app's service
            // off the main loop.
            Assert.Equal("Jazz night late", Server(() => Service<IEventsService>().GetLocalEvent(id)).LocalEvent.ShortDescr);

            AppSession.Tap(detail.SecondaryCommand);
            // Deleting asks first; Accept answers with its first option.
            Accept();
            AppSession.WaitForPageModel<EventsPageModel>();
            // The ?. makes both a null reply and a reply without a LocalEvent count as deleted.
            Assert.Null(Server(() => Service<IEventsService>().GetLocalEvent(id))?.LocalEvent);
        }

        [Fact]
        public void J28_a_promotion_return_gets_a_comment_pickup_date_line_quantity_and_unit_and_is_submitted()
        {
            var detail = OpenReturn("Winter burger");
            // PromoQuestClocid is converted to long for the service calls below.
            var id = Convert.ToInt64(detail.PromoDetails.PromoReturn.PromoQuestClocid);

            // Set on the main loop, as a bound editor would set it, before the save command is
            // run.
            HeadlessHost.Run(() => detail.PromoDetails.PromoReturn.UserComment = "Pick up at the back door");
            AppSession.Tap(detail.SaveDescriptionCommand);
            AppSession.Tap(detail.ChangePickupDateCommand);
            // The last offered pickup date is chosen, and the server is polled until its
            // ReqPickupDate equals it.
            var date = detail.PickupDates.Last();
            AppSession.Tap(detail.PickPickupDateCommand, date);
            AppSession.Tap(detail.SavePickupDateCommand);
            Assert.True(Eventually(() => Server(() => Service<IReturnsService>().GetReturnDetails(id)).PromoReturn.ReqPickupDate == date.PickupDate));

            AppSession.Tap(detail.ItemSelectedCommand, detail.ReturnProductLines.First());
            var line = AppSession.WaitForPageModel<ReturnsLineDetailPageModel>();
            // One decrease from the line's start gives 5.
            AppSession.Tap(line.DecreaseQuantityCommand);
            Assert.Equal(5, line.QuantityToChange);
            // The unit is set and then the change command run, the two steps a picker change
            // takes.
            HeadlessHost.Run(() => line.SelectedUom = "PC");
            AppSession.Tap(line.UomChangedCommand, "PC");
            AppSession.Tap(line.SaveQuantityCommand);
            AppSession.WaitForPageModel<ReturnsDetailPageModel>();
            var saved = Server(() => Service<IReturnsService>().GetReturnDetails(id));
            Assert.Equal("Pick up at the back door", saved.PromoReturn.UserComment);
            // The 5 chosen before the unit switch is stored as 452 PC.
            Assert.Equal(("PC", 452.0), (saved.PromoReturnLines.First().QtyUOMKey, saved.PromoReturnLines.First().QtyOrd.Value));

            // Submit is tapped only when it is offered and nothing is loading.
            Assert.True(AppSession.WaitFor(() => detail.SubmitAvailable && !detail.IsLoading), HeadlessHost.Screen.Text);
            AppSession.Tap(detail.SubmitReturnsCommand);
            AppSession.WaitForPageModel<ReturnsPageModel>();
            // A submitted return no longer has the OPEN state on the server.
            Assert.NotEqual("OPEN", Server(() => Service<IReturnsService>().GetReturnDetails(id)).PromoReturn.StateKey);
        }

        [Fact]
        public void J29_child_aid_safe_bags_are_added_by_scan_and_by_typing_and_removed()
        {
            var bags = OpenChildAid();
            // The seeded bag CA000123456 is listed before anything is added.
            Assert.True(AppSession.WaitFor(() => bags.Barcodes.Any(b => b.Barcode == "CA000123456")), HeadlessHost.Screen.Text);

            var scanner = OpenScanner(bags);
            // The scanner view reads text that is no existing file and has no slash as a typed
            // CODE_128 code, reported only while it is scanning and analysing.
            AppSession.Screen("type scanner CA000555001");
            // Switching to manual entry adds the second code by typing instead of by scan.
            AppSession.Tap(scanner.SwitchScannerTypeCommand, ScannerType.Manual);
            HeadlessHost.Run(() => scanner.ManualBarcode = "CA000555002");
            AppSession.Tap(scanner.ManualScanCommand);
            AppSession.Screen("back");
            AppSession.WaitForPageModel<ReturnsChildAidSafebagPageModel>();
            // Both codes must reach the server; Codes reads the server again on each call.
            Assert.True(Eventually(() => Codes().Contains("CA000555001") && Codes().Contains("CA000555002")));
            Assert.True(AppSession.WaitFor(() => bags.Barcodes.Any(b => b.Barcode == "CA000555002")), HeadlessHost.Screen.Text);

            // Removes the scanned bag from the list the page shows.
            AppSession.Tap(bags.RemoveBarcodeCommand, bags.Barcodes.First(b => b.Barcode == "CA000555001"));
            Assert.True(Eventually(() => !Codes().Contains("CA000555001")));
            Assert.True(AppSession.WaitFor(() => bags.Barcodes.All(b => b.Barcode != "CA000555001")));
        }

        ReturnsDetailPageModel OpenReturn(string name)
        {
            _app.Dashboard();
            var selector = Open<ReturnsSelectorPageModel>(d => d.OpenReturnsCommand);
            AppSession.Tap(selector.SelectItemCommand, selector.Functions.First(f => f.PageModel == typeof(ReturnsPageModel)));
            var returns = AppSession.WaitForPageModel<ReturnsPageModel>();
            Assert.True(AppSession.WaitFor(() => returns.Returns.Any(r => r.PromoReturnHeader.ShortDescr == name)), HeadlessHost.Screen.Text);
            AppSession.Tap(returns.ItemSelectedCommand, returns.Returns.First(r => r.PromoReturnHeader.ShortDescr == name));
            var detail = AppSession.WaitForPageModel<ReturnsDetailPageModel>();
            Assert.True(AppSession.WaitFor(() => detail.HasData && detail.HasPickupDates), HeadlessHost.Screen.Text);
            return detail;
        }

        /// <summary>
        /// Barcodes of all customer returns as the server holds them, read off the main loop.
        /// </summary>
        static string[] Codes() => Server(() => Service<ICustomerReturnService>().GetAllCustomerReturns()).Select(r => r.Barcode).ToArray();

        ReturnsChildAidSafebagPageModel OpenChildAid()
        {
            _app.Dashboard();
            var selector = Open<ReturnsSelectorPageModel>(d => d.OpenReturnsCommand);
            AppSession.Tap(selector.SelectItemCommand, selector.Functions.First(f => f.PageModel == typeof(ReturnsChildAidSafebagPageModel)));
            return AppSession.WaitForPageModel<ReturnsChildAidSafebagPageModel>();
        }

        static ScanCameraPageModel OpenScanner(ReturnsChildAidSafebagPageModel bags)
        {
            // Returns the scanner page's model once it is on top.
            AppSession.Tap(bags.OpenScannerCommand);
            return AppSession.WaitForPageModel<ScanCameraPageModel>();
        }

        [Fact]
        public void A_malformed_safe_bag_code_is_refused_and_not_listed()
        {
            var bags = OpenChildAid();
            var scanner = OpenScanner(bags);
            AppSession.Tap(scanner.SwitchScannerTypeCommand, ScannerType.Manual);
            // The code has a dash and a slash, which a valid bag code does not.
            HeadlessHost.Run(() => scanner.ManualBarcode = "CA-000/77");
            AppSession.Tap(scanner.ManualScanCommand);
            AppSession.Screen("back");
            AppSession.WaitForPageModel<ReturnsChildAidSafebagPageModel>();
            // Checks are made only after the page has stopped being busy, so a late reload cannot
            // hide an added code.
            Assert.True(AppSession.WaitFor(() => !bags.IsBusy), HeadlessHost.Screen.Text);
            Assert.DoesNotContain(Codes(), c => c.Contains("77"));
            Assert.DoesNotContain(bags.Barcodes, b => b.Barcode.Contains("77"));
            // The seeded bag is still shown, so the list was reloaded rather than emptied.
            Assert.Contains("CA000123456", HeadlessHost.Screen.Text);
        }

        [Fact]
        public void A_local_event_can_be_edited_only_more_than_four_days_ahead()
        {
            // The market is 2 days ahead, the marathon 5 days ahead (seed).
            Assert.False(OpenLocalEvent(DateTime.Today.AddDays(2), "Street market").ShowEditButton);
            // Each call signs in afresh through Calendar; 5 days is past the four-day limit, 2
            // days is not.
            Assert.True(OpenLocalEvent(DateTime.Today.AddDays(5), "City marathon").ShowEditButton);
        }

        [Fact]
        public void A_local_event_cannot_be_edited_without_the_add_local_event_permission()
        {
            // On 1002 this user lacks the add-local-event permission.
            _app.Dashboard(AppSession.Anna, "1002");
            try
            {
                var events = Open<EventsPageModel>(d => d.OpenEventsCommand);
                // Without the permission the calendar offers no add action either.
                Assert.False(events.CanAddLocalEvent);
                Assert.True(AppSession.WaitFor(() => events.EventsForTheMonth.Any(e => e.ShortDescription == "Jazz festival")), HeadlessHost.Screen.Text);
                // Tapped from the month's list, so no day has to be typed first.
                AppSession.Tap(events.SelectDayEventCommand, events.EventsForTheMonth.First(e => e.ShortDescription == "Jazz festival"));
                var detail = AppSession.WaitForPageModel<EventDetailPageModel>();
                Assert.True(AppSession.WaitFor(() => detail.LocalEvent != null));
                Assert.False(detail.ShowEditButton);
            }
            finally { _app.Dashboard(AppSession.Anna, "1001"); }
        }

        [Fact]
        public void A_return_line_quantity_stays_within_its_bounds_and_a_unit_switch_is_clamped()
        {
            var detail = OpenReturn("Winter wrap");
            var stored = detail.ReturnProductLines.First();
            AppSession.Tap(detail.ItemSelectedCommand, stored);
            var line = AppSession.WaitForPageModel<ReturnsLineDetailPageModel>();
            Assert.True(line.HasSwitchPermission);

            // Forecast 5 CS with MinQtyOrd 0 % and MaxQtyOrd 6 %: at least 5, and 5 is already past the cap.
            AppSession.Tap(line.IncreaseQuantityCommand);
            // The plus step leaves the stored quantity as it is, since 5 is already past the cap.
            Assert.Equal((int)stored.QtyOrd.Value, line.QuantityToChange);
            AppSession.Tap(line.ManualChangeQuantityCommand, Tuple.Create(7, (object)null));
            AppSession.Tap(line.DecreaseQuantityCommand);
            AppSession.Tap(line.DecreaseQuantityCommand);
            AppSession.Tap(line.DecreaseQuantityCommand);
            // Three decreases after typing 7 stop at the floor of 5.
            Assert.Equal(5, line.QuantityToChange);
            AppSession.Tap(line.ManualChangeQuantityCommand, Tuple.Create(-1, (object)null));
            // A typed -1 is refused and the quantity stays 5.
            Assert.Equal(5, line.QuantityToChange);

            // 5 CS is 480 PC, clamped to the cap in PC (94 % of 480, rounded up); back to the stored unit restores the stored quantity.
            AppSession.Tap(line.UomChangedCommand, "PC");
            // 480 × 0.94 = 451.2, rounded up to 452.
            Assert.Equal(452, line.QuantityToChange);
            AppSession.Tap(line.UomChangedCommand, stored.QtyUOMKey);
            Assert.Equal((int)stored.QtyOrd.Value, line.QuantityToChange);
        }
    }
}
