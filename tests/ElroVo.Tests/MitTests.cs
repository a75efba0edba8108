/*
 * Drives inventory counting end to end as a user would, on the one app session that all tests in
 * the "app" collection share. Each test signs in afresh through the session's Dashboard, opens
 * Inventory and imports its own temporary copy of the sample list through the file-picker dialog.
 * It then acts through page-model commands run on the main loop, or through text-screen lines such
 * as "tap", "type", "answer" and "back". Results are read from the screen text, from page-model
 * counters, and from the JSON the app writes back into the list's file or attaches to the export
 * e-mail.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using ElroVo.PageModels.MIT;
using ElroVo.PageModels.Restaurant;
using ElroVo.ViewModels.MIT;
using Newtonsoft.Json;
using Talteto.Models.MIT;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>
    /// Inventory counting (MIT): count lists imported from a file (Data/countlist.json: Tomatoes
    /// in units, cases and slave units, Olive oil in units, Flour in units and cases at two
    /// warehouses), counted product by product and exported by e-mail.
    /// </summary>
    [Collection("app")]
    public class MitTests
    {
        /// <summary>
        /// The shared session that xUnit injects for the "app" collection; only Dashboard needs the
        /// instance, and the other helpers are static.
        /// </summary>
        readonly AppSession _app;
        public MitTests(AppSession app) => _app = app;

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the sample is found
        /// in the Data folder beside the source whatever the working directory, as long as the
        /// source tree is present when the tests run.
        /// </summary>
        static string DataFile([CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "Data", "countlist.json");

        /// <summary>The sample count list (or the text) in a file of a name of its own, so each test finds its own list.</summary>
        static string SampleFile(string text = null)
        {
            // Twelve hex characters of a new Guid give each test its own file name; Listed matches
            // entries by file name, so a shared name would let another test's earlier import
            // match.
            var path = Path.Combine(Path.GetTempPath(), "elrovo-mit-" + Guid.NewGuid().ToString("N").Substring(0, 12) + ".json");
            // With no text the sample list is copied; the refusal theory passes its own text
            // instead.
            File.WriteAllText(path, text ?? File.ReadAllText(DataFile()));
            return path;
        }

        /// <summary>
        /// Dashboard signs out and back in unless the login page is already on top, so a test
        /// starts at a fresh dashboard wherever the previous test left the app.
        /// </summary>
        InventoryPageModel OpenInventory()
        {
            _app.Dashboard();
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().OpenInventoryCommand);
            return AppSession.WaitForPageModel<InventoryPageModel>();
        }

        /// <summary>Adds a count list through the dialog's device button, typing the path in the file picker.</summary>
        static void Import(InventoryPageModel inventory, string path)
        {
            // The dialog button is tapped by its screen text, and the path is answered only once
            // the picker's prompt shows; no wait follows for the list to appear, which is left to
            // the caller.
            AppSession.Tap(inventory.OpenDialogCommand);
            AppSession.Screen("tap Select a file on this device");
            Assert.True(HeadlessHost.WaitForText("type its path"), HeadlessHost.Screen.Text);
            AppSession.Screen("answer " + path);
        }

        /// <summary>
        /// Runs on the main loop, where the collection changes. EndsWith on the file name accepts
        /// either a full path or a bare name such as file.Name. LastOrDefault picks the newest of
        /// several matching entries, and the result is null while nothing is listed.
        /// </summary>
        static FileViewModel Listed(System.Collections.Generic.IEnumerable<FileViewModel> list, string path) =>
            HeadlessHost.Run(() => list.LastOrDefault(f => f.Name.EndsWith(Path.GetFileName(path))));

        FileViewModel ImportSample(out InventoryPageModel inventory)
        {
            inventory = OpenInventory();
            var path = SampleFile();
            Import(inventory, path);
            // An out parameter cannot be captured in a lambda, so the wait below uses this local
            // copy.
            var inv = inventory;
            Assert.True(AppSession.WaitFor(() => Listed(inv.InventoryCollection, path) != null), HeadlessHost.Screen.Text);
            // The entry is looked up again after the wait, because the wait only reports true or
            // false.
            return Listed(inventory.InventoryCollection, path);
        }

        /// <summary>Imports the sample, opens it and starts counting: the counting page shows the first product.</summary>
        CountingPageModel StartCounting(out CountingListPageModel list, out FileViewModel file)
        {
            file = ImportSample(out var inventory);
            // Opening the file shows the counting list; StartCommand then moves to the counting
            // page.
            AppSession.Tap(inventory.ItemClickCommand, file);
            list = AppSession.WaitForPageModel<CountingListPageModel>();
            AppSession.Tap(list.StartCommand);
            return AppSession.WaitForPageModel<CountingPageModel>();
        }

        /// <summary>Types into the n-th count entry (0: units, 1: cases, 2: slave units) of the shown product.</summary>
        static void Count(int nth, string value)
        {
            // Collects the screen's element numbers from lines of the exact form [n] Entry "0":,
            // in screen order; Count(2, "1") types into the third such entry. An nth beyond the
            // matches found throws.
            var entries = Regex.Matches(HeadlessHost.Screen.Text, @"^\[(\d+)\] Entry ""0"":", RegexOptions.Multiline);
            AppSession.Screen($"type {entries[nth].Groups[1].Value} {value}");
            // Gives the app 200 ms to handle the typed value before the caller reads counters or
            // the saved file.
            HeadlessHost.Settle(TimeSpan.FromMilliseconds(200));
        }

        /// <summary>
        /// Reads what the app saved to the list's file on disk, not what the page shows; Single
        /// throws when the product or its warehouse line is missing or repeated.
        /// </summary>
        static Counting Line(FileViewModel file, int posRefId, int warehouseId) =>
            JsonConvert.DeserializeObject<CountingListResult>(File.ReadAllText(file.Path)).Result.Data.CountingList
                .Single(p => p.PosRefID == posRefId).Counting.Single(c => c.WarehouseID == warehouseId);

        static void Show<T>(Func<T, bool> isShown) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            // Waits first for the page to be on top, then for the predicate to hold on its model,
            // failing with the screen text.
            var model = AppSession.WaitForPageModel<T>();
            Assert.True(AppSession.WaitFor(() => isShown(model)), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J33_an_imported_count_list_is_listed_under_Working_and_a_recent_one_can_be_reused()
        {
            var file = ImportSample(out var inventory);
            // Four lines are expected: Tomatoes, Olive oil, and Flour at each of two warehouses,
            // none of them counted yet.
            Assert.Equal(4, file.TotalCount);
            Assert.Contains(file.Name, HeadlessHost.Screen.Text);
            Assert.Contains("0/4", HeadlessHost.Screen.Text);

            AppSession.Tap(inventory.OpenDialogCommand);
            AppSession.Tap(inventory.ReuseRecentCommand);
            var recent = AppSession.WaitForPageModel<RecentCountListsPageModel>();
            // The recent list is searched by the imported file's name, so this test's own list is
            // reused.
            AppSession.Tap(recent.ClickItemCommand, recent.OriginCollection.First(f => f.Name == file.Name));
            var details = AppSession.WaitForPageModel<CountListDetailsPageModel>();
            Assert.Contains("Tomatoes", HeadlessHost.Screen.Text);
            AppSession.Tap(details.ReuseCommand);

            var again = AppSession.WaitForPageModel<InventoryPageModel>();
            // Reusing adds a second Working entry with the same OriginPath, next to the original
            // import.
            Assert.True(AppSession.WaitFor(() => again.InventoryCollection.Count(f => f.OriginPath == file.OriginPath) == 2), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J34_a_counted_list_is_exported_by_email_and_moves_to_History()
        {
            var counting = StartCounting(out var list, out var file);
            Assert.Contains("Tomatoes", HeadlessHost.Screen.Text);
            Count(0, "3");
            // Only the units of Tomatoes are entered, and the counter already counts the product.
            Assert.Equal(1, counting.TotalCounted);

            AppSession.Tap(counting.MoveForwardCommand);
            Assert.Contains("Olive oil", HeadlessHost.Screen.Text);
            // Olive oil is marked as not found from the screen, and the test expects that to count
            // as well.
            AppSession.Screen("tap NOTHING FOUND");
            Assert.Equal(2, counting.TotalCounted);

            // SecondaryCommand on the counting page opens product search.
            AppSession.Tap(counting.SecondaryCommand);
            var search = AppSession.WaitForPageModel<ProductSearchPageModel>();
            AppSession.Screen("type Search flour");
            // The filter is taken as applied once Tomatoes has left the screen.
            Assert.True(AppSession.WaitFor(() => !HeadlessHost.Screen.Text.Contains("Tomatoes")), HeadlessHost.Screen.Text);
            AppSession.Screen("tap 3"); // Flour in the Cellar
            Show<CountingPageModel>(c => c.Current?.Name == "Flour" && c.Current.Warehouse.Name == "Cellar");
            Count(0, "40");

            AppSession.Screen("back");
            list = AppSession.WaitForPageModel<CountingListPageModel>();
            // Tomatoes, Olive oil and Flour in the Cellar are counted; Flour in the Kitchen is
            // not, so 3/4 is shown.
            Assert.Contains("3/4", HeadlessHost.Screen.Text);
            AppSession.Tap(list.CompleteCommand);
            // Continue anyway is offered because the list is not fully counted, and it leads on to
            // the export choice.
            AppSession.Screen("tap Continue anyway");
            AppSession.Screen("tap Export by e-mail");

            // Matches the host's e-mail record (compose, then to, subject and attachment lines)
            // and captures an attachment path that ends in the list's file name; it searches the
            // whole transcript rather than the current screen text.
            var sent = new Regex(@"^\[email\] compose\s+to: .*\s+subject: .*\s+attachment: (.*" + Regex.Escape(file.Name) + ")$", RegexOptions.Multiline);
            Assert.True(AppSession.WaitFor(() => sent.IsMatch(HeadlessHost.Screen.Transcript)), HeadlessHost.Screen.Transcript);
            var attachment = sent.Match(HeadlessHost.Screen.Transcript).Groups[1].Value.Trim();
            var export = JsonConvert.DeserializeObject<ExportList>(File.ReadAllText(attachment));
            Assert.Equal(3, export.CountingList.Single(p => p.PosRefID == 101).Counting.Single().UnitCount);
            // PosRefID 103 at warehouse 2 is the Flour line counted in the Cellar above, so it
            // should hold the 40 typed there.
            Assert.Equal(40, export.CountingList.Single(p => p.PosRefID == 103).Counting.Single(c => c.WarehouseID == 2).UnitCount);

            var inventory = AppSession.WaitForPageModel<InventoryPageModel>();
            // Once exported, the list leaves Working; Listed accepts the bare file name here.
            Assert.True(AppSession.WaitFor(() => Listed(inventory.InventoryCollection, file.Name) == null));
            AppSession.Tap(inventory.SelectTabCommand, InventoryTab.History);
            Assert.NotNull(Listed(inventory.HistoryCollection, file.Name));
        }

        [Fact]
        public void Each_unit_is_saved_in_its_own_count_and_clearing_one_reopens_it()
        {
            var counting = StartCounting(out _, out var file);
            Count(0, "3");
            Count(1, "2");
            Count(2, "1");
            var line = Line(file, 101, 1);
            // With units, cases and slave units all entered, the saved line is marked counted; 12
            // is the expected unit count the sample list carries.
            Assert.Equal((3d, 2d, 1d, 12d, true), (line.UnitCount, line.CaseUnitCount, line.SlaveUnitCount, line.ExpectedUnitCount, line.IsCounted));

            Count(2, "");
            line = Line(file, 101, 1);
            // Clearing the third entry saves null rather than 0 and makes the line uncounted
            // again, while the other two counts stay.
            Assert.Equal((3d, 2d, null, false), (line.UnitCount, line.CaseUnitCount, line.SlaveUnitCount, line.IsCounted));
            // The page's Zvp quantity, the one cleared above, is no longer completed.
            Assert.False(counting.Current.Quantities.Single(q => q.QuantityType == ElroVo.ViewModels.MIT.CountingInfo.QuantityType.Zvp).IsCompleted);
        }

        [Fact]
        public void A_list_can_be_finished_only_when_every_unit_is_counted_or_the_product_is_not_found()
        {
            var counting = StartCounting(out var list, out _);
            Count(0, "3"); Count(1, "2"); Count(2, "1");        // Tomatoes
            AppSession.Tap(counting.MoveForwardCommand);
            AppSession.Tap(counting.MarkAsNotFoundCommand);     // Olive oil
            AppSession.Tap(counting.MoveForwardCommand);
            Count(0, "30"); Count(1, "3");                      // Flour, Kitchen
            AppSession.Tap(counting.MoveForwardCommand);
            // Flour in the Cellar gets units only, so its cases stay open.
            Count(0, "50");                                     // Flour, Cellar: no cases yet
            Assert.False(counting.CanMoveForward);
            AppSession.Screen("back");

            list = AppSession.WaitForPageModel<CountingListPageModel>();
            // The counter already includes the Cellar line with cases still empty, yet
            // CanBeFinished stays false: finishing needs every unit counted or the product marked
            // not found.
            Assert.Equal(4, list.TotalCounted);
            Assert.False(list.CanBeFinished);
            AppSession.Tap(list.CompleteCommand);
            Assert.Contains("Not every product has been counted yet.", HeadlessHost.Screen.Text);
            AppSession.Tap(list.CloseOverlayCommand);

            // Locations groups products by warehouse name, and the Cellar group holds a single
            // product.
            AppSession.Tap(list.SelectItemCommand, list.CountingListModel.Locations.Single(l => l.Key == "Cellar").Single());
            Show<CountingPageModel>(c => c.Current?.Warehouse.Name == "Cellar");
            Count(1, "5");
            AppSession.Screen("back");
            list = AppSession.WaitForPageModel<CountingListPageModel>();
            Assert.True(list.CanBeFinished);
            AppSession.Tap(list.CompleteCommand);
            // With everything counted, Complete goes straight to the export choice without the
            // warning.
            Assert.DoesNotContain("Not every product", HeadlessHost.Screen.Text);
            Assert.Contains("Export by e-mail", HeadlessHost.Screen.Text);
            AppSession.Tap(list.CloseOverlayCommand);
        }

        [Fact]
        public void Products_open_only_while_counting_and_a_completed_list_is_reused_as_a_new_one()
        {
            var file = ImportSample(out var inventory);
            AppSession.Tap(inventory.ItemClickCommand, file);
            var list = AppSession.WaitForPageModel<CountingListPageModel>();
            AppSession.Tap(list.SelectItemCommand, list.CountingListModel.Locations[0][0]);
            // The list is not started, so selecting a product leaves the same page model on top.
            Assert.Same(list, AppSession.PageModel<CountingListPageModel>()); // not started: nothing opens

            AppSession.Tap(list.StartCommand);
            AppSession.WaitForPageModel<CountingPageModel>();
            AppSession.Screen("back");
            list = AppSession.WaitForPageModel<CountingListPageModel>();
            // The list is finished uncounted, through the commands that the overlay's buttons
            // would run.
            AppSession.Tap(list.CompleteCommand);
            AppSession.Tap(list.ContinueAnywayCommand);
            AppSession.Tap(list.ExportCommand);

            inventory = AppSession.WaitForPageModel<InventoryPageModel>();
            AppSession.Tap(inventory.SelectTabCommand, InventoryTab.History);
            var done = Listed(inventory.HistoryCollection, file.Name);
            AppSession.Tap(inventory.HistoryItemClickCommand, done);
            list = AppSession.WaitForPageModel<CountingListPageModel>();
            AppSession.Tap(list.SelectItemCommand, list.CountingListModel.Locations[0][0]);
            // A completed list from History also opens no product.
            Assert.Same(list, AppSession.PageModel<CountingListPageModel>()); // completed: nothing opens

            AppSession.Tap(list.SecondaryCommand);
            AppSession.Tap(list.ReuseRecentCommand);
            inventory = AppSession.WaitForPageModel<InventoryPageModel>();
            // Reusing the completed list puts a new, uncompleted copy with the same OriginPath
            // under Working.
            Assert.True(AppSession.WaitFor(() => inventory.InventoryCollection.Any(f => f.OriginPath == file.OriginPath && !f.IsCompleted)), HeadlessHost.Screen.Text);
        }

        [Theory]
        [InlineData("{\"Name\": \"menu of the week\"}")]
        [InlineData("Tomatoes;12;KG")]
        public void A_file_that_is_not_a_count_list_is_refused(string text)
        {
            var inventory = OpenInventory();
            var path = SampleFile(text);
            Import(inventory, path);
            Assert.True(HeadlessHost.WaitForText("This file is not a count list."), HeadlessHost.Screen.Text);
            // Everything after the message is searched for element lines of the form [n] (label);
            // exactly one is allowed, so no action but closing is offered.
            Assert.Single(Regex.Matches(HeadlessHost.Screen.Text.Split("This file is not a count list.")[1], @"\[\d+\] \([^)]*\)"));   // its close button alone
            Assert.Null(Listed(inventory.InventoryCollection, path));
            // Closes the refusal overlay, which stays open until then.
            AppSession.Tap(inventory.CloseOverlayCommand);
        }
    }
}
