/*
 * Drives the orders-and-deliveries part of the app through its page models in a headless host,
 * checking both what the pages hold and, through the app's own services, what the server stores.
 * Each flow starts at the dashboard: Timeline opens the orders-and-deliveries list,
 * OpenOrderHeader goes from there to an order group and one of its orders, and OpenDelivery and
 * OpenCheck go to a delivery and its check. Tests share the AppSession fixture of the "app"
 * collection, so state left by one test is where the next one starts; each helper therefore
 * reopens the dashboard first. The static import of AppSession lets Tap, WaitFor, Screen and
 * PageModel be called without a prefix.
 */
using System;
using System.Linq;
using ElroVo.Helpers;
using ElroVo.PageModels.Restaurant;
using ElroVo.PageModels.Restaurant.DeliveryCheck;
using ElroVo.ViewModels;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static ElroVo.Tests.AppSession;

namespace ElroVo.Tests
{
    /// <summary>Orders and deliveries: timeline, customer and distribution orders, deliveries, delivery check, summary.</summary>
    [Collection("app")]
    public class OrdersTests
    {
        /// <summary>
        /// The shared session, used only to reopen the dashboard for a user and restaurant.
        /// </summary>
        readonly AppSession _app;
        public OrdersTests(AppSession app) => _app = app;

        // ---- the way a user gets there

        OrdersDeliveriesPageModel Timeline(string restaurant = "1001")
        {
            // Always signs in as the same AppSession user, on the given restaurant, so the
            // starting page is known.
            _app.Dashboard(Anna, restaurant);
            Tap(PageModel<DashboardPageModel>().OpenDeliveriesCommand);
            var timeline = WaitForPageModel<OrdersDeliveriesPageModel>();
            // Waits for at least one order and for the history load to end, so callers can pick an
            // order and look in DeliveriesHistory at once.
            Assert.True(WaitFor(() => timeline.GroupedOrdersDeliveries.SelectMany(g => g).OfType<Order>().Any() && !timeline.IsLoadingHistory), HeadlessHost.Screen.Text);
            return timeline;
        }

        OrderHeader OpenOrderHeader(string type, string restaurant)
        {
            var timeline = Timeline(restaurant);
            // Opens the first order group that holds a header of the given type, then that header
            // on the group page. It returns the header only; callers wait for the detail page
            // model of that order type.
            Tap(timeline.OpenOrderDeliveryCommand, timeline.GroupedOrdersDeliveries.SelectMany(g => g).OfType<Order>().First(o => o.OrderHeaders.Any(h => h.OrderType == type)));
            var header = WaitForPageModel<OrderHeaderPageModel>().Order.OrderHeaders.First(h => h.OrderType == type);
            Tap(PageModel<OrderHeaderPageModel>().OpenOrderCommand, header);
            return header;
        }

        CustomerOrderDetailPageModel OpenCustomerOrder(string restaurant = "1001")
        {
            // "CUSTORD" selects the customer order of the group. Callers wait until the order and
            // its display groups are loaded, since tests read lines straight away.
            OpenOrderHeader("CUSTORD", restaurant);
            var order = WaitForPageModel<CustomerOrderDetailPageModel>();
            Assert.True(WaitFor(() => order.Order != null && order.DisplayGroups.Count > 0), HeadlessHost.Screen.Text);
            return order;
        }

        DistributionOrderDetailPageModel OpenDistributionOrder()
        {
            // Always restaurant 1001, whose first group holds a "DISTORD" header.
            OpenOrderHeader("DISTORD", "1001");
            var order = WaitForPageModel<DistributionOrderDetailPageModel>();
            Assert.True(WaitFor(() => order.Order != null && order.DisplayGroups.Count > 0), HeadlessHost.Screen.Text);
            return order;
        }

