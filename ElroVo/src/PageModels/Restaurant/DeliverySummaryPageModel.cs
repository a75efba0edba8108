/*
 * Loads the summary of one delivery and turns the service response into a DeliverySummaryViewModel
 * made of titled sections that the page binds to. Init receives the delivery id as a boxed Int64
 * and calls GetData. GetData sets IsLoading, fetches the delivery and builds sections only when
 * the response's display state key is "CLOSED". Freight group names are looked up one freight
 * entry at a time. A separate image overlay shares Images and IsShowingImageOverlay between two
 * commands: opening copies a note's image list in, and closing only hides it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.ViewModels;
using Talteto.Shared.ViewModels.DeliverySummary;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DeliverySummaryPageModel : BasePageModel
    {
        private readonly ILookupService _lookupService;
        private readonly IDeliveryService _deliveryService;

        /// <summary>
        /// Starts as an empty collection so the overlay has a list to bind before any note is
        /// opened. OpenImageOverlay replaces it with a note's collection instead of adding to it.
        /// </summary>
        private ObservableCollection<string> images = new ObservableCollection<string>();
        /// <summary>
        /// Each setter here returns early when Object.Equals matches, so assigning the same
        /// instance raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<string> Images { get => images; set { if (System.Object.Equals(images, value)) return; images = value; RaisePropertyChanged(); } }

        ICommand _openImageOverlayCommand;
        public ICommand OpenImageOverlayCommand { get => _openImageOverlayCommand; set { if (System.Object.Equals(_openImageOverlayCommand, value)) return; _openImageOverlayCommand = value; RaisePropertyChanged(); } }

        ICommand _closeImageOverlayCommand;
        public ICommand CloseImageOverlayCommand { get => _closeImageOverlayCommand; set { if (System.Object.Equals(_closeImageOverlayCommand, value)) return; _closeImageOverlayCommand = value; RaisePropertyChanged(); } }

        bool _isShowingImageOverlay;
        public bool IsShowingImageOverlay { get => _isShowingImageOverlay; set { if (_isShowingImageOverlay == value) return; _isShowingImageOverlay = value; RaisePropertyChanged(); } }


        public DeliverySummaryPageModel(IDeliveryService deliveryService, ILookupService lookupService)
        {
            _lookupService = lookupService;
            _deliveryService = deliveryService;
            // The command parameter is typed as DriverNoteViewModel, which is the item type
            // GetData builds for the QIP notes section.
            OpenImageOverlayCommand = new Command<DriverNoteViewModel>(x => OpenImageOverlay(x));

            // Closing only clears the flag. Images keeps the last note's pictures until another
            // note is opened.
            CloseImageOverlayCommand = new Command(() =>
            {
                IsShowingImageOverlay = false;
            });
        }

        DeliverySummaryViewModel _summary;
        public DeliverySummaryViewModel Summary { get => _summary; set { if (System.Object.Equals(_summary, value)) return; _summary = value; RaisePropertyChanged(); } }

        bool _summaryAvailable;
        public bool SummaryAvailable { get => _summaryAvailable; set { if (_summaryAvailable == value) return; _summaryAvailable = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Because this is async void, Init returns to its caller before GetData finishes, and
        /// GetData handles its own exceptions. Only a boxed long matches the pattern: a boxed int
        /// such as 42 loads nothing, while 42L loads delivery 42.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData is Int64 id)
            {
                await GetData(id);
            }
        }

        /// <summary>
        /// Assigns the note's own collection instance, so the overlay shows exactly the list built
        /// for that note in GetData.
        /// </summary>
        private void OpenImageOverlay(DriverNoteViewModel x)
        {
            Images = x.Images;
            IsShowingImageOverlay = true;
        }

        private async Task GetData(long id)
        {
            try
            {
                // Set before the await so the loading state covers the whole fetch. The finally
                // block resets it on every path, including when no summary is built.
                IsLoading = true;
                var request = await _deliveryService.GetDeliverySummary(id);
                // A null response or any display state other than "CLOSED" leaves Summary
                // unassigned and shows no alert.
                if (request != null && request.DisplayStateKey == "CLOSED")
                {
                    // This is set before the sections are built, so it stays true even when a
                    // later step throws and Summary is never assigned.
                    SummaryAvailable = true;
                    var summary = new DeliverySummaryViewModel();
                    // The order of Items is the display order: four fixed rows, then the optional
                    // driver and driver's note, then the sign-off time and signer. A missing date
                    // gives a null value but still adds its row.
                    var details = new DeliverySummaryKeyValueViewModel
                    {
                        Title = GetTranslationForKey("deliverysummary.section.details.label"),
                        Items = new List<KeyValuePair<string, string>>
                        {
                            new KeyValuePair<string, string>(GetTranslationForKey("deliverysummary.field.deliveryid.label"), request.DeliKey),

                            new KeyValuePair<string, string>(
                                GetTranslationForKey("deliverysummary.field.deliverydate.label"),
                                request.DeliDate?.ToString()),

                            new KeyValuePair<string, string>(
                                GetTranslationForKey("deliverysummary.field.plannedarrival.label"),
                                request.PlannedArrivalDate?.ToString()),

                            new KeyValuePair<string, string>(
                                GetTranslationForKey("deliverysummary.field.arrivaltime.label"),
                                request.ActualArrivalDate?.ToString()),
                        }
                    };

                    // Only the first driver is shown, and below only the first store feedback note
                    // is shown.
                    if (request.Drivers.Any())
                    {
                        details.Items.Add(new KeyValuePair<string, string>(
                            GetTranslationForKey("deliverysummary.field.driver.label"),
                            request.Drivers.FirstOrDefault().LongDescr));
                    }

                    if (request.StoreFeedback.Any())
                    {
                        details.Items.Add(new KeyValuePair<string, string>(
                            GetTranslationForKey("deliverysummary.field.driversnote.label"),
                            request.StoreFeedback.FirstOrDefault().NoteComment));
                    }

                    // These two rows are always added. A missing Signature or SignDate yields null
                    // values rather than dropping the rows.
                    details.Items.Add(new KeyValuePair<string, string>(
                        GetTranslationForKey("deliverysummary.field.signofftime.label"),
                        request.Signature?.SignDate?.ToString()));

                    details.Items.Add(new KeyValuePair<string, string>(
                        GetTranslationForKey("deliverysummary.field.signoffby.label"),
                        request.Signature?.SignedBy));

                    summary.SummaryDetails = details;

                    // The section exists only if at least one entry has task type "QIP". HasError
                    // checks every entry, while Items keeps only "QIP" entries. For example, one
                    // valid "QIP" entry plus another task type with a constraint message gives
                    // HasError true, yet the listed item shows no message.
                    if (request.QIP.Any(x => x.TrxCfgTaskType == "QIP"))
                    {
                        summary.QIP = new DeliverySummaryQIPViewModel
                        {
                            Title = GetTranslationForKey("tripstop.tasktype.qip.label"),
                            HasError = request.QIP.Any(x => !string.IsNullOrEmpty(x.QipConstraintMessage)),
                            Items = request.QIP.Where(x => x.TrxCfgTaskType == "QIP").Select(qst => new DeliverySummaryQIPItemViewModel
                            {
                                LongDescr = qst.LongDescr,
                                NumVal = qst.NumVal,
                                QipConstraintMessage = qst.QipConstraintMessage,
                            }).ToList()
                        };
                    }

                    // ReturnedEmpties, DeliveredEmpties, ChildAidBags, PromotionReturns,
                    // OneWayEmpties and QIPNotes are filled in on objects the summary already
                    // holds. QIP and FreightDelivery are instead created here. A missing unloaded
                    // quantity is shown as 0.
                    if (request.PickupRaHead.PickupRas.Any())
                    {
                        summary.ReturnedEmpties.Title = GetTranslationForKey("tripstop.tasktype.pickupra.label");
                        summary.ReturnedEmpties.Items = request.PickupRaHead.PickupRas.Select(
                            ra => new DriverEmptyViewModel
                            { RAKey = ra.DistRaKey, ItemType = ra.DistRaLongDescr, Quantity = (int?)ra.QtyUnload ?? 0, ImageLocation = ra.PicturePath }).ToList();
                    }

                    // Delivered empties also carry the planned quantity, with a missing value
                    // shown as 0, so the view can compare planned and actual quantities.
                    if (request.UnloadRaHead.UnloadRas.Any())
                    {
                        summary.DeliveredEmpties.Title = GetTranslationForKey("tripstop.tasktype.unloadra.label");
                        summary.DeliveredEmpties.Items = request.UnloadRaHead.UnloadRas.Select(
                            ra => new DriverEmptyViewModel
                            {
                                RAKey = ra.DistRaKey,
                                ItemType = ra.DistRaLongDescr,
                                Quantity = (int?)ra.QtyUnload ?? 0,
                                PlannedQuantity = (int?)ra.PlannedQtyUnload ?? 0,
                                ImageLocation = ra.PicturePath
                            }).ToList();
                    }

                    // The section depends on the AvailableChildAidBags flag compared with true,
                    // not on whether ChildAidBags has items. Each bag is shown as its barcode
                    // only.
                    if (request.AvailableChildAidBags == true)
                    {
                        summary.ChildAidBags.Title = GetTranslationForKey("tripstop.tasktype.childaidbag.label");
                        summary.ChildAidBags.Items = request.ChildAidBags.Select(ca => ca.Barcode).ToList();
                    }

                    // Each promo return becomes one group holding its returnable goods. For
                    // example, QtyOrd 5 and QtyReturned 3 gives Quantity 3 and LessThanPlanned
                    // true. When QtyReturned is null, Quantity is 0 and both flags are false,
                    // because lifted comparisons with null return false.
                    if (request.PromoReturns.Any())
                    {
                        summary.PromotionReturns.Title = GetTranslationForKey("tripstop.tasktype.promoreturns.label");
                        var group = new List<DeliverySummaryPromoReturnGroupViewModel>();
                        foreach (var promoReturn in request.PromoReturns)
                        {
                            var promoReturnGroup = new DeliverySummaryPromoReturnGroupViewModel()
                            {
                                LongDescription = promoReturn.LongDescr,
                                ShortDescription = promoReturn.ShortDescr
                            };

                            foreach (var goodReturnable in promoReturn.ReturnableGoods)
                            {
                                promoReturnGroup.Items.Add(new DeliverySummaryPromoReturnItemViewModel()
                                {
                                    MaterialKey = goodReturnable.MatKey,
                                    ShortDescription = goodReturnable.ShortDescr,
                                    Quantity = (int)(goodReturnable.QtyReturned ?? 0),
                                    QtyUomKey = goodReturnable.QtyUomKey,
                                    MoreThanPlanned = goodReturnable.QtyOrd < goodReturnable.QtyReturned,
                                    LessThanPlanned = goodReturnable.QtyOrd > goodReturnable.QtyReturned
                                });
                            }

                            group.Add(promoReturnGroup);
                        }

                        summary.PromotionReturns.Items = group;
                    }

                    // This follows the same flag-driven pattern as child aid bags and shows
                    // barcodes only.
                    if (request.AvailableOneWayEmpties == true)
                    {
                        summary.OneWayEmpties.Title = GetTranslationForKey("tripstop.tasktype.onewayempty.label");
                        summary.OneWayEmpties.Items = request.OneWayEmpties.Select(ca => ca.Barcode).ToList();
                    }

                    // Notes come from every QIP entry, whatever its task type, and are flattened
                    // into one list. Each note's image SAS URLs are copied into a new
                    // ObservableCollection, which OpenImageOverlay later shows.
                    if (request.QIP.Any())
                    {
                        summary.QIPNotes.Title = GetTranslationForKey("tripstop.tasktype.qipnote.label");
                        summary.QIPNotes.Items = request.QIP.SelectMany(x => x.QipNotes.Select(n => new DriverNoteViewModel
                        {
                            Note = n.NoteComment,
                            Images = new ObservableCollection<string>(n.NoteImageUrls
                                .Select(s => s.SasUrl).ToList())
                        })).ToList();
                    }

                    // Each freight entry becomes one group whose rows are the planned SSCCs, each
                    // marked as an error when it is missing from the scanned list. For example,
                    // planned {A, B} and scanned {B, C} gives PlannedCount 2, Count 2, A flagged
                    // and B not. C is counted but gets no row.
                    if (request.Freight.Any())
                    {
                        var freightView = new DeliverySummaryFreightViewModel();
                        freightView.Title = GetTranslationForKey("tripstop.tasktype.freightdelivery.label");
                        foreach (var freight in request.Freight)
                        {
                            // The group name is awaited inside the loop, so one lookup runs per
                            // freight entry, in order.
                            var groupName = await _lookupService.GetValueForKey("TEMPERATUREGROUP", String.Empty, freight.TemperatureZone);
                            var groupView = new DeliverySummaryFreightGroupViewModel
                            {
                                GroupName = groupName,
                                PlannedCount = freight.PlannedSsccs.Count,
                                Count = freight.Ssccs.Count
                            };

                            foreach (var plannedSscc in freight.PlannedSsccs)
                            {
                                var freightView1 = new DeliverySummaryFreightItemViewModel
                                {
                                    SSCC = plannedSscc,
                                    HasError = !freight.Ssccs.Contains(plannedSscc)
                                };

                                groupView.Items.Add(freightView1);
                            }
                            
                            freightView.Items.Add(groupView);
                        }

                        summary.FreightDelivery = freightView;
                    }

                    // Assigned once with every section complete, so bindings see a single change
                    // instead of partial updates.
                    Summary = summary;
                }
            }
            catch (Exception e)
            {
                // The error reporter and dialog service come from the base page model. IsLoading
                // is cleared only after the alert call completes.
                _errorReportingService.ReportError(e);
                await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverysummary.error.couldntloadsummary.label"),
                                            GetTranslationForKey("generic.error.erroroccurredtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
