/*
 * End-to-end xUnit tests drive the claims feature through page-model commands and text-screen
 * commands, then check the results both on screen and through IClaimService. Each test starts from
 * OpenClaims and reaches deeper pages with the helpers that follow it: StartServiceClaim,
 * StartProductClaim, SaveServiceDraft, OpenDraft, AddPicture and ReviewAndSend. Every step waits
 * for the next page model or for text before acting on it. A new claim's id is found by taking a
 * snapshot of the listed ids before an action and looking for the one id that is new afterwards.
 * Dispose closes dialogs and modal pages, so every test in the shared app session starts from the
 * same state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using ElroVo.PageModels.Restaurant;
using ElroVo.ViewModels.Claims;
using SkiaSharp;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>
    /// xUnit hands each test the "app" collection's AppSession fixture through the constructor, and
    /// tests in one collection never run in parallel, so they can share the running app.
    /// </summary>
    [Collection("app")]
    public class ClaimsTests : IDisposable
    {
        readonly AppSession _app;
        public ClaimsTests(AppSession app) => _app = app;

        /// <summary>A claim flow runs in modal pages: whatever a test leaves open is closed after it.</summary>
        public void Dispose()
        {
            while (HeadlessHost.Screen.OpenDialogs > 0) AppSession.Screen("back");
            // The dialogs must close before the modal pages are popped. Popping without animation
            // leaves the navigation stack empty before the next test opens the dashboard.
            HeadlessHost.RunAndWait(async () =>
            {
                var navigation = Xamarin.Forms.Application.Current.MainPage.Navigation;
                while (navigation.ModalStack.Count > 0) await navigation.PopModalAsync(false);
            });
        }

        // ------------------------------------------------------------------ helpers

        ClaimsPageModel OpenClaims()
        {
            // The screen text serves as the assert message throughout, so a failed wait shows what
            // was on the screen.
            _app.Dashboard(AppSession.Anna, "1001");
            AppSession.Tap(AppSession.PageModel<DashboardPageModel>().OpenClaimsCommand);
            var list = AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => list.HasData), HeadlessHost.Screen.Text);
            return list;
        }

        /// <summary>
        /// Flattens the grouped list into one array in display order; the groups are keyed by
        /// heading, such as "Draft claims".
        /// </summary>
        static Claim[] Listed(ClaimsPageModel list) => HeadlessHost.Run(() => list.GroupedItems.SelectMany(g => g).ToArray());

        /// <summary>
        /// Reads the claim back through the service rather than from the list, so the asserts check
        /// what was actually stored.
        /// </summary>
        static Claim OnServer(int id) => HeadlessHost.RunAndWait(() => AppContainer.Resolve<IClaimService>().GetClaim(id, true));

        /// <summary>
        /// Takes the value of one specification key from any group. First throws if the key is
        /// missing, which fails the test.
        /// </summary>
        static string Spec(Claim claim, string key) => claim.SpecificationGroups.SelectMany(g => g.ClaimSpecifications).First(s => s.SpecificationKey == key).SpecificationValue;

        /// <summary>
        /// Runs create, then service claim, then the reason with key "LATE", and returns once the
        /// create wizard has loaded its field groups.
        /// </summary>
        static ClaimWizardCreatePageModel StartServiceClaim(ClaimsPageModel list)
        {
            AppSession.Tap(list.CreateClaimCommand);
            var create = AppSession.WaitForPageModel<CreateClaimPageModel>();
            Assert.True(AppSession.WaitFor(() => create.HasServiceClaim));
            AppSession.Tap(create.CreateServiceClaimCommand);
            var reason = AppSession.WaitForPageModel<PickClaimReasonPageModel>();
            AppSession.Tap(reason.PickReasonCommand, reason.Reasons.Single(r => r.ReasonKey == "LATE"));
            return Wizard<ClaimWizardCreatePageModel>(w => w.ClaimFieldGroups.Count);
        }

        /// <summary>Product claim for the chicken nuggets, reason "Damaged product", on the delivery it came with; at the quantity step.</summary>
        static ClaimWizardCreatePageModel StartProductClaim(ClaimsPageModel list)
        {
            AppSession.Tap(list.CreateClaimCommand);
            var create = AppSession.WaitForPageModel<CreateClaimPageModel>();
            Assert.True(AppSession.WaitFor(() => create.HasProductClaim));
            AppSession.Tap(create.CreateProductClaimCommand);
            var product = AppSession.WaitForPageModel<PickClaimProductPageModel>();
            AppSession.Screen("type Search nugg");
            Assert.True(AppSession.WaitFor(() => product.HasData), HeadlessHost.Screen.Text);
            // The search for "nugg" must finish loading before the product with SuKey "100102" is
            // picked from the narrowed list.
            AppSession.Tap(product.PickProductCommand, product.Products.Single(p => p.SuKey == "100102"));
            var type = AppSession.WaitForPageModel<PickClaimTypePageModel>();
            AppSession.Tap(type.PickTypeCommand, type.ClaimTypes.Single(t => t.TypeKey == "QUALITY"));
            var reason = AppSession.WaitForPageModel<PickClaimReasonPageModel>();
            AppSession.Tap(reason.PickReasonCommand, reason.Reasons.Single(r => r.ReasonKey == "DAMAGED"));
            var wizard = Wizard<ClaimWizardCreatePageModel>(w => w.ClaimFieldGroups.Count);
            // Picks the delivery that the product came with. The text "3 CS / 1200 PC" confirms
            // which delivered amount later tests cap the quantity by.
            AppSession.Tap(wizard.PickDeliveryCommand, true);
            var delivery = AppSession.WaitForPageModel<PickClaimDeliveryPageModel>();
            Assert.True(AppSession.WaitFor(() => delivery.HasData));
            AppSession.Tap(delivery.PickDeliveryCommand, delivery.Deliveries.First());
            AppSession.WaitForPageModel<ClaimWizardCreatePageModel>();
            Assert.True(HeadlessHost.WaitForText("3 CS / 1200 PC"), HeadlessHost.Screen.Text);
            AppSession.Screen("tap NEXT");                           // the quantity and unit step
            return wizard;
        }

        /// <summary>
        /// The field-group count is passed as a function because the create and edit wizards are
        /// separate types. Waiting until the count is above 0 means the wizard's fields have
        /// loaded.
        /// </summary>
        static T Wizard<T>(Func<T, int> groups) where T : class
        {
            var wizard = AppSession.WaitForPageModel<T>();
            Assert.True(AppSession.WaitFor(() => groups(wizard) > 0), HeadlessHost.Screen.Text);
            return wizard;
        }

        /// <summary>Saves a service claim as a draft through the create wizard; returns its id.</summary>
        static int SaveServiceDraft(ClaimsPageModel list)
        {
            // Snapshot of existing ids. Single() afterwards fails if more than one claim appeared.
            var before = Listed(list).Select(c => c.ClaimId).ToList();
            var wizard = StartServiceClaim(list);
            AppSession.Tap(wizard.SaveDraftCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => Listed(list).Any(c => !before.Contains(c.ClaimId))), HeadlessHost.Screen.Text);
            return Listed(list).Single(c => !before.Contains(c.ClaimId)).ClaimId;
        }

        static ClaimWizardEditPageModel OpenDraft(ClaimsPageModel list, int id)
        {
            AppSession.Tap(list.ClaimSelectedCommand, Listed(list).Single(c => c.ClaimId == id));
            return Wizard<ClaimWizardEditPageModel>(w => w.ClaimFieldGroups.Count);
        }

        /// <summary>A picture the host's file prompt is given (a width x height PNG made now).</summary>
        static string Picture(int width, int height)
        {
            // A Guid in the name keeps pictures from different tests apart in the shared temp
            // folder.
            var path = Path.Combine(Path.GetTempPath(), $"claim-{Guid.NewGuid():N}.png");
            using (var bitmap = new SKBitmap(width, height))
            {
                bitmap.Erase(SKColors.OrangeRed);
                using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                    File.WriteAllBytes(path, data.ToArray());
            }
            return path;
        }

        static void AddPicture(ClaimWizardCreatePageModel wizard, string path, bool takeIt = false)
        {
            // The count taken before adding lets the last wait confirm that exactly one picture
            // was added.
            var count = wizard.ClaimImageList.Count;
            AppSession.Tap(wizard.AddPictureCommand);
            AppSession.Tap(takeIt ? wizard.TakePictureCommand : wizard.ChoosePictureCommand);
            // Waits for the prompt that FilePicker.PickAsync puts on the screen ("type its path"),
            // then answers it with the picture's path. An empty answer would cancel, and a path
            // that does not exist would be asked again.
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("type its path")), HeadlessHost.Screen.Text);
            AppSession.Screen("answer " + path);
            Assert.True(AppSession.WaitFor(() => wizard.ClaimImageList.Count == count + 1), HeadlessHost.Screen.Text);
        }

        /// <summary>Reviews the wizard's claim and sends it from the summary; returns the new claim's id.</summary>
        static int ReviewAndSend(ClaimsPageModel list, ClaimWizardCreatePageModel wizard)
        {
            // Uses the same before/after snapshot as SaveServiceDraft, because sending a new claim
            // gives it a new id in the list.
            var before = Listed(list).Select(c => c.ClaimId).ToList();
            AppSession.Tap(wizard.ReviewCommand);
            var summary = AppSession.WaitForPageModel<ClaimSummaryPageModel>();
            AppSession.Tap(summary.SendCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => Listed(list).Any(c => !before.Contains(c.ClaimId))), HeadlessHost.Screen.Text);
            return Listed(list).Single(c => !before.Contains(c.ClaimId)).ClaimId;
        }

        // ------------------------------------------------------------------ jobs

        [Fact]
        public void J17_the_claims_list_sorts_searches_opens_a_claim_and_deletes_a_draft()
        {
            var list = OpenClaims();
            var draft = SaveServiceDraft(list);
            // A saved draft makes "Draft claims" the first group, and claim 402 is listed as a
            // sent (non-draft) claim.
            Assert.Equal("Draft claims", list.GroupedItems.First().Key);
            Assert.Contains(Listed(list), c => c.ClaimId == 402 && !c.IsDraftClaim);

            AppSession.Tap(list.OpenFilterCommand);
            var filter = AppSession.WaitForPageModel<ClaimsFilterPageModel>();
            Assert.Contains("Claim number", HeadlessHost.Screen.Text);
            // The sort is set on the filter's model directly, and SearchCommand applies it. The
            // check then requires ascending ids within each group only, because drafts still come
            // first.
            HeadlessHost.Run(() => { filter.Filter.SortField = ClaimsSortOption.ClaimId; filter.Filter.SortDirection = SortDirection.Asc; });
            AppSession.Tap(filter.SearchCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => list.GroupedItems.All(g => g.Select(c => c.ClaimId).SequenceEqual(g.Select(c => c.ClaimId).OrderBy(i => i)))));

            AppSession.Screen("type Search 402");
            Assert.Equal(new[] { 402 }, Listed(list).Select(c => c.ClaimId));
            AppSession.Tap(list.ClaimSelectedCommand, Listed(list).Single());
            Assert.Equal(402, AppSession.WaitForPageModel<ReadClaimPageModel>().Claim.ClaimId);
            AppSession.Screen("back");
            AppSession.WaitForPageModel<ClaimsPageModel>();
            // Clears the search so the draft is listed again before it is deleted.
            HeadlessHost.Run(() => list.SearchText = "");

            AppSession.Tap(list.DeleteClaimCommand, Listed(list).Single(c => c.ClaimId == draft));
            Assert.True(AppSession.WaitFor(() => Listed(list).All(c => c.ClaimId != draft)), HeadlessHost.Screen.Text);
            // Checks the service as well as the list, so the delete must reach storage and not
            // only hide the row.
            Assert.DoesNotContain(HeadlessHost.RunAndWait(() => AppContainer.Resolve<IClaimService>().GetClaims(true)), c => c.ClaimId == draft);
        }

        [Fact]
        public void J18_a_product_claim_is_sent_and_a_service_claim_saved_as_draft_through_the_wizard()
        {
            var list = OpenClaims();
            var wizard = StartProductClaim(list);
            // Pressing NEXT with no quantity shows "Required field" and keeps the wizard at
            // position 1, the quantity step.
            AppSession.Screen("tap NEXT");
            Assert.Contains("Required field", HeadlessHost.Screen.Text);
            Assert.Equal(1, wizard.CurrentPosition);

            // 2 pieces fits within the 1200 pieces delivered. The next step takes the best-before
            // date, which the summary check finds under the specification key BBDATE.
            AppSession.Screen("type QUANTITY 2");
            AppSession.Screen("tap PC");
            AppSession.Screen("tap NEXT");
            AppSession.Screen("type date 2027-03-01");
            AppSession.Screen("tap NEXT");
            AddPicture(wizard, Picture(80, 60));
            var sent = OnServer(ReviewAndSend(list, wizard));
            Assert.Equal("OPEN", sent.StateKey);
            Assert.Equal(2m, sent.Quantity);
            Assert.Equal("PC", sent.UomKey);
            // The first delivery picked in StartProductClaim is stored as the claim's delivery
            // key.
            Assert.Equal("DD-6901", sent.DeliveryKey);
            Assert.Equal("2027-03-01", Spec(sent, "BBDATE"));
            Assert.Single(sent.Images);

            var service = StartServiceClaim(list);
            AppSession.Screen("type 2 Chef Anna");                   // the contact name, a text field
            AppSession.Screen("type E-MAIL kitchen@lorrevex.test");
            // YES answers the guest-involved question, and that answer makes NEXT lead to the
            // emergency call step.
            AppSession.Screen("tap YES");
            AppSession.Screen("tap NEXT");                           // a guest involved: the emergency call step
            AppSession.Screen("tap +31 30 1234599");
            // PhoneDialer.Open writes "[dial] " and the number to the screen, so the transcript
            // shows that the tapped number was dialled.
            Assert.Contains("[dial] +31 30 1234599", HeadlessHost.Screen.Transcript);
            AppSession.Screen("tap checkbox");                       // the emergency was called
            AppSession.Screen("tap BACK");
            var before = Listed(list).Select(c => c.ClaimId).ToList();
            // The secondary command shows a choice that includes SAVE DRAFT, which saves the draft
            // without going through the review.
            AppSession.Tap(service.SecondaryCommand);
            AppSession.Screen("tap SAVE DRAFT");
            Assert.True(AppSession.WaitFor(() => Listed(list).Any(c => !before.Contains(c.ClaimId))), HeadlessHost.Screen.Text);
            var draft = OnServer(Listed(list).Single(c => !before.Contains(c.ClaimId)).ClaimId);
            Assert.Equal("DRAFT", draft.StateKey);
            Assert.Equal("kitchen@lorrevex.test", Spec(draft, "EMAIL"));
            // Yes/no answers are stored as the strings "True" or "False" in the specifications.
            Assert.Equal("True", Spec(draft, "GUESTINVOLVED"));
            Assert.Equal("Chef Anna", Spec(draft, "CONTACTNAME"));
            Assert.Equal("True", Spec(draft, "GUESTEMERGENCY"));

            // Reopened, the ticked box stays ticked.
            var edit = OpenDraft(list, draft.ClaimId);
            // NEXT goes to the emergency step, where the reopened draft's GUESTEMERGENCY field
            // must read true.
            AppSession.Screen("tap NEXT");
            Assert.Equal(true, edit.GetFieldByKey("GUESTEMERGENCY").Value);
        }

        [Fact]
        public void J19_a_draft_is_edited_saved_and_sent_and_another_draft_deleted()
        {
            var list = OpenClaims();
            var id = SaveServiceDraft(list);
            var wizard = OpenDraft(list, id);
            // Types into field 3, the contact phone. The save then raises the stored Version to 2,
            // which shows the edit reached the server.
            AppSession.Screen("type 3 +31 30 7654321");
            AppSession.Tap(wizard.SaveDraftCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => OnServer(id).Version == 2));
            Assert.Equal("DRAFT", OnServer(id).StateKey);
            Assert.Equal("+31 30 7654321", Spec(OnServer(id), "CONTACTPHONE"));

            wizard = OpenDraft(list, id);
            AppSession.Tap(wizard.ReviewCommand);
            // Sending an edited draft through the summary turns the same id into an open claim; no
            // new id is created.
            AppSession.Tap(AppSession.WaitForPageModel<ClaimSummaryPageModel>().SendCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => Listed(list).Any(c => c.ClaimId == id && !c.IsDraftClaim)), HeadlessHost.Screen.Text);
            Assert.Equal("OPEN", OnServer(id).StateKey);

            var other = SaveServiceDraft(list);
            wizard = OpenDraft(list, other);
            // A draft is deleted from inside the edit wizard here, while J17 deletes one from the
            // list.
            AppSession.Tap(wizard.DeleteDraftCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => Listed(list).All(c => c.ClaimId != other)), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void J20_a_sent_claim_reads_with_its_change_log()
        {
            var list = OpenClaims();
            AppSession.Tap(list.ClaimSelectedCommand, Listed(list).Single(c => c.ClaimId == 402));
            var read = AppSession.WaitForPageModel<ReadClaimPageModel>();
            // The change log loads after the page opens, so the test waits for its heading before
            // reading the screen.
            Assert.True(HeadlessHost.WaitForText("Change log"), HeadlessHost.Screen.Text);
            var screen = HeadlessHost.Screen.Text;
            Assert.Contains("#402", screen);
            Assert.Contains("Product missing", screen);
            Assert.Contains("Chicken nuggets", screen);
            // Only the text from "Change log" onward is searched, so "Draft" and "Open" elsewhere
            // on the page cannot satisfy the order check.
            var log = screen.Substring(screen.IndexOf("Change log"));
            Assert.True(log.IndexOf("Draft") < log.IndexOf("Open"), log);
            // The log names the user who made the changes.
            Assert.Contains(AppSession.Anna, log);
        }

        // ------------------------------------------------------------------ rules

        [Fact]
        public void A_required_field_left_empty_stops_the_review_but_not_a_draft_and_a_bad_email_stops_both()
        {
            var list = OpenClaims();
            var wizard = StartServiceClaim(list);
            // "anna@" has no domain, so ReviewCommand leaves the wizard open and marks the EMAIL
            // field invalid.
            AppSession.Screen("type E-MAIL anna@");
            AppSession.Tap(wizard.ReviewCommand);
            Assert.NotNull(AppSession.PageModel<ClaimWizardCreatePageModel>());
            Assert.False(wizard.GetFieldByKey("EMAIL").IsValid);

            AppSession.Screen("type E-MAIL anna.jansen@lorrevex.test");
            // Clearing the contact name in the model, with a valid e-mail, also blocks the review.
            HeadlessHost.Run(() => wizard.GetFieldByKey("CONTACTNAME").Value = "");
            AppSession.Tap(wizard.ReviewCommand);
            Assert.NotNull(AppSession.PageModel<ClaimWizardCreatePageModel>());
            Assert.False(wizard.GetFieldByKey("CONTACTNAME").IsValid);

            // A required text is only a warning: the draft may be saved without it.
            var before = Listed(list).Select(c => c.ClaimId).ToList();
            AppSession.Tap(wizard.SaveDraftCommand);
            AppSession.WaitForPageModel<ClaimsPageModel>();
            Assert.True(AppSession.WaitFor(() => Listed(list).Any(c => !before.Contains(c.ClaimId))), HeadlessHost.Screen.Text);
        }

        [Fact]
        public void The_claimed_quantity_is_capped_by_what_was_delivered_in_the_chosen_unit()
        {
            var list = OpenClaims();
            var wizard = StartProductClaim(list);
            var quantity = wizard.GetFieldByKey("QUANTITY");
            // The unit is cases at first: 4 cases is more than the 3 delivered, so the quantity is
            // invalid.
            AppSession.Screen("type QUANTITY 4");
            AppSession.Tap(wizard.ReviewCommand);
            Assert.False(quantity.IsValid);                    // 3 cases were delivered
            AppSession.Tap(wizard.SaveDraftCommand);           // the quantity is checked for a draft too
            Assert.NotNull(AppSession.PageModel<ClaimWizardCreatePageModel>());
            // The blocked draft save shows an alert that must be answered before the wizard takes
            // more commands.
            Assert.True(HeadlessHost.WaitForText("answer: OK"), HeadlessHost.Screen.Text);
            AppSession.Screen("answer OK");

            // Switching to pieces makes 4 valid against 1200, so the review reaches the summary.
            // After EDIT, a quantity of 0 is invalid too.
            AppSession.Screen("tap PC");                       // 1200 pieces were delivered
            AppSession.Tap(wizard.ReviewCommand);
            Assert.True(quantity.IsValid);
            Assert.NotNull(AppSession.WaitForPageModel<ClaimSummaryPageModel>());
            AppSession.Screen("tap EDIT");
            AppSession.WaitForPageModel<ClaimWizardCreatePageModel>();
            AppSession.Screen("type QUANTITY 0");
            AppSession.Tap(wizard.ReviewCommand);
            Assert.False(quantity.IsValid);
        }

        [Theory]
        [InlineData(true, "DRAFT")]
        [InlineData(false, "OPEN")]
        public void Updating_a_draft_keeps_it_a_draft_and_sending_transfers_it(bool isDraft, string state)
        {
            var list = OpenClaims();
            var id = SaveServiceDraft(list);
            var claim = OnServer(id);
            // Calls the service directly. With isDraft true the claim stays DRAFT with no
            // TransferDate; with false it becomes OPEN and gets a TransferDate.
            var result = HeadlessHost.RunAndWait(() => AppContainer.Resolve<IClaimService>().UpdateClaim(claim, isDraft));
            Assert.Equal(SynchronizationTaskStatus.Succeeded, result.Status);
            Assert.Equal(state, OnServer(id).StateKey);
            Assert.Equal(state == "OPEN", OnServer(id).TransferDate != null);
        }

        [Fact]
        public void Pictures_are_uploaded_scaled_down_and_no_more_than_the_field_allows()
        {
            var list = OpenClaims();
            var wizard = StartProductClaim(list);
            AppSession.Screen("type QUANTITY 1");
            // A taken photo is scaled to at most 1500 px on its long side: 2400×1600 times
            // 1500/2400 gives 1500×1000.
            AddPicture(wizard, Picture(2400, 1600), takeIt: true);   // a photo: at most 1500 px
            // Gallery pictures are halved: 2400×1600 becomes 1200×800, and 100×100 becomes 50×50.
            AddPicture(wizard, Picture(2400, 1600));                 // from the gallery: half size
            AddPicture(wizard, Picture(100, 100));                   // half size again
            // With 3 pictures the field is full, so adding another shows an alert instead of the
            // file prompt.
            AppSession.Tap(wizard.AddPictureCommand);                // the field allows 3
            Assert.True(HeadlessHost.WaitForText("answer: OK"), HeadlessHost.Screen.Text);
            AppSession.Screen("answer OK");

            var sent = OnServer(ReviewAndSend(list, wizard));
            using (var http = new HttpClient())
            {
                // Each stored image is downloaded, and DecodeBounds reads only its size, in upload
                // order.
                var sizes = sent.Images.Select(i => SKBitmap.DecodeBounds(http.GetByteArrayAsync(i.Path).Result)).Select(b => (b.Width, b.Height)).ToList();
                Assert.Equal(new[] { (1500, 1000), (1200, 800), (50, 50) }, sizes);
            }
        }
    }
}