        DeliveryGroupPageModel OpenDelivery(string key, string restaurant = "1001")
        {
            var timeline = Timeline(restaurant);
            // A delivery may be in the current list or in the history, so both are searched. Find
            // runs again on every poll and for the tap, so it sees the lists as they are when the
            // tap happens.
            Delivery Find() => timeline.GroupedOrdersDeliveries.SelectMany(g => g).OfType<Delivery>().Concat(timeline.DeliveriesHistory).FirstOrDefault(d => d.DeliveryKey == key);
            Assert.True(WaitFor(() => Find() != null), HeadlessHost.Screen.Text);
            Tap(timeline.OpenOrderDeliveryCommand, Find());
            var group = WaitForPageModel<DeliveryGroupPageModel>();
            // Confirms the group page opened the requested delivery and not another one.
            Assert.Equal(key, group.Delivery.DeliveryKey);
            return group;
        }

        DeliveryCheckPageModel OpenCheck(string key, string restaurant)
        {
            Tap(OpenDelivery(key, restaurant).CheckDeliveryCommand);
            // The first check can show an onboarding page before the check list; either page
            // counts as arrived, and the onboarding is closed if it came up.
            Assert.True(WaitFor(() => PageModel<DeliveryOnboardingPageModel>() != null || PageModel<DeliveryCheckPageModel>() != null), HeadlessHost.Screen.Text);
            if (PageModel<DeliveryOnboardingPageModel>() is DeliveryOnboardingPageModel onboarding)
                Tap(onboarding.CloseDeliveryOnboardingCommand);
            var check = WaitForPageModel<DeliveryCheckPageModel>();
            // Waits until the check list has any line in any of its three sections.
            Assert.True(WaitFor(() => check.DeliveryCheckList != null && check.DeliveryCheckList.CheckList.Concat(check.DeliveryCheckList.DoneList).Concat(check.DeliveryCheckList.IssuesList).Any()), HeadlessHost.Screen.Text);
            return check;
        }

        /// <summary>
        /// Returns null when no line has that product key; J11 waits on that to see a newly added
        /// line. Tests call it again after each change instead of keeping the line, so they read
        /// whichever line object the page holds now.
        /// </summary>
        static CustomerOrderLineViewModel CustomerLine(CustomerOrderDetailPageModel order, string suKey) =>
            order.Order.DisplayGroups.SelectMany(g => g.OrderLines).FirstOrDefault(l => l.Product.SuKey == suKey);

        /// <summary>The order as the server holds it now, read through the app's order service.</summary>
        static OrderDetail ServerOrder(string type, string id, string group) =>
            System.Threading.Tasks.Task.Run(() => AppContainer.Resolve<IOrderService>().GetSingleOrder(type, id, group)).Result;

        /// <summary>
        /// Adds up the counts of the zone groups, giving the number of lines in one section.
        /// </summary>
        static int Count(System.Collections.Generic.IEnumerable<ElroVo.ViewModels.DeliveryCheck.TemperatureZoneGroup> groups) => groups.Sum(g => g.Count);

        static void AnswerDialog(string answer)
        {
            // The screen text shows "--- dialog ---" while a dialog is open; the answer is sent
            // only after it appears.
            Assert.True(WaitFor(() => HeadlessHost.Screen.Text.Contains("--- dialog ---")), HeadlessHost.Screen.Text);
            Screen("answer " + answer);
        }

        // ---- one test per job

