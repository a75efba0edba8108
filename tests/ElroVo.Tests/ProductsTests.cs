/*
 * Tests for the product catalog, the shopping basket and the order templates, driven as a user
 * would drive them: through page model commands run on the main loop and through the text screen,
 * where regexes find controls by their shown numbers. Each test resets its state with
 * StartWithBasket, which signs in on 1001 and rebuilds the server basket, and checks quantities
 * both on the page models and in the basket read back through the app's service. The quantity
 * rules they trace are the order layer and rule factor multiples, with a rounded suggestion for an
 * off-multiple quantity, the rule maximum, and zero removing a line. All tests share the one app
 * session and run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ElroVo.PageModels.Restaurant;
using ElroVo.ViewModels;
using Talteto.Models.Restaurant.ShoppingBasket;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>J21 assortment, J22 shopping basket, J23 order templates, and the rules they rest on.</summary>
    [Collection("app")]
    public class ProductsTests
    {
        readonly AppSession _app;
        public ProductsTests(AppSession app) => _app = app;

        /// <summary>
        /// Resolved from the app's container on each use, so it works on the same session as the
        /// app.
        /// </summary>
        static IShoppingBasketService BasketService => AppContainer.Resolve<IShoppingBasketService>();

        /// <summary>The basket lines as the server now holds them, read through the app's service.</summary>
        static List<BasketOrderLineVerbose> Basket() => HeadlessHost.RunAndWait(() => BasketService.GetShoppingBasketPlain());

        /// <summary>
        /// Null when the basket has no line for the key, which is how the tests see a removed line;
        /// lines are matched by SU key ("200201") while lines are added by SU id ("SU200201").
        /// </summary>
        static double? QtyInBasket(string suKey) => Basket().FirstOrDefault(l => l.Su.SuKey == suKey)?.QuantityOrdered;

        /// <summary>Signs in on restaurant 1001 with an empty basket, or with just the given lines.</summary>
        void StartWithBasket(params (string suId, int qty)[] lines)
        {
            _app.Dashboard();
            // Runs on the main loop and waits: clears the basket, then adds each line in the order
            // given, awaiting each add.
            HeadlessHost.RunAndWait(async () =>
            {
                await BasketService.RemoveAllFromShoppingBasket();
                foreach (var (suId, qty) in lines) await BasketService.AddToShoppingBasket(suId, qty);
            });
        }

        /// <summary>
        /// Expects the dashboard's model on top; otherwise PageModel returns null and reading its
        /// command throws.
        /// </summary>
        static ProductCatalogPageModel OpenCatalog()
        {
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().OpenProductCatalogCommand);
            var catalog = AppSession.WaitForPageModel<ProductCatalogPageModel>();
            Assert.True(AppSession.WaitFor(() => catalog.Products.Count > 0), HeadlessHost.Screen.Text);
            return catalog;
        }

        /// <summary>
        /// Single throws unless exactly one loaded row has the key, so the product must be in the
        /// current page of results.
        /// </summary>
        static ProductShoppingBasketViewModel Row(ProductCatalogPageModel catalog, string suKey) => catalog.Products.Single(p => p.Product.SuKey == suKey);

        /// <summary>Slides the product line's quantity panel in as a user does (its add button, or its quantity pill).</summary>
        static void OpenQuantity(string product, int shown)
        {
            // Matches the product's name, then an optional numbered control shown as disabled,
            // then the numbered control to tap: one with a parenthesised label (the add button) or
            // one showing "> n CS" with n the shown quantity (the pill). Group 1 is its number, so
            // a line "Beef patty 4:1 [12] > 2 CS" with shown 2 taps 12.
            var opener = new Regex($@"{product}\s+(?:\[\d+\] \([^)]*\) \(disabled\)\s+)?\[(\d+)\] (?:\([^)]*\)|>\s+{shown} CS)");
            Assert.True(AppSession.WaitFor(() => opener.IsMatch(HeadlessHost.Screen.Text)), HeadlessHost.Screen.Text);
            AppSession.Screen("tap " + opener.Match(HeadlessHost.Screen.Text).Groups[1].Value);
        }

        /// <summary>Opens the product line's quantity panel and types the quantity into its entry, which shows the given one.</summary>
        static void TypeQuantity(string product, int shown, int quantity)
        {
            OpenQuantity(product, shown);
            // Finds a numbered entry with an empty label whose text is exactly the shown quantity,
            // ending the line.
            var entry = new Regex($@"\[(\d+)\] Entry """": {shown}\n");
            Assert.True(AppSession.WaitFor(() => entry.IsMatch(HeadlessHost.Screen.Text)), HeadlessHost.Screen.Text);
            AppSession.Screen($"type {entry.Match(HeadlessHost.Screen.Text).Groups[1].Value} {quantity}");
        }

        /// <summary>Taps the multiples pop-up's suggested quantity: the first of its two choices, the last rows on the screen.</summary>
        static void TapSuggestedMultiple(Talteto.Shared.PageModels.BasePageModel page)
        {
            Assert.True(AppSession.WaitFor(() => page.IsOverlayVisible), HeadlessHost.Screen.Text);
            // "show" prints the screen again; the numbers of all rows marked ">" are collected and
            // the second to last is tapped, so at least two such rows must be shown.
            var rows = Regex.Matches(AppSession.Screen("show"), @"\[(\d+)\] >").Select(m => m.Groups[1].Value).ToList();
            AppSession.Screen("tap " + rows[rows.Count - 2]);
        }

        [Fact]
        public void J21_assortment_search_filter_and_fill_the_basket_then_open_the_related_order()
        {
            StartWithBasket();
            var catalog = OpenCatalog();

            // Set on the main loop as typing would; the catalog then reloads to the one match.
            HeadlessHost.Run(() => catalog.SearchText = "LETTUCE");
            Assert.True(AppSession.WaitFor(() => catalog.Products.Count == 1, 10));
            var lettuce = Row(catalog, "200201");
            OpenQuantity("Iceberg lettuce shredded", 0); // the add button puts one in the basket
            Assert.True(AppSession.WaitFor(() => lettuce.BasketVersion.HasValue, 10));
            Assert.Equal(1, QtyInBasket("200201"));
            AppSession.Screen("tap 1 CS"); // the quantity pill slides the quantity panel in
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Entry \"\": 1")), HeadlessHost.Screen.Text);
            // The numbered control after the entry and its CS label is the plus button, which
            // raises the basket line from 1 to 2.
            AppSession.Screen("tap " + Regex.Match(HeadlessHost.Screen.Text, @"Entry """": 1\s+CS\s+\[(\d+)\]").Groups[1].Value); // +
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200201") == 2), HeadlessHost.Screen.Text);
            // 5 typed over the shown 2 is a multiple of lettuce's layer, so it is stored without a
            // pop-up.
            TypeQuantity("Iceberg lettuce shredded", 2, 5);
            Assert.True(AppSession.WaitFor(() => lettuce.OriginalQuantity == 5));
            Assert.Equal(5, QtyInBasket("200201"));
            // The total counts 5 because lettuce is the only basket line at this point.
            Assert.Equal(5, catalog.BasketTotals.SumSU);

            HeadlessHost.Run(() => catalog.SearchText = "MILK");
            Assert.True(AppSession.WaitFor(() => catalog.Products.Count == 1 && catalog.Products[0].Product.SuKey == "200102", 10));
            OpenQuantity("Whole milk 1 l", 0); // the add button puts the least quantity, 3, in the basket
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 3), HeadlessHost.Screen.Text);
            // 4 is not a multiple of milk's layer of 3, so a pop-up offers 6, which is then tapped
            // and stored.
            TypeQuantity("Whole milk 1 l", 3, 4);
            TapSuggestedMultiple(catalog);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 6), HeadlessHost.Screen.Text);

            HeadlessHost.Run(() => catalog.SearchText = "");
            AppSession.Tap(catalog.OpenFilterCommand);
            var filter = AppSession.WaitForPageModel<ProductCatalogFilterPageModel>();
            // Adds the frozen zone "F" to the filter, which then counts 3.
            AppSession.Tap(filter.ToggleTemperatureZoneCommand, filter.Filter.TempZones.Single(z => z.Key == "F"));
            Assert.Equal(3, filter.FilterCount);
            AppSession.Tap(filter.SearchCommand);
            AppSession.WaitForPageModel<ProductCatalogPageModel>();
            // Only the three frozen products remain, in key order.
            Assert.Equal(new[] { "100101", "100102", "100201" }, catalog.Products.Select(p => p.Product.SuKey));

            AppSession.Tap(catalog.ItemSelectedCommand, Row(catalog, "100101"));
            var details = AppSession.WaitForPageModel<ProductCatalogDetailsPageModel>();
            Assert.True(AppSession.WaitFor(() => details.ProductOrderLogistics.Count > 0), HeadlessHost.Screen.Text);
            var order = details.ProductOrderLogistics.First();
            // The patty's first order logistics line is customer order 5001.
            Assert.Equal(("CUSTORD", "5001"), (order.OrderType, order.OrderId));
            AppSession.Tap(details.OrderCommand, order);
            AppSession.WaitForPageModel<CustomerOrderDetailPageModel>();
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("Beef patty")), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J22_basket_switch_date_change_remove_and_place_the_order()
        {
            // Four lines spread over two delivery dates; the second date, at index 1, holds the
            // chilled lines.
            StartWithBasket(("SU100201", 4), ("SU200101", 2), ("SU200201", 3), ("SU200102", 9));
            var catalog = OpenCatalog();
            AppSession.Tap(catalog.OpenCartCommand);
            var basket = AppSession.WaitForPageModel<ShoppingBasketPageModel>();
            AppSession.WaitFor(() => basket.DeliveryDates.Count > 0);
            Assert.Equal(2, basket.DeliveryDates.Count);
            var chilled = basket.DeliveryDates[1];
            AppSession.Tap(basket.SwitchDateCommand, chilled);
            Assert.Same(chilled, basket.SelectedDate);
            // The header is built from the order group's key and line count and upper-cased, as
            // the screen shows it.
            var header = $"ORDER {chilled.CustomerOrders.Single().Key}\nPRODUCTS: {chilled.CustomerOrders.Single().Count}".ToUpperInvariant();
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains(header)), HeadlessHost.Screen.Text);
            var cheddar = chilled.CustomerOrders.Single().Single(l => l.Product.SuKey == "200101");
            var lettuce = chilled.CustomerOrders.Single().Single(l => l.Product.SuKey == "200201");
            AppSession.Tap(basket.AddQuantityCommand, cheddar);
            // Plus steps cheddar from 2 to 3.
            Assert.True(AppSession.WaitFor(() => cheddar.OriginalQuantity == 3, 10));
            AppSession.Tap(basket.RemoveFromBasketCommand, lettuce);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200201") == null));
            Assert.Equal(3, QtyInBasket("200101"));
            // Milk shows 9; typing 4 brings the multiples pop-up, whose suggestion 6 is stored.
            TypeQuantity("Whole milk 1 l", 9, 4);
            TapSuggestedMultiple(basket);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 6), HeadlessHost.Screen.Text);

            // The order info overlay must be closed with OK before the order is placed.
            AppSession.Screen("tap Order info");
            Assert.True(AppSession.WaitFor(() => basket.IsOverlayVisible && HeadlessHost.Screen.Text.Contains("(OK)")), HeadlessHost.Screen.Text);
            AppSession.Screen("tap OK");

            // Placing the order empties the basket and returns to the catalog.
            AppSession.Tap(basket.AddToOrderCommand);
            AppSession.WaitForPageModel<ProductCatalogPageModel>();
            Assert.Empty(Basket());
            AppSession.Tap(AppSession.PageModel<ProductCatalogPageModel>().OpenDeliveriesCommand);
            var timeline = AppSession.WaitForPageModel<OrdersDeliveriesPageModel>();
            AppSession.WaitFor(() => timeline.GroupedOrdersDeliveries.Count > 0);
            // Flattens the timeline groups, keeps the Order entries and their headers; exactly one
            // header must be the placed order CO-5002.
            var placed = timeline.GroupedOrdersDeliveries.SelectMany(g => g).OfType<Talteto.Models.Restaurant.Orders.Order>()
                .SelectMany(o => o.OrderHeaders).Single(h => h.OrderKey == "CO-5002");
            Assert.True(placed.SumLineCountWithQty >= 1);
        }

        [Fact]
        public void J23_template_copied_into_the_basket_with_default_quantities_then_a_line_changed()
        {
            StartWithBasket();
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().OpenTemplatesCommand);
            var templates = AppSession.WaitForPageModel<TemplatesPageModel>();
            Assert.True(AppSession.WaitFor(() => templates.Templates.Count > 0), HeadlessHost.Screen.Text);
            // The Weekend template is opened and must list 3 lines.
            AppSession.Tap(templates.OpenTemplateCommand, templates.Templates.Single(t => t.OrderTemplate.CustOrdTemplHeader.ShortDescr == "Weekend"));
            var detail = AppSession.WaitForPageModel<TemplatesDetailPageModel>();
            Assert.True(AppSession.WaitFor(() => detail.TemplateLines.Count == 3), HeadlessHost.Screen.Text);

            // Copying with default quantities asks for confirmation in an overlay first.
            AppSession.Screen("tap Add default quantity");
            Assert.True(AppSession.WaitFor(() => detail.IsOverlayVisible), HeadlessHost.Screen.Text);
            AppSession.Screen("tap Confirm");
            // Waits until every template line has a basket version, meaning each one was stored in
            // the basket.
            Assert.True(AppSession.WaitFor(() => detail.TemplateLines.Count == 3 && detail.TemplateLines.All(l => l.OrderTemplateLine.BasketVersion.HasValue)), HeadlessHost.Screen.Text);
            // The basket holds each template line with its default quantity, compared in SU key
            // order.
            Assert.Equal(new[] { ("100101", 8.0), ("100201", 25.0), ("200201", 4.0) },
                Basket().Select(l => (l.Su.SuKey, l.QuantityOrdered.Value)).OrderBy(l => l.SuKey));

            var lettuce = detail.TemplateLines.Single(l => l.OrderTemplateLine.Su.SuKey == "200201");
            // Plus on the template line raises lettuce from 4 to 5 in the basket.
            AppSession.Tap(detail.AddQuantityCommand, lettuce);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200201") == 5, 10));
        }

        static ShoppingBasketPageModel OpenBasket()
        {
            AppSession.Tap(OpenCatalog().OpenCartCommand);
            var basket = AppSession.WaitForPageModel<ShoppingBasketPageModel>();
            // The ?. makes a not yet loaded list count as empty instead of throwing.
            Assert.True(AppSession.WaitFor(() => basket.DeliveryDates?.Count > 0), HeadlessHost.Screen.Text);
            return basket;
        }

        [Fact]
        public void Catalog_typed_quantity_must_be_a_multiple_of_the_order_layer_and_zero_removes_the_line()
        {
            StartWithBasket(("SU200102", 3));
            var catalog = OpenCatalog();
            var milk = Row(catalog, "200102");
            Assert.Equal(3, milk.Product.OrdLayerQty);

            // The command's parameter is the typed quantity paired with the row; 4 is off milk's
            // layer of 3, so an overlay suggests 6 and the basket keeps 3.
            AppSession.Tap(catalog.ManualChangeCommand, Tuple.Create(4, (object)milk));
            Assert.True(catalog.IsOverlayVisible);
            Assert.Equal(6, catalog.RoundedQty);
            Assert.Equal(3, QtyInBasket("200102"));

            // Confirming the suggestion stores 6 and closes the overlay.
            AppSession.Tap(catalog.ManualChangeCorrectionCommand, catalog.RoundedQty);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 6));
            Assert.False(catalog.IsOverlayVisible);

            // A typed 0 removes the line, and the row loses its basket version.
            AppSession.Tap(catalog.ManualChangeCommand, Tuple.Create(0, (object)milk));
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == null));
            Assert.Null(milk.BasketVersion);

            // A product sent without a layer maps to layer 0, which takes any quantity.
            var patty = Row(catalog, "100101");
            // Setting the layer to 0 on the row's product lets a typed 4 be stored as it is.
            patty.Product.OrdLayerQty = 0;
            AppSession.Tap(catalog.ManualChangeCommand, Tuple.Create(4, (object)patty));
            Assert.True(AppSession.WaitFor(() => QtyInBasket("100101") == 4), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void Catalog_quantities_typed_while_the_line_saves_leave_that_save_alone()
        {
            StartWithBasket(("SU100101", 2));
            var catalog = OpenCatalog();
            var patty = Row(catalog, "100101");
            // All three changes run in one turn of the main loop, so 4 and 5 arrive while the save
            // of 3 is still running.
            HeadlessHost.Run(() =>
            {
                foreach (var qty in new[] { 3, 4, 5 })
                    catalog.ManualChangeCommand.Execute(Tuple.Create(qty, (object)patty));
            });
            // Only the first change, 3, is saved.
            Assert.True(AppSession.WaitFor(() => patty.OriginalQuantity == 3 && !patty.IsSaving), HeadlessHost.Screen.Text);
            // For 3 seconds no error dialog may open; this wait is expected to time out.
            Assert.False(AppSession.WaitFor(() => HeadlessHost.Screen.OpenDialogs > 0, 3), HeadlessHost.Screen.Text);
            Assert.Equal(3, QtyInBasket("100101"));
        }

        [Fact]
        public void Details_hand_back_the_saved_line_after_the_same_quantity_is_typed_again()
        {
            StartWithBasket(("SU100101", 2));
            var catalog = OpenCatalog();
            var patty = Row(catalog, "100101");
            AppSession.Tap(catalog.ItemSelectedCommand, patty);
            var details = AppSession.WaitForPageModel<ProductCatalogDetailsPageModel>();
            Assert.True(AppSession.WaitFor(() => details.SelectedItem?.BasketVersion != null), HeadlessHost.Screen.Text);
            // 5 over the stored 2 is saved; the wait ends once the details line holds 5 and has
            // stopped saving.
            AppSession.Tap(details.ManualChangeCommand, Tuple.Create(5, (object)null));
            Assert.True(AppSession.WaitFor(() => details.SelectedItem.OriginalQuantity == 5 && !details.SelectedItem.IsSaving), HeadlessHost.Screen.Text);
            // Typing the same 5 again changes nothing to save; going back must still hand the
            // saved line to the catalog row.
            AppSession.Tap(details.ManualChangeCommand, Tuple.Create(5, (object)null));
            AppSession.Tap(details.BackCommand);
            AppSession.WaitForPageModel<ProductCatalogPageModel>();
            Assert.True(AppSession.WaitFor(() => patty.OriginalQuantity == 5), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void Catalog_plus_steps_by_the_order_layer_and_stops_at_the_rule_maximum()
        {
            StartWithBasket(("SU200102", 18));
            var catalog = OpenCatalog();
            var milk = Row(catalog, "200102");
            // With the rule maximum 20 and the layer 3, plus from 18 would give 21, so it leaves
            // 18.
            Assert.Equal(20, milk.MaximumBasketQuantity);
            AppSession.Tap(catalog.AddQuantityCommand, milk);
            Assert.Equal(18, milk.QuantityToOrder);
            AppSession.Tap(catalog.RemoveQuantityCommand, milk);
            // Minus steps one layer down to 15, which is then saved.
            Assert.Equal(15, milk.QuantityToOrder);
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 15, 10));
        }

        [Fact]
        public void Basket_typed_quantity_off_the_rule_factor_is_refused()
        {
            StartWithBasket(("SU200102", 3));
            var basket = OpenBasket();
            var milk = basket.SelectedDate.CustomerOrders.SelectMany(g => g).Single(l => l.Product.SuKey == "200102");
            // The basket line's rule factor is 3.
            Assert.Equal(3, milk.QuantityRuleSet.Factor);

            // 7 is off the factor, so an overlay suggests 9 and the basket keeps 3.
            AppSession.Tap(basket.ManualChangeCommand, Tuple.Create(7, (object)milk));
            Assert.True(basket.IsOverlayVisible);
            Assert.Equal(9, basket.RoundedQty);
            Assert.Equal(3, QtyInBasket("200102"));

            // 12 is a multiple of 3 and is stored with no overlay.
            AppSession.Tap(basket.ManualChangeCommand, Tuple.Create(12, (object)milk));
            Assert.True(AppSession.WaitFor(() => QtyInBasket("200102") == 12));
            Assert.Equal(12, milk.OriginalQuantity);
        }

        [Fact]
        public void Basket_groups_lines_by_delivery_date_and_order_and_drops_a_date_left_empty()
        {
            StartWithBasket(("SU100101", 2), ("SU200201", 1), ("SU100102", 5));
            var basket = OpenBasket();

            // Two dates, each holding one order group: "F" on the earlier date, "C" on the later
            // one.
            Assert.Equal(new[] { "F", "C" }, basket.DeliveryDates.Select(d => d.CustomerOrders.Single().Key));
            Assert.True(basket.DeliveryDates[0].DeliveryDate < basket.DeliveryDates[1].DeliveryDate);
            Assert.Same(basket.DeliveryDates[0], basket.SelectedDate);
            Assert.Equal(new[] { "100101", "100102" }, basket.DeliveryDates[0].CustomerOrders.Single().Select(l => l.Product.SuKey).OrderBy(k => k));
            // The total counts 2 + 1 + 5 = 8.
            Assert.Equal(8, basket.BasketTotals.SumSU);

            var chilled = basket.DeliveryDates[1];
            AppSession.Tap(basket.SwitchDateCommand, chilled);
            // The chilled date's only line is removed, which leaves that date empty.
            AppSession.Tap(basket.RemoveFromBasketCommand, chilled.CustomerOrders.Single().Single());
            // The empty date is dropped and the frozen date selected; the total falls by lettuce's
            // 1 to 7.
            Assert.True(AppSession.WaitFor(() => basket.DeliveryDates.Count == 1));
            Assert.Equal("F", basket.SelectedDate.CustomerOrders.Single().Key);
            Assert.Equal(7, basket.BasketTotals.SumSU);
        }

        [Fact]
        public void Basket_remove_all_asks_for_confirmation_first()
        {
            StartWithBasket(("SU100101", 2), ("SU200201", 1));
            var basket = OpenBasket();

            // The title bar's menu icon, the last of the trash icons (the lines' remove buttons come first).
            AppSession.Screen("tap " + Regex.Matches(HeadlessHost.Screen.Text, @"\[(\d+)\] \(\uE910\)").Last().Groups[1].Value);
            AppSession.Screen("tap Remove all products");
            Assert.True(AppSession.WaitFor(() => basket.IsOverlayVisible && HeadlessHost.Screen.Text.Contains("(Confirm)")), HeadlessHost.Screen.Text);
            // Both lines stay on the server until the removal is confirmed.
            Assert.Equal(2, Basket().Count);

            AppSession.Screen("tap Confirm");
            Assert.True(AppSession.WaitFor(() => Basket().Count == 0));
            // After confirming, the basket page lists no dates and has closed its overlay.
            Assert.Empty(basket.DeliveryDates);
            Assert.False(basket.IsOverlayVisible);
        }

        [Theory]
        [InlineData("100101", "CUSTORD", typeof(CustomerOrderDetailPageModel))]
        [InlineData("200101", "DISTORD", typeof(DistributionOrderDetailPageModel))]
        [InlineData("200101", "DISTDELI", typeof(DeliveryDetailPageModel))]
        public void Product_logistics_open_the_order_or_delivery_of_their_kind(string suKey, string headType, Type pageModel)
        {
            StartWithBasket();
            var catalog = OpenCatalog();
            AppSession.Tap(catalog.ItemSelectedCommand, Row(catalog, suKey));
            var details = AppSession.WaitForPageModel<ProductCatalogDetailsPageModel>();
            // Waits until a line of the given kind is among the product's order or delivery
            // logistics; the same OrderCommand opens both kinds.
            Assert.True(AppSession.WaitFor(() => details.ProductOrderLogistics.Concat(details.ProductDeliveryLogistics).Any(l => l.OrderType == headType)), HeadlessHost.Screen.Text);
            AppSession.Tap(details.OrderCommand, details.ProductOrderLogistics.Concat(details.ProductDeliveryLogistics).First(l => l.OrderType == headType));
            // The page opened must match the line's kind, as given in the data row.
            Assert.True(AppSession.WaitFor(() => pageModel.IsInstanceOfType(AppSession.TopPage.BindingContext)), AppSession.TopPage.GetType().Name);
        }

        /// <summary>The first T shown in the element's tree.</summary>
        static T Find<T>(Xamarin.Forms.Element e) where T : Xamarin.Forms.Element =>
            e as T ?? ((Xamarin.Forms.IElementController)e).LogicalChildren.Select(Find<T>).FirstOrDefault(x => x != null);

        [Fact]
        public void Catalog_sorts_filters_the_orderable_and_loads_more_a_page_at_a_time()
        {
            StartWithBasket();
            var catalog = OpenCatalog();
            AppSession.Tap(catalog.OpenFilterCommand);
            var filter = AppSession.WaitForPageModel<ProductCatalogFilterPageModel>();
            // Toggling orderable off gives a filter count of 0, and on again a count of 6.
            AppSession.Tap(filter.ToggleCanBeOrderedCommand, false);
            Assert.Equal(0, filter.FilterCount);
            AppSession.Tap(filter.ToggleCanBeOrderedCommand, true);
            Assert.Equal(6, filter.FilterCount);
            // The sorter control is found in the filter page's element tree, and its descending
            // command is run with the description sort option.
            var sorter = Find<Talteto.Shared.Controls.TaltetoSorter>(AppSession.TopPage);
            AppSession.Tap(sorter.DescendingCommand, filter.SortOptions.Single(o => o.SortField.Equals(Talteto.Models.Enums.ProductCatalogSortOption.ProductDescription)));
            AppSession.Tap(filter.SearchCommand);
            AppSession.WaitForPageModel<ProductCatalogPageModel>();
            // The six products come back in descending order of description.
            Assert.Equal(new[] { "Whole milk 1 l", "Iceberg lettuce shredded", "French fries 9mm", "Chicken nuggets", "Cheddar slices", "Beef patty 4:1" },
                catalog.Products.Select(p => p.Product.LongDescr));

            // With a page size of 4, a refresh loads only the first four products.
            HeadlessHost.Run(() => catalog.PageSize = 4);
            AppSession.Tap(catalog.RefreshCommand);
            Assert.True(AppSession.WaitFor(() => catalog.Products.Count == 4 && !catalog.IsRefreshing, 10));
            // Loading more appends the last two, still in the same sort order.
            AppSession.Tap(catalog.LoadMoreProductsCommand);
            Assert.Equal(new[] { "Cheddar slices", "Beef patty 4:1" }, catalog.Products.Skip(4).Select(p => p.Product.LongDescr));
            AppSession.Tap(catalog.LoadMoreProductsCommand);
            // A further load finds nothing more, and the count stays 6.
            Assert.Equal(6, catalog.Products.Count);
        }
    }
}