        [Fact]
        public void J10_timeline_shows_current_and_history_and_opens_an_order_group_and_a_delivery()
        {
            // The seed puts DD-7001 in the current list as InDelivery and DD-6901 in the history.
            // Order group CO-5001 holds one customer and one distribution order, shown together as
            // "#5001 + #DO-5004". Delivery DD-7001 covers order groups C and F.
            var timeline = Timeline();
            var current = timeline.GroupedOrdersDeliveries.SelectMany(g => g).ToList();
            Assert.Equal(OrderDeliveryGroup.InDelivery, current.OfType<Delivery>().Single(d => d.DeliveryKey == "DD-7001").Group);
            Assert.True(WaitFor(() => timeline.DeliveriesHistory.Any(d => d.DeliveryKey == "DD-6901")));
            Assert.Contains("In delivery", HeadlessHost.Screen.Text);

            Tap(timeline.OpenOrderDeliveryCommand, current.OfType<Order>().First(o => o.OrderHeaders.Any(h => h.OrderKey == "CO-5001")));
            var header = WaitForPageModel<OrderHeaderPageModel>();
            // Sorted, so the order of the headers on the group page does not matter.
            Assert.Equal(new[] { "CUSTORD", "DISTORD" }, header.Order.OrderHeaders.Select(h => h.OrderType).OrderBy(t => t));
            Assert.Contains("#5001 + #DO-5004", HeadlessHost.Screen.Text);
            Tap(header.OpenOrderCommand, header.Order.OrderHeaders.Single(h => h.OrderType == "DISTORD"));
            WaitForPageModel<DistributionOrderDetailPageModel>();

            var delivery = OpenDelivery("DD-7001");
            Assert.Equal(new[] { "C", "F" }, delivery.Delivery.OrderGroups.Select(g => g.CustomerOrderGroupKey).OrderBy(k => k));
        }

        [Fact]
        public void J11_customer_order_filter_change_quantities_add_a_product_line_log_and_confirm()
        {
            // Filters the order to the FRIES group, then changes product 100101 by +1, −1 and a
            // typed start+2, waiting up to 10 for each change to settle. The server must then hold
            // start+2, and the line's change log must list at least the three changes. A product
            // added from the candidates leaves that list and joins the order, and confirming with
            // "Yes" sets the server state to "CONFIRMED".
            var order = OpenCustomerOrder();
            Tap(order.OpenFilterCommand);
            var filter = WaitForPageModel<CustomerOrderDetailFilterPageModel>();
            Assert.True(WaitFor(() => filter.DisplayGroups.Count == 2));
            Tap(filter.ToggleMaterialGroupCommand, filter.DisplayGroups.Single(g => g.Id == "FRIES"));
            Assert.Equal(1, filter.FilterCount);
            Tap(filter.SearchCommand);
            WaitForPageModel<CustomerOrderDetailPageModel>();
            Assert.Equal(new[] { "FRIES" }, order.DisplayGroups.Select(g => g.Key));

            var beef = CustomerLine(order, "100101");
            var start = beef.OriginalQuantity;
            Tap(order.AddQuantityCommand, beef);
            Assert.True(WaitFor(() => CustomerLine(order, "100101").OriginalQuantity == start + 1, 10));
            Tap(order.RemoveQuantityCommand, CustomerLine(order, "100101"));
            Assert.True(WaitFor(() => CustomerLine(order, "100101").OriginalQuantity == start, 10));
            Tap(order.ManualChangeCommand, Tuple.Create(start + 2, (object)CustomerLine(order, "100101")));
            Assert.True(WaitFor(() => CustomerLine(order, "100101").OriginalQuantity == start + 2, 10));
            var held = ServerOrder("CUSTORD", order.Order.OrderId, order.Order.CustomerOrderGroupKey);
            Assert.Equal(start + 2, held.DisplayGroups.SelectMany(g => g.OrderLines).Single(l => l.Product.SuKey == "100101").CustomerOrderLine.QtyCloc);

            Tap(order.OrderLineSelectedCommand, CustomerLine(order, "100101"));
            var lineDetail = WaitForPageModel<CustomerOrderLineDetailPageModel>();
            Assert.True(WaitFor(() => lineDetail.ChangeLog.Count >= 3), HeadlessHost.Screen.Text);
            Tap(lineDetail.BackCommand);
            WaitForPageModel<CustomerOrderDetailPageModel>();

            Tap(order.AddProductCommand);
            var add = WaitForPageModel<CustomerOrderAddProductPageModel>();
            Assert.True(WaitFor(() => add.Products.Any(p => p.SuKey == "100102")), HeadlessHost.Screen.Text);
            Tap(add.PickProductCommand, add.Products.First(p => p.SuKey == "100102"));
            var addDetail = WaitForPageModel<CustomerOrderAddProductDetailPageModel>();
            Tap(addDetail.AddToOrderCommand);
            // A product that was added must drop out of the candidate list while the add page is
            // still current.
            Assert.True(WaitFor(() => PageModel<CustomerOrderAddProductPageModel>() != null && add.Products.All(p => p.SuKey != "100102")), HeadlessHost.Screen.Text);
            Tap(add.BackCommand);
            WaitForPageModel<CustomerOrderDetailPageModel>();
            Assert.True(WaitFor(() => CustomerLine(order, "100102") != null), HeadlessHost.Screen.Text);

            Assert.True(order.HasConfirmOrderPermission);
            Tap(order.ConfirmOrderCommand);
            AnswerDialog("Yes");
            WaitForPageModel<OrdersDeliveriesPageModel>();
            Assert.Equal("CONFIRMED", ServerOrder("CUSTORD", "5001", "F").OrderHeader.StateKey);
        }

        [Fact]
        public void J11_a_step_whose_wait_a_typed_quantity_cancels_leaves_back_free()
        {
            // The add and the typed quantity run in one UI-loop step, so the typed value arrives
            // while the add is still pending. Back must still leave the page afterwards.
            var order = OpenCustomerOrder("1002");
            var start = CustomerLine(order, "100102").OriginalQuantity;
            HeadlessHost.Run(() =>
            {
                order.AddQuantityCommand.Execute(CustomerLine(order, "100102"));
                order.ManualChangeCommand.Execute(Tuple.Create(start, (object)CustomerLine(order, "100102")));
            });
            Tap(order.BackCommand);
            WaitForPageModel<OrderHeaderPageModel>();
        }

        [Fact]
        public void J11_confirming_is_refused_without_the_confirm_permission()
        {
            // On 1002 the user lacks the confirm permission; tapping confirm must open no dialog
            // within 2, keep the same page and leave order 5101 "OPEN" on the server.
            var order = OpenCustomerOrder("1002");
            Assert.False(order.HasConfirmOrderPermission);
            Tap(order.ConfirmOrderCommand);
            Assert.False(WaitFor(() => HeadlessHost.Screen.Text.Contains("--- dialog ---"), 2));
            Assert.Same(order, PageModel<CustomerOrderDetailPageModel>());
            Assert.Equal("OPEN", ServerOrder("CUSTORD", "5101", "F").OrderHeader.StateKey);
        }

        [Fact]
        public void J12_distribution_order_filter_change_a_quantity_and_add_a_candidate_line()
        {
            // Raises the RevisedAmount of product 200101 by one and checks it on the server, for
            // distribution order 5004 in group C. It then filters to the VEG group and adds
            // candidate 200102, which must leave the candidates and appear in the order.
            var order = OpenDistributionOrder();
            var cheddar = order.Order.DisplayGroups.SelectMany(g => g.OrderLines).Single(l => l.Product.SuKey == "200101");
            var start = cheddar.RevisedAmount;
            Tap(order.AddQuantityCommand, cheddar);
            Assert.True(WaitFor(() => ServerOrder("DISTORD", "5004", "C").DisplayGroups.SelectMany(g => g.OrderLines)
                .Single(l => l.Product.SuKey == "200101").DistributionOrderLine.RevisedAmount == start + 1, 10));

            Tap(order.OpenFilterCommand);
            var filter = WaitForPageModel<DistributionOrderDetailFilterPageModel>();
            Assert.True(WaitFor(() => filter.DisplayGroups.Count == 2));
            Tap(filter.ToggleMaterialGroupCommand, filter.DisplayGroups.Single(g => g.Id == "VEG"));
            Tap(filter.SearchCommand);
            WaitForPageModel<DistributionOrderDetailPageModel>();
            Assert.Equal(new[] { "VEG" }, order.DisplayGroups.Select(g => g.Key));

            Tap(order.AddProductCommand);
            var add = WaitForPageModel<DistributionOrderAddProductPageModel>();
            Assert.True(WaitFor(() => add.Products.Any(p => p.SuKey == "200102")), HeadlessHost.Screen.Text);
            Tap(add.PickProductCommand, add.Products.First(p => p.SuKey == "200102"));
            var addDetail = WaitForPageModel<DistributionOrderAddProductDetailPageModel>();
            Tap(addDetail.AddToOrderCommand);
            Assert.True(WaitFor(() => PageModel<DistributionOrderAddProductPageModel>() != null && add.Products.All(p => p.SuKey != "200102")), HeadlessHost.Screen.Text);
            Tap(add.BackCommand);
            WaitForPageModel<DistributionOrderDetailPageModel>();
            Assert.True(WaitFor(() => order.Order.DisplayGroups.SelectMany(g => g.OrderLines).Any(l => l.Product.SuKey == "200102")), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J13_delivery_group_shows_blocked_products_and_an_accepted_delivery_becomes_closed()
        {
            // Product 200102 is listed as blocked on DD-7001, and its overlay shows the product
            // name until closed. Delivery DD-7102 on 1002 is checked first, since acceptance
            // follows the check; after acceptance it must appear in the history as Delivered.
            var group = OpenDelivery("DD-7001");
            Assert.True(WaitFor(() => group.HasBlockedProducts));
            Assert.Contains(group.BlockedProducts, b => b.SuKey == "200102");
            Screen("tap Blocked products");
            Assert.True(WaitFor(() => group.IsOverlayVisible && HeadlessHost.Screen.Text.Contains("Whole milk 1 l")), HeadlessHost.Screen.Text);
            Screen("tap Close");
            Assert.True(WaitFor(() => !group.IsOverlayVisible));

            // Checked first, then accepted from the same page.
            OpenCheck("DD-7102", "1002");
            Screen("tap Mark all done");
            Screen("tap Complete");
            Screen("tap Back");
            group = WaitForPageModel<DeliveryGroupPageModel>();
            Screen("tap Accept");
            Assert.True(WaitFor(() => group.IsOverlayVisible), HeadlessHost.Screen.Text);
            // The pop-up's Accept, below the page's own.
            Screen("tap " + System.Text.RegularExpressions.Regex.Matches(HeadlessHost.Screen.Text, @"\[(\d+)\] \(Accept\)").Last().Groups[1].Value);
            var timeline = WaitForPageModel<OrdersDeliveriesPageModel>();
            Assert.True(WaitFor(() => timeline.DeliveriesHistory.Any(d => d.DeliveryKey == "DD-7102")), HeadlessHost.Screen.Text);
            Assert.Equal(OrderDeliveryGroup.Delivered, timeline.DeliveriesHistory.Single(d => d.DeliveryKey == "DD-7102").Group);
        }

        [Fact]
        public void J14_delivery_detail_corrects_a_delivered_quantity_then_starts_and_cancels_a_line_claim()
        {
            // OneShort opens one order group of the delivery, lowers the delivered cases of one
            // product by one through the change panel and saves; the line must then need a claim.
            // For cheddar a claim draft is saved through the wizard and the line shows "DRAFT".
            // For fries a claim is started and cancelled, which must leave the line locked.
            var group = OpenDelivery("DD-7001");
            (DeliveryDetailPageModel, DeliveryLine) OneShort(string orderGroup, string suKey)
            {
                Tap(group.OpenDeliveryCommand, group.Delivery.OrderGroups.Single(g => g.CustomerOrderGroupKey == orderGroup));
                var page = WaitForPageModel<DeliveryDetailPageModel>();
                Assert.True(WaitFor(() => page.DisplayGroups.Count > 0), HeadlessHost.Screen.Text);
                DeliveryLine Line() => page.DisplayGroups.SelectMany(g => g).Single(l => l.Product.SuKey == suKey);
                var delivered = Line().DeliveredCases.Value;
                Tap(page.ChangeQuantityCommand, Line());
                Tap(page.RemoveQuantityCommand);
                Tap(page.SaveNewQuantityCommand);
                Assert.True(WaitFor(() => Line().DeliveredCases == delivered - 1), HeadlessHost.Screen.Text);
                Assert.True(Line().NeedsClaim);
                return (page, Line());
            }

            var (detail, cheddar) = OneShort("C", "200101");
            Tap(detail.StartClaimCommand, cheddar);
            Assert.True(detail.IsOverlayVisible);
            Tap(detail.StartClaimWizardCommand);
            WaitForPageModel<PickClaimTypePageModel>();
            Screen("tap Quality");
            Screen("tap Damaged product");
            var wizard = WaitForPageModel<ClaimWizardCreatePageModel>();
            // The wizard must not ask for the delivery, which the line already gives.
            Assert.DoesNotContain("DELIVERY", HeadlessHost.Screen.Text);   // the line gives delivery and quantity
            Tap(wizard.SecondaryCommand);
            Screen("tap SAVE DRAFT");
            WaitForPageModel<DeliveryDetailPageModel>();
            // Single() also asserts that group C shows just this one line.
            Assert.True(WaitFor(() => detail.DisplayGroups.SelectMany(g => g).Single().CustomerClaimStateKey == "DRAFT"), HeadlessHost.Screen.Text);

            Screen("back");
            WaitForPageModel<DeliveryGroupPageModel>();
            var (frozen, fries) = OneShort("F", "100201");
            Tap(frozen.StartClaimCommand, fries);
            Tap(frozen.CancelClaimCommand);
            Assert.True(WaitFor(() => frozen.DisplayGroups.SelectMany(g => g).Single(l => l.Product.SuKey == "100201").IsLocked), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J15_delivery_check_swipes_filters_scans_a_pallet_and_completes()
        {
            // The seeded check has three lines. One swipe left and one menu choice give one line
            // in each section. A filter on zone F hides the remaining check line, and toggling F
            // again clears the filter. Scanning the cheddar pallet's SSCC filters to that one
            // line, its quantity is typed as 2, and completing with lines still to check asks
            // first. Continue anyway makes the page read-only and the server must report the
            // delivery completed.
            var check = OpenCheck("DD-7001", "1001");
            Assert.True(Settings.IsDeliveryCheckOnboardingShown);
            var lines = check.DeliveryCheckList.CheckList.SelectMany(g => g).ToList();
            Assert.Equal(3, lines.Count);
            Tap(check.SwipeLeftCommand, lines.Single(l => l.DeliveryLine.Product.SuKey == "100101"));
            Tap(check.ShowProductMenuCommand, lines.Single(l => l.DeliveryLine.Product.SuKey == "100201"));
            Screen("tap Issues");
            Assert.Equal((1, 1, 1), (Count(check.DeliveryCheckList.CheckList), Count(check.DeliveryCheckList.DoneList), Count(check.DeliveryCheckList.IssuesList)));

            Tap(check.OpenFilterCommand, DeliveryCheckType.Check);
            var filter = WaitForPageModel<DeliveryCheckFilterPageModel>();
            Tap(filter.ToggleTemperatureZoneCommand, filter.Filter.CheckFilter.TempZones.Single(z => z.Key == "F"));
            Tap(filter.SearchCommand);
            WaitForPageModel<DeliveryCheckPageModel>();
            Assert.Empty(check.FilteredDeliveryCheckList.CheckList.SelectMany(g => g));
            Tap(check.OpenFilterCommand, DeliveryCheckType.Check);
            filter = WaitForPageModel<DeliveryCheckFilterPageModel>();
            Tap(filter.ToggleTemperatureZoneCommand, filter.Filter.CheckFilter.TempZones.Single(z => z.Key == "F"));
            Tap(filter.SearchCommand);
            WaitForPageModel<DeliveryCheckPageModel>();

            var cheddar = lines.Single(l => l.DeliveryLine.Product.SuKey == "200101");
            Tap(check.OpenCameraCommand);
            WaitForPageModel<ScanCameraPageModel>();
            Screen("type scanner " + cheddar.Sscc);
            WaitForPageModel<DeliveryCheckPageModel>();
            Assert.Equal(new[] { cheddar.Sscc }, check.Filter.CheckFilter.FilteredSSCCs);
            Assert.Same(cheddar, check.FilteredDeliveryCheckList.CheckList.SelectMany(g => g).Single());

            // The quantity panel takes a typed quantity.
            Tap(check.AdjustQuantityCommand, cheddar);
            // Finds the number of the entry whose current value is 3, and types 2 into it.
            Screen("type " + System.Text.RegularExpressions.Regex.Match(HeadlessHost.Screen.Text, @"\[(\d+)\] Entry """": 3").Groups[1].Value + " 2");
            Screen("tap Confirm");
            Assert.True(WaitFor(() => check.DeliveryCheckList.CheckList.Concat(check.DeliveryCheckList.DoneList).Concat(check.DeliveryCheckList.IssuesList)
                .SelectMany(g => g).Single(l => l.DeliveryLine.Product.SuKey == "200101").DeliveryLine.DeliveredCases == 2), HeadlessHost.Screen.Text);

            Screen("tap Complete");
            Assert.True(WaitFor(() => HeadlessHost.Screen.Text.Contains("Continue anyway")), HeadlessHost.Screen.Text);
            // The warning must quote the number of lines still in the check section.
            Assert.Contains($"Products still to check: {Count(check.DeliveryCheckList.CheckList)}.", HeadlessHost.Screen.Text);
            Assert.False(check.ReadOnlyMode);
            Screen("tap Continue anyway");
            Assert.True(WaitFor(() => check.ReadOnlyMode && HeadlessHost.Screen.Text.Contains("Completed")), HeadlessHost.Screen.Text);
            var checks = AppContainer.Resolve<Talteto.Shared.Services.Interfaces.IDeliveryCheckService>();
            // Completion on the server is keyed by the delivery date and polled until it reports
            // true.
            Assert.True(WaitFor(() => System.Threading.Tasks.Task.Run(() => checks.IsDeliveryAlreadyCompleted(check.Delivery.DeliveryDate.Value)).Result), "the server did not take the check");
        }

        [Fact]
        public void J16_summary_of_a_closed_delivery()
        {
            var timeline = Timeline();
            Screen("tap Delivery history");
            Assert.True(WaitFor(() => timeline.DeliveriesHistory.Any(d => d.DeliveryKey == "DD-6901") && HeadlessHost.Screen.Text.Contains("Delivered")), HeadlessHost.Screen.Text);
            Screen("tap 3"); // the history's one delivery, below the two tab headers
            Assert.Equal("DD-6901", WaitForPageModel<DeliveryGroupPageModel>().Delivery.DeliveryKey);
            Screen("tap Summary");
            var summary = WaitForPageModel<DeliverySummaryPageModel>();
            // The summary must name the delivery and the user who handled it.
            Assert.True(WaitFor(() => summary.SummaryAvailable), HeadlessHost.Screen.Text);
            Assert.Contains("DD-6901", HeadlessHost.Screen.Text);
            Assert.Contains(Anna, HeadlessHost.Screen.Text);
        }

        // ---- the rules these rest on

        [Fact]
        public void A_quantity_the_server_refuses_rolls_back_and_the_maximum_caps_the_plus_button()
        {
            // On 1002, typing 31 for product 100102 is refused by the server; after the dialog the
            // line returns to its start quantity. 30 is taken, and plus at 30 stays at 30, so 30
            // is the maximum. The last step puts the start quantity back on the server, since
            // other tests read order 5101 too.
            var order = OpenCustomerOrder("1002");
            var nuggets = CustomerLine(order, "100102");
            var start = nuggets.OriginalQuantity;

            Tap(order.ManualChangeCommand, Tuple.Create(31, (object)nuggets));
            AnswerDialog("OK");
            Assert.Equal(start, CustomerLine(order, "100102").QuantityToOrder);

            Tap(order.ManualChangeCommand, Tuple.Create(30, (object)CustomerLine(order, "100102")));
            Assert.True(WaitFor(() => CustomerLine(order, "100102").OriginalQuantity == 30, 10));
            Tap(order.AddQuantityCommand, CustomerLine(order, "100102"));
            Assert.Equal(30, CustomerLine(order, "100102").QuantityToOrder);

            Tap(order.ManualChangeCommand, Tuple.Create(start, (object)CustomerLine(order, "100102")));
            Assert.True(WaitFor(() => ServerOrder("CUSTORD", "5101", "F").DisplayGroups.SelectMany(g => g.OrderLines).Single().CustomerOrderLine.QtyCloc == start, 10));
        }

        [Fact]
        public void Swipes_move_a_check_line_one_section_and_completion_is_ready_only_with_nothing_left_to_check()
        {
            var check = OpenCheck("DD-7101", "1002");
            var line = check.DeliveryCheckList.CheckList.Concat(check.DeliveryCheckList.DoneList).Concat(check.DeliveryCheckList.IssuesList).SelectMany(g => g).Single();
            // Runs on the UI loop and waits, so the line is in the check section before the swipes
            // begin.
            HeadlessHost.RunAndWait(() => check.MarkAs(line, DeliveryCheckType.Check));
            Assert.False(check.ReadyToComplete);

            // Each swipe moves the line one section: left goes from Check to Done, right from Done
            // to Check and from Check to Issue. ReadyToComplete holds only while nothing is left
            // to check. MarkAllDone then moves the one check line to Done.
            Tap(check.SwipeLeftCommand, line);
            Assert.Equal(DeliveryCheckType.Done, line.DeliveryCheckType);
            Assert.Single(check.DeliveryCheckList.DoneList.SelectMany(g => g));
            Assert.True(check.ReadyToComplete);
            Assert.False(check.IssuesLeftInCheck);

            Tap(check.SwipeRightCommand, line);
            Assert.Equal(DeliveryCheckType.Check, line.DeliveryCheckType);
            Tap(check.SwipeRightCommand, line);
            Assert.Equal(DeliveryCheckType.Issue, line.DeliveryCheckType);
            Assert.Empty(check.DeliveryCheckList.CheckList);
            Assert.True(check.IssuesLeftInCheck);

            HeadlessHost.RunAndWait(() => check.MarkAs(line, DeliveryCheckType.Check));
            Tap(check.MarkAllDoneCommand);
            Assert.True(WaitFor(() => check.ReadyToComplete));
            Assert.Equal(DeliveryCheckType.Done, line.DeliveryCheckType);
        }

        [Theory]
        [InlineData(30, TimerState._24)]
        [InlineData(20, TimerState._18)]
        [InlineData(13, TimerState._12)]
        [InlineData(7, TimerState._6)]
        [InlineData(2, TimerState._0)]
        [InlineData(-1, TimerState._0)]
        public void The_order_cut_off_countdown_colours_by_hours_left(double hoursLeft, TimerState expected)
        {
            // The order time is now plus the given hours, so each row tests one band of the
            // countdown, for example 13 hours gives _12 and 7 gives _6. An order whose time has
            // passed (−1) gets the same _0 as 2 hours left.
            Assert.Equal(expected, new CustomerOrderDetailViewModel { OrderDate = DateTime.Now.AddHours(hoursLeft) }.TimerState);
        }
    }
}
