/*
 * Drives a delivery check screen in which every delivered line sits in one of three sections
 * (Check, Done, Issue), grouped by SSCC and temperature group. Init loads the delivery's
 * check-and-swipe data through IDeliveryCheckService, lays any locally cached line states over it,
 * and builds DeliveryCheckList; ApplyFilters derives FilteredDeliveryCheckList from it for
 * display. Swipes, the product menu, mark-all and saved claims all move items between sections
 * with the same remove-then-add helpers, and then the whole state is written back to the local
 * cache. CompleteDelivery sends Issue lines as BAD and Done lines as GOOD once nothing is left to
 * check or the user forces it, and then locks the page read-only. Overlays are built once in
 * SetupOverlays and shown through the base ShowOverlay after their header properties are set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FormsToolkit;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.DeliveryCheck;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant.DeliveryCheck
{
    public class DeliveryCheckPageModel : BasePageModel
    {
        /// <summary>
        /// Delivery passed to Init. Its DeliveryDate drives the server calls, DeliveryKey keys the
        /// local line cache, and DeliveryId keys the checked flag that SaveToCache sets or clears.
        /// </summary>
        private Talteto.Models.Restaurant.Deliveries.Delivery deliverydata;

        public Talteto.Models.Restaurant.Deliveries.Delivery Delivery
        {
            get => deliverydata;
            set
            {
                if (Equals(deliverydata, value))
                {
                    return;
                }

                deliverydata = value;
                RaisePropertyChanged(nameof(Delivery));
            }
        }

        private bool loading;

        /// <summary>
        /// True while PopulateDeliveryDetails is fetching. Its finally block resets it together
        /// with IsBusy and IsRefreshing.
        /// </summary>
        public bool Loading
        {
            get => loading;
            set
            {
                if (loading == value)
                {
                    return;
                }

                loading = value;
                RaisePropertyChanged(nameof(Loading));
            }
        }

        private bool readOnlyMode;

        /// <summary>
        /// Set by SetReadOnlyMode on each load and after a successful CompleteDelivery. When it is
        /// true, swipes only raise ShowToast and PrepareProductMenu hides every action that would
        /// change a line.
        /// </summary>
        public bool ReadOnlyMode
        {
            get => readOnlyMode;
            set
            {
                if (readOnlyMode == value)
                {
                    return;
                }

                readOnlyMode = value;
                RaisePropertyChanged(nameof(ReadOnlyMode));
            }
        }

        private bool showToast;

        /// <summary>
        /// Set to true when a swipe is rejected because the page is read-only.
        /// </summary>
        public bool ShowToast
        {
            get => showToast;
            set
            {
                if (showToast == value)
                {
                    return;
                }

                showToast = value;
                RaisePropertyChanged(nameof(ShowToast));
            }
        }

        private DeliveryCheckType selectedSection = DeliveryCheckType.Check;

        /// <summary>
        /// Section currently on screen, starting at Check. PrepareProductMenu reads it to decide
        /// which moves to offer, so it is expected to match the section the tapped item came from.
        /// </summary>
        public DeliveryCheckType SelectedSection
        {
            get => selectedSection;
            set
            {
                if (selectedSection == value)
                {
                    return;
                }

                selectedSection = value;
                RaisePropertyChanged(nameof(SelectedSection));
            }
        }

        /// <summary>
        /// The delivery check service handles both server calls and the local line cache. The
        /// lookup service only supplies the temperature groups for the filters in Init.
        /// </summary>
        private readonly IDeliveryCheckService _deliveryCheckService;
        private readonly ILookupService _lookupService;

        /// <summary>
        /// Holds one sub-filter per section (CheckFilter, DoneFilter, IssueFilter). ReverseInit
        /// replaces the whole object when the filter page returns a new instance.
        /// </summary>
        private DeliveryCheckFilterViewModel filter = new DeliveryCheckFilterViewModel();

        public DeliveryCheckFilterViewModel Filter
        {
            get => filter;
            // IssuesLeftInCheck and ReadyToComplete both read CheckFilter.IsFiltered, so both are
            // raised again whenever the filter object is swapped.
            set
            {
                if (Equals(filter, value))
                {
                    return;
                }

                filter = value;
                RaisePropertyChanged(nameof(IssuesLeftInCheck));
                RaisePropertyChanged(nameof(ReadyToComplete));
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// Working value for the quantity overlay. PrepareProductMenu seeds it from the line's
        /// DeliveredCases, and only ConfirmNewQuantity writes it back to the line.
        /// </summary>
        private int newQuantity;

        /// <summary>
        /// The quantity overlay confirms only for a product whose quantity may be adjusted.
        /// </summary>
        public bool CanConfirm => CurrentProduct?.DeliveryLine.QtyCanBeAdjusted == true;

        public int NewQuantity
        {
            get => newQuantity;
            set
            {
                if (newQuantity == value)
                {
                    return;
                }

                newQuantity = value;
                RaisePropertyChanged(nameof(CanConfirm));
                RaisePropertyChanged(nameof(NewQuantity));
            }
        }

        private bool wasCreatingClaim;

        /// <summary>
        /// Within this class these claim flags are only cleared, in ConfirmNewQuantity's finally
        /// block.
        /// </summary>
        public bool WasCreatingClaim
        {
            get => wasCreatingClaim;
            set
            {
                if (wasCreatingClaim == value)
                {
                    return;
                }

                wasCreatingClaim = value;
                RaisePropertyChanged(nameof(WasCreatingClaim));
            }
        }

        private bool wasClosingClaim;

        public bool WasClosingClaim
        {
            get => wasClosingClaim;
            set
            {
                if (wasClosingClaim == value)
                {
                    return;
                }

                wasClosingClaim = value;
                RaisePropertyChanged(nameof(WasClosingClaim));
            }
        }

        #region Commands

        /// <summary>
        /// Every command below is assigned once in the constructor. The setters exist for change
        /// notification only.
        /// </summary>
        private ICommand changeSectionCommand;

        public ICommand ChangeSectionCommand
        {
            get => changeSectionCommand;
            set
            {
                if (Equals(changeSectionCommand, value))
                {
                    return;
                }

                changeSectionCommand = value;
                RaisePropertyChanged(nameof(ChangeSectionCommand));
            }
        }

        private ICommand swipeLeftCommand;

        public ICommand SwipeLeftCommand
        {
            get => swipeLeftCommand;
            set
            {
                if (Equals(swipeLeftCommand, value))
                {
                    return;
                }

                swipeLeftCommand = value;
                RaisePropertyChanged(nameof(SwipeLeftCommand));
            }
        }

        private ICommand swipeRightCommand;

        public ICommand SwipeRightCommand
        {
            get => swipeRightCommand;
            set
            {
                if (Equals(swipeRightCommand, value))
                {
                    return;
                }

                swipeRightCommand = value;
                RaisePropertyChanged(nameof(SwipeRightCommand));
            }
        }

        private ICommand markAllDoneCommand;

        public ICommand MarkAllDoneCommand
        {
            get => markAllDoneCommand;
            set
            {
                if (Equals(markAllDoneCommand, value))
                {
                    return;
                }

                markAllDoneCommand = value;
                RaisePropertyChanged(nameof(MarkAllDoneCommand));
            }
        }

        private ICommand showProductMenuCommand;

        public ICommand ShowProductMenuCommand
        {
            get => showProductMenuCommand;
            set
            {
                if (Equals(showProductMenuCommand, value))
                {
                    return;
                }

                showProductMenuCommand = value;
                RaisePropertyChanged(nameof(ShowProductMenuCommand));
            }
        }

        private ICommand addQuantityCommand;

        public ICommand AddQuantityCommand
        {
            get => addQuantityCommand;
            set
            {
                if (Equals(addQuantityCommand, value))
                {
                    return;
                }

                addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        private ICommand removeQuantityCommand;

        public ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;
            set
            {
                if (Equals(removeQuantityCommand, value))
                {
                    return;
                }

                removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        private ICommand confirmNewQuantityCommand;

        public ICommand ConfirmNewQuantityCommand
        {
            get => confirmNewQuantityCommand;
            set
            {
                if (Equals(confirmNewQuantityCommand, value))
                {
                    return;
                }

                confirmNewQuantityCommand = value;
                RaisePropertyChanged(nameof(ConfirmNewQuantityCommand));
            }
        }

        private ICommand pullToRefreshCommand;

        public ICommand PullToRefreshCommand
        {
            get => pullToRefreshCommand;
            set
            {
                if (Equals(pullToRefreshCommand, value))
                {
                    return;
                }

                pullToRefreshCommand = value;
                RaisePropertyChanged(nameof(PullToRefreshCommand));
            }
        }

        private ICommand forceRefreshCommand;

        public ICommand ForceRefreshCommand
        {
            get => forceRefreshCommand;
            set
            {
                if (Equals(forceRefreshCommand, value))
                {
                    return;
                }

                forceRefreshCommand = value;
                RaisePropertyChanged(nameof(ForceRefreshCommand));
            }
        }

        private ICommand manualQuantityCommand;

        public ICommand ManualQuantityCommand
        {
            get => manualQuantityCommand;
            set
            {
                if (Equals(manualQuantityCommand, value))
                {
                    return;
                }

                manualQuantityCommand = value;
                RaisePropertyChanged(nameof(ManualQuantityCommand));
            }
        }

        private ICommand completeDeliveryCheckCommand;

        public ICommand CompleteDeliveryCheckCommand
        {
            get => completeDeliveryCheckCommand;
            set
            {
                if (Equals(completeDeliveryCheckCommand, value))
                {
                    return;
                }

                completeDeliveryCheckCommand = value;
                RaisePropertyChanged(nameof(CompleteDeliveryCheckCommand));
            }
        }

        private ICommand forceCompleteDeliveryCommand;

        public ICommand ForceCompleteDeliveryCommand
        {
            get => forceCompleteDeliveryCommand;
            set
            {
                if (Equals(forceCompleteDeliveryCommand, value))
                {
                    return;
                }

                forceCompleteDeliveryCommand = value;
                RaisePropertyChanged(nameof(ForceCompleteDeliveryCommand));
            }
        }

        private ICommand showInfoCommand;

        public ICommand ShowInfoCommand
        {
            get => showInfoCommand;
            set
            {
                if (Equals(showInfoCommand, value))
                {
                    return;
                }

                showInfoCommand = value;
                RaisePropertyChanged(nameof(ShowInfoCommand));
            }
        }

        private ICommand closeDeliveryCheckCommand;

        public ICommand CloseDeliveryCheckCommand
        {
            get => closeDeliveryCheckCommand;
            set
            {
                if (Equals(closeDeliveryCheckCommand, value))
                {
                    return;
                }

                closeDeliveryCheckCommand = value;
                RaisePropertyChanged(nameof(CloseDeliveryCheckCommand));
            }
        }

        private ICommand cancelOverlayCommand;

        public ICommand CancelOverlayCommand
        {
            get => cancelOverlayCommand;
            set
            {
                if (Equals(cancelOverlayCommand, value))
                {
                    return;
                }

                cancelOverlayCommand = value;
                RaisePropertyChanged(nameof(CancelOverlayCommand));
            }
        }

        private ICommand openCameraCommand;

        public ICommand OpenCameraCommand
        {
            get => openCameraCommand;
            set
            {
                if (Equals(openCameraCommand, value))
                {
                    return;
                }

                openCameraCommand = value;
                RaisePropertyChanged(nameof(OpenCameraCommand));
            }
        }

        #endregion Commands

        #region Overlays

        /// <summary>
        /// Overlay instances are created in SetupOverlays. They are shown only through the Show
        /// methods at the end of the class, which set the title and colours first.
        /// </summary>
        private Overlay p_ProductOverlay;

        protected Overlay ProductOverlay
        {
            get => p_ProductOverlay;
            set
            {
                if (Equals(p_ProductOverlay, value))
                {
                    return;
                }

                p_ProductOverlay = value;
                RaisePropertyChanged(nameof(ProductOverlay));
            }
        }

        private Overlay p_QuantityOverlay;

        protected Overlay QuantityOverlay
        {
            get => p_QuantityOverlay;
            set
            {
                if (Equals(p_QuantityOverlay, value))
                {
                    return;
                }

                p_QuantityOverlay = value;
                RaisePropertyChanged(nameof(QuantityOverlay));
            }
        }

        private Overlay p_RefreshOverlay;

        protected Overlay RefreshOverlay
        {
            get => p_RefreshOverlay;
            set
            {
                if (Equals(p_RefreshOverlay, value))
                {
                    return;
                }

                p_RefreshOverlay = value;
                RaisePropertyChanged(nameof(RefreshOverlay));
            }
        }

        private Overlay p_MoreOptionsOverlay;

        protected Overlay MoreOptionsOverlay
        {
            get => p_MoreOptionsOverlay;
            set
            {
                if (Equals(p_MoreOptionsOverlay, value))
                {
                    return;
                }

                p_MoreOptionsOverlay = value;
                RaisePropertyChanged(nameof(MoreOptionsOverlay));
            }
        }

        private Overlay p_CompleteWarningOverlay;

        protected Overlay CompleteWarningOverlay
        {
            get => p_CompleteWarningOverlay;
            set
            {
                if (Equals(p_CompleteWarningOverlay, value))
                {
                    return;
                }

                p_CompleteWarningOverlay = value;
                RaisePropertyChanged(nameof(CompleteWarningOverlay));
            }
        }

        private Overlay p_MultipleOrdersWarningOverlay;

        protected Overlay MultipleOrdersWarningOverlay
        {
            get => p_MultipleOrdersWarningOverlay;
            set
            {
                if (Equals(p_MultipleOrdersWarningOverlay, value))
                {
                    return;
                }

                p_MultipleOrdersWarningOverlay = value;
                RaisePropertyChanged(nameof(MultipleOrdersWarningOverlay));
            }
        }

        private Overlay p_OfflineCompleteOverlay;

        protected Overlay OfflineCompleteOverlay
        {
            get => p_OfflineCompleteOverlay;
            set
            {
                if (Equals(p_OfflineCompleteOverlay, value))
                {
                    return;
                }

                p_OfflineCompleteOverlay = value;
                RaisePropertyChanged(nameof(OfflineCompleteOverlay));
            }
        }

        private Overlay p_AlreadyCompletedOverlay;

        protected Overlay AlreadyCompletedOverlay
        {
            get => p_AlreadyCompletedOverlay;
            set
            {
                if (Equals(p_AlreadyCompletedOverlay, value))
                {
                    return;
                }

                p_AlreadyCompletedOverlay = value;
                RaisePropertyChanged(nameof(AlreadyCompletedOverlay));
            }
        }

        private Overlay p_CompletedDifferentDeviceOverlay;

        protected Overlay CompletedDifferentDeviceOverlay
        {
            get => p_CompletedDifferentDeviceOverlay;
            set
            {
                if (Equals(p_CompletedDifferentDeviceOverlay, value))
                {
                    return;
                }

                p_CompletedDifferentDeviceOverlay = value;
                RaisePropertyChanged(nameof(CompletedDifferentDeviceOverlay));
            }
        }

        private Overlay p_CompletedOverlay;

        protected Overlay CompletedOverlay
        {
            get => p_CompletedOverlay;
            set
            {
                if (Equals(p_CompletedOverlay, value))
                {
                    return;
                }

                p_CompletedOverlay = value;
                RaisePropertyChanged(nameof(CompletedOverlay));
            }
        }

        #endregion Overlays

        #region Props for List Focus

        private bool isRefreshing;

        /// <summary>
        /// Bound to pull-to-refresh. PopulateDeliveryDetails clears it when loading ends, whether
        /// loading succeeded or failed.
        /// </summary>
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                {
                    return;
                }

                isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        private bool canClaim;

        /// <summary>
        /// Computed once in the constructor from the permission service.
        /// </summary>
        public bool CanClaim
        {
            get => canClaim;
            set
            {
                if (canClaim == value)
                {
                    return;
                }

                canClaim = value;
                RaisePropertyChanged(nameof(CanClaim));
            }
        }

        private bool withPalletBarcodes;

        /// <summary>
        /// True for PALLETDELI data and false for DISTDELI data. The value is copied into
        /// Filter.WithPalletBarcodes so the filter page sees the same setting.
        /// </summary>
        public bool WithPalletBarcodes
        {
            get => withPalletBarcodes;
            set
            {
                if (withPalletBarcodes == value)
                {
                    return;
                }

                withPalletBarcodes = value;
                RaisePropertyChanged(nameof(WithPalletBarcodes));
            }
        }

        /// <summary>
        /// True when the Check section has no groups left, at least one issue group exists, and the
        /// Check filter is off. Example: 0 check groups and 2 issue groups with no filter gives
        /// true. Turning the Check filter on forces false. When DeliveryCheckList is null, the
        /// CheckList comparison yields false.
        /// </summary>
        public bool IssuesLeftInCheck // Has to go red
        {
            get
            {
                return DeliveryCheckList?.IssuesList?.Count != 0 && DeliveryCheckList?.CheckList.Count == 0 &&
                       !Filter.CheckFilter.IsFiltered;
            }
        }

        /// <summary>
        /// Counts groups, not lines. It is true once the Check section holds no groups and its
        /// filter is off, whatever the Issue section contains. This relies on
        /// RemoveEmptyTemperatureGroups having pruned groups left with no items, which MarkAs and
        /// MarkAllAsDone do after every move. CompleteDelivery completes directly when this holds.
        /// </summary>
        public bool ReadyToComplete //Has to go green
        {
            get { return DeliveryCheckList?.CheckList.Count == 0 && !Filter.CheckFilter.IsFiltered; }
        }

        private ICommand searchBarCommand;

        public ICommand SearchBarCommand
        {
            get => searchBarCommand;
            set
            {
                if (Equals(searchBarCommand, value))
                {
                    return;
                }

                searchBarCommand = value;
                RaisePropertyChanged(nameof(SearchBarCommand));
            }
        }

        private ICommand openFilterCommand;

        public ICommand OpenFilterCommand
        {
            get => openFilterCommand;
            set
            {
                if (Equals(openFilterCommand, value))
                {
                    return;
                }

                openFilterCommand = value;
                RaisePropertyChanged(nameof(OpenFilterCommand));
            }
        }

        /* Hide all buttons initially */
        private bool showMarkAsDone = false;

        /// <summary>
        /// These Show flags are cleared together and then switched on per section by
        /// PrepareProductMenu each time the product menu opens.
        /// </summary>
        public bool ShowMarkAsDone
        {
            get => showMarkAsDone;
            set
            {
                if (showMarkAsDone == value)
                {
                    return;
                }

                showMarkAsDone = value;
                RaisePropertyChanged(nameof(ShowMarkAsDone));
            }
        }

        private bool showMarkAsIssue = false;

        public bool ShowMarkAsIssue
        {
            get => showMarkAsIssue;
            set
            {
                if (showMarkAsIssue == value)
                {
                    return;
                }

                showMarkAsIssue = value;
                RaisePropertyChanged(nameof(ShowMarkAsIssue));
            }
        }

        private bool showMarkAsCheck = false;

        public bool ShowMarkAsCheck
        {
            get => showMarkAsCheck;
            set
            {
                if (showMarkAsCheck == value)
                {
                    return;
                }

                showMarkAsCheck = value;
                RaisePropertyChanged(nameof(ShowMarkAsCheck));
            }
        }

        private ICommand markAsCommand;

        public ICommand MarkAsCommand
        {
            get => markAsCommand;
            set
            {
                if (Equals(markAsCommand, value))
                {
                    return;
                }

                markAsCommand = value;
                RaisePropertyChanged(nameof(MarkAsCommand));
            }
        }

        private bool showCreateClaim = false;

        public bool ShowCreateClaim
        {
            get => showCreateClaim;
            set
            {
                if (showCreateClaim == value)
                {
                    return;
                }

                showCreateClaim = value;
                RaisePropertyChanged(nameof(ShowCreateClaim));
            }
        }

        private ICommand createClaimCommand;

        public ICommand CreateClaimCommand
        {
            get => createClaimCommand;
            set
            {
                if (Equals(createClaimCommand, value))
                {
                    return;
                }

                createClaimCommand = value;
                RaisePropertyChanged(nameof(CreateClaimCommand));
            }
        }

        private bool showCloseWithoutClaim = false;

        public bool ShowCloseWithoutClaim
        {
            get => showCloseWithoutClaim;
            set
            {
                if (showCloseWithoutClaim == value)
                {
                    return;
                }

                showCloseWithoutClaim = value;
                RaisePropertyChanged(nameof(ShowCloseWithoutClaim));
            }
        }

        private ICommand closeWithoutClaimCommand;

        public ICommand CloseWithoutClaimCommand
        {
            get => closeWithoutClaimCommand;
            set
            {
                if (Equals(closeWithoutClaimCommand, value))
                {
                    return;
                }

                closeWithoutClaimCommand = value;
                RaisePropertyChanged(nameof(CloseWithoutClaimCommand));
            }
        }

        private bool showAdjustQuantity;

        public bool ShowAdjustQuantity
        {
            get => showAdjustQuantity;
            set
            {
                if (showAdjustQuantity == value)
                {
                    return;
                }

                showAdjustQuantity = value;
                RaisePropertyChanged(nameof(ShowAdjustQuantity));
            }
        }

        private ICommand adjustQuantityCommand;

        public ICommand AdjustQuantityCommand
        {
            get => adjustQuantityCommand;
            set
            {
                if (Equals(adjustQuantityCommand, value))
                {
                    return;
                }

                adjustQuantityCommand = value;
                RaisePropertyChanged(nameof(AdjustQuantityCommand));
            }
        }

        private bool showProductDetails;

        public bool ShowProductDetails
        {
            get => showProductDetails;
            set
            {
                if (showProductDetails == value)
                {
                    return;
                }

                showProductDetails = value;
                RaisePropertyChanged(nameof(ShowProductDetails));
            }
        }

        private ICommand productDetailsCommand;

        public ICommand ProductDetailsCommand
        {
            get => productDetailsCommand;
            set
            {
                if (Equals(productDetailsCommand, value))
                {
                    return;
                }

                productDetailsCommand = value;
                RaisePropertyChanged(nameof(ProductDetailsCommand));
            }
        }

        private string completeWarningText;

        /// <summary>
        /// Filled by ShowCompleteWithWarningOverlay with the translated message and the number of
        /// lines still to check. The ordinal comparison skips the change event when the text is
        /// identical.
        /// </summary>
        public string CompleteWarningText
        {
            get => completeWarningText;
            private set
            {
                if (string.Equals(completeWarningText, value, StringComparison.Ordinal))
                {
                    return;
                }

                completeWarningText = value;
                RaisePropertyChanged(nameof(CompleteWarningText));
            }
        }

        #endregion

        #region Product Menu

        private DeliveryCheckItemViewModel currentProduct;

        /// <summary>
        /// Item the product or quantity overlay acts on. PrepareProductMenu sets it, and
        /// MarkAsCommand, ConfirmNewQuantity, ProductDetails and the ClaimSaved handler read it.
        /// </summary>
        public DeliveryCheckItemViewModel CurrentProduct
        {
            get => currentProduct;
            set
            {
                if (Equals(currentProduct, value))
                {
                    return;
                }

                currentProduct = value;
                RaisePropertyChanged(nameof(CanConfirm));
                RaisePropertyChanged(nameof(CurrentProduct));
            }
        }

        #endregion

        private DeliveryCheckListViewModel filteredDeliveryCheckList = new DeliveryCheckListViewModel();

        /// <summary>
        /// What the view shows. When no sub-filter is active it is the very same object as
        /// DeliveryCheckList; otherwise it is a separate list that ApplyFilters rebuilds. Moves
        /// always edit DeliveryCheckList, which is why MarkAs calls ApplyFilters after each move.
        /// </summary>
        public DeliveryCheckListViewModel FilteredDeliveryCheckList
        {
            get => filteredDeliveryCheckList;
            set
            {
                if (Equals(filteredDeliveryCheckList, value))
                {
                    return;
                }

                filteredDeliveryCheckList = value;
                RaisePropertyChanged(nameof(FilteredDeliveryCheckList));
            }
        }

        private DeliveryCheckListViewModel deliveryCheckList = new DeliveryCheckListViewModel();

        /// <summary>
        /// Full, unfiltered state of every line across the three sections.
        /// GroupAndSetDeliveryCheckList rebuilds it on each load, and the move helpers edit it in
        /// place.
        /// </summary>
        public DeliveryCheckListViewModel DeliveryCheckList
        {
            get => deliveryCheckList;
            set
            {
                if (Equals(deliveryCheckList, value))
                {
                    return;
                }

                deliveryCheckList = value;
                RaisePropertyChanged(nameof(IssuesLeftInCheck));
                RaisePropertyChanged(nameof(ReadyToComplete));
                RaisePropertyChanged(nameof(DeliveryCheckList));
            }
        }

        private CheckAndSwipeData cnsData;

        /// <summary>
        /// Latest check-and-swipe data from the server. CompleteDelivery reuses its header and
        /// looks up its lines by CNSId, and ConfirmNewQuantity rebuilds from it when offline, so it
        /// must be loaded before either runs.
        /// </summary>
        public CheckAndSwipeData CNSData
        {
            get => cnsData;
            set
            {
                if (Equals(cnsData, value))
                {
                    return;
                }

                cnsData = value;
                RaisePropertyChanged(nameof(CNSData));
            }
        }

        /// <summary>
        /// Wires every command to its handler, subscribes to the ClaimSaved message and computes
        /// CanClaim. CanClaim is computed only here, so later permission changes do not reach this
        /// page.
        /// </summary>
        public DeliveryCheckPageModel(IDeliveryCheckService deliveryCheckService, ILookupService lookupService)
        {
            _lookupService = lookupService;
            _deliveryCheckService = deliveryCheckService;

            ChangeSectionCommand = new Command<DeliveryCheckType>(ChangeSection);
            // Cancelling only hides the overlay. CurrentProduct and NewQuantity keep their values
            // until PrepareProductMenu runs again.
            CancelOverlayCommand = new Command(() => IsOverlayVisible = false);
            MarkAllDoneCommand = new Command(async () => await MarkAllAsDone());
            // Stops the quantity at zero: from 1 a tap gives 0, and further taps leave it at 0.
            // The command parameter is ignored.
            RemoveQuantityCommand = new Command(vm =>
            {
                if (NewQuantity > 0)
                {
                    NewQuantity -= 1;
                }
            });
            // No upper bound is applied here, unlike ManualQuantityChanged.
            AddQuantityCommand = new Command(vm =>
            {
                NewQuantity += 1;
            });

            // The tuple's first item is the typed quantity. Its second item is ignored.
            ManualQuantityCommand = new Command<Tuple<int, object>>(x => ManualQuantityChanged(x.Item1));
            MarkAsCommand = new Command<DeliveryCheckType>(async type => { await MarkAs(CurrentProduct, type); });
            PullToRefreshCommand = new Command(async () => await PopulateDeliveryDetails());
            SecondaryCommand = new Command(ShowMoreOptionsOverlay);
            // The section parameter is ignored because ApplyFilters always rebuilds all three
            // sections.
            SearchBarCommand = new Command<DeliveryCheckType>((type) => { ApplyFilters(); });
            OpenFilterCommand = new Command<DeliveryCheckType>(async type => { await OpenFilter(type); });
            CompleteDeliveryCheckCommand = new Command(async () => { await CompleteDelivery(false); });
            ForceCompleteDeliveryCommand = new Command(async () => { await CompleteDelivery(true); });
            ShowInfoCommand = new Command(ShowAlreadyCompleteOverlay);
            CloseDeliveryCheckCommand = new Command(async x => { await Back(null); });
            OpenCameraCommand = new Command(async x => { await OpenCamera(); });
            ForceRefreshCommand = new Command(ForceRefresh);
            ConfirmNewQuantityCommand = new Command(ConfirmNewQuantity);
            ProductDetailsCommand = new Command(async () => { await ProductDetails(); });

            SwipeLeftCommand = new Command<DeliveryCheckItemViewModel>(async vm =>
            {
                // In read-only mode the swipe moves nothing and only signals the toast.
                if (ReadOnlyMode)
                {
                    ShowToast = true;
                    return;
                }

                // The target is the enum value one above the item's current type (Check to Done),
                // so this depends on the numeric order of DeliveryCheckType.
                await MarkAs(vm, vm.DeliveryCheckType + 1);
            });
            // Mirror of the left swipe: the target is the enum value one below the item's current
            // type, so it depends on the same numeric order of DeliveryCheckType.
            SwipeRightCommand = new Command<DeliveryCheckItemViewModel>(async vm =>
            {
                if (ReadOnlyMode)
                {
                    ShowToast = true;
                    return;
                }

                await MarkAs(vm, vm.DeliveryCheckType - 1);
            });
            // Menu flags are prepared for the tapped item before the overlay is shown, so the
            // overlay opens with the right buttons.
            ShowProductMenuCommand = new Command<DeliveryCheckItemViewModel>(vm =>
            {
                PrepareProductMenu(vm);
                ShowProductOverlay();
            });
            // Does nothing in read-only mode or for a line whose DeliveryLine does not allow
            // adjustment. Otherwise the quantity dialog opens when the item itself allows
            // adjustment or has a single SSCC. An item spread over several SSCCs that cannot be
            // adjusted shows the multiple-orders warning instead.
            AdjustQuantityCommand = new Command<DeliveryCheckItemViewModel>(vm =>
            {
                if (!ReadOnlyMode)
                {
                    if (vm == null || (vm != null && vm.DeliveryLine.QtyCanBeAdjusted == true))
                    {
                        if (vm.QtyCanBeAdjusted || !vm.MultipleSscc)
                        {
                            PresentQuantityDialog(vm);
                        }
                        else if (vm.MultipleSscc)
                        {
                            ShowMultipleOrdersWarningOverlay();
                        }
                    }
                }
            });

            // When a claim is saved, the current product is locked in the cache and moved to Done.
            // A message that arrives while no product is selected is ignored.
            MessagingService.Current.Subscribe("ClaimSaved",
                new Action<IMessagingService>(service =>
                {
                    if (CurrentProduct == null)
                    {
                        return;
                    }

                    CurrentProduct.IsLockedInCache = true;
                    MarkAs(CurrentProduct, DeliveryCheckType.Done);
                    RaisePropertyChanged(nameof(DeliveryCheckList));
                }));

            // Without a permission service the user cannot claim.
            CanClaim = _permissionService?.HasPermission(TaltetoPermissionLists.DeliveryClaimPermissions) ?? false;
        }

        /// <summary>
        /// PrepareProductMenu is reused here so that CurrentProduct and NewQuantity are set before
        /// the quantity overlay binds to them.
        /// </summary>
        private void PresentQuantityDialog(DeliveryCheckItemViewModel vm)
        {
            PrepareProductMenu(vm);
            ShowQuantityOverlay();
        }

        /// <summary>
        /// Refuses to complete when the device is offline or when the server reports this delivery
        /// date as already completed, showing an overlay in each case. Otherwise, if
        /// ReadyToComplete holds or ignore is true (the force command), it sends the Issue and Done
        /// lines. In every other case it shows a warning with the number of lines still in Check.
        /// </summary>
        private async Task CompleteDelivery(bool ignore)
        {
            if (_connectivityService.IsConnected == false)
            {
                // No internet connection, cannot complete the delivery
                ShowOfflineCompleteOverlay();
                return;
            }

            // The server is asked by delivery date. A true answer shows the different-device
            // overlay, and nothing is sent.
            if (await _deliveryCheckService.IsDeliveryAlreadyCompleted(Delivery.DeliveryDate.Value))
            {
                ShowCompletedDifferentDeviceOverlay();
                return;
            }

            // Only the header is taken from CNSData. The lines are filled in below from the Issue
            // and Done sections, so lines still in Check are not sent.
            CheckAndSwipeData completeCnsCheck = new CheckAndSwipeData();
            completeCnsCheck.CnsHeader = CNSData.CnsHeader;
            completeCnsCheck.CnsLines = new ObservableCollection<CheckAndSwipeLine>();

            // Example: two lines left in Check make ReadyToComplete false, so the plain command
            // shows the warning with 2, while the force command passes ignore as true and sends
            // the lines anyway.
            if (ReadyToComplete | ignore)
            {
                // Issue lines carry the counted quantity from DeliveredCases into DeliveryQuantity
                // and are marked BAD.
                foreach (var line in DeliveryCheckList.IssuesList.SelectMany(l => l))
                {
                    CheckAndSwipeLine cnsline = CNSData.CnsLines.FirstOrDefault(l => l.CNSId == line.ItemID);
                    cnsline.DeliveryQuantity = line.DeliveryLine.DeliveredCases;
                    cnsline.CNSLineState = "BAD";
                    completeCnsCheck.CnsLines.Add(cnsline);
                }

                // Done lines keep their existing DeliveryQuantity and are marked GOOD.
                foreach (var line in DeliveryCheckList.DoneList.SelectMany(l => l))
                {
                    var cnsline = CNSData.CnsLines.FirstOrDefault(l => l.CNSId == line.ItemID);
                    cnsline.CNSLineState = "GOOD";
                    completeCnsCheck.CnsLines.Add(cnsline);
                }

                // The upload is not awaited. The page switches to read-only and shows the
                // completed overlay straight away.
                _deliveryCheckService.CompleteCheckAndSwipe(completeCnsCheck).SafeFireAndForget();

                ReadOnlyMode = true;
                IsOverlayVisible = false;
                // IsLocalCompleted makes SetReadOnlyMode treat this delivery as read-only on later
                // loads without asking the server.
                Delivery.IsLocalCompleted = true;
                ShowCompletedOverlay();
            }
            else
            {
                // Sums the item counts across Check groups; for example, groups of 3 and 2 items
                // give 5.
                int lineCount = DeliveryCheckList?.CheckList.Sum(g => g.Count) ?? 0;
                ShowCompleteWithWarningOverlay(lineCount);
            }
        }

        /// <summary>
        /// Loads the delivery when one is passed, then loads lookup data for the temperature
        /// filters. Both steps are awaited in that order. Each sub-filter gets its own
        /// TemperatureZoneViewModel instances, so activating a zone in one section does not
        /// activate it in another.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData is Talteto.Models.Restaurant.Deliveries.Delivery delivery)
            {
                Delivery = delivery;
                await PopulateDeliveryDetails();
            }

            var content = await _lookupService.GetLookupData();
            // The key match ignores case. The three zone lists are set only when a matching entry
            // with a value is found; otherwise they stay as they were.
            var tempZones = content.FirstOrDefault(x => x.Key.Equals("temperatureGroup", StringComparison.CurrentCultureIgnoreCase));
            if (tempZones.Value != null)
            {
                Filter.CheckFilter.TempZones = new ObservableCollection<TemperatureZoneViewModel>(tempZones.Value.Select(t => new TemperatureZoneViewModel(t)));
                Filter.DoneFilter.TempZones = new ObservableCollection<TemperatureZoneViewModel>(tempZones.Value.Select(t => new TemperatureZoneViewModel(t)));
                Filter.IssueFilter.TempZones = new ObservableCollection<TemperatureZoneViewModel>(tempZones.Value.Select(t => new TemperatureZoneViewModel(t)));
            }
        }

        /// <summary>
        /// Handles data returned by a pushed page. A filter model replaces Filter and re-filters
        /// the lists. A string is taken as a single SSCC to filter the Check section by.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Handle returned filter
            if (returnedData is DeliveryCheckFilterViewModel filterModel)
            {
                Filter = filterModel;
                ApplyFilters();
                RaisePropertyChanged(nameof(Filter));
            }
            else if (returnedData is string ssccString)
            {
                // Any earlier SSCC choice is dropped, so the Check filter ends up holding only
                // this SSCC. The selection flags in SSCCGroups are then set so that only entries
                // with that SSCC are selected.
                Filter.CheckFilter.FilteredSSCCs.Clear();
                if (!Filter.CheckFilter.FilteredSSCCs.Contains(ssccString))
                {
                    Filter.CheckFilter.FilteredSSCCs.Add(ssccString);
                    foreach (var group in Filter.CheckFilter.SSCCGroups)
                    {
                        foreach (var sscc in group.Value)
                        {
                            sscc.IsSelected = sscc.SSCC == ssccString;
                        }
                    }
                }

                ApplyFilters();
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// The state is written to the cache before the page is popped, so reopening this delivery
        /// restores the current sections.
        /// </summary>
        protected override async Task Back(object data)
        {
            SaveToCache();
            await PopPageModel(true, true);
        }

        /// <summary>
        /// Only switches which section is shown and which sub-filter Filter.Type points at. The
        /// lists themselves are not rebuilt.
        /// </summary>
        private void ChangeSection(DeliveryCheckType type)
        {
            SelectedSection = type;
            Filter.Type = type;
            RaisePropertyChanged(nameof(Filter));
            RaisePropertyChanged(nameof(FilteredDeliveryCheckList));
        }

        /// <summary>
        /// Hands the filter page the groups of the chosen section through Filter.TempGroups. The
        /// edited filter comes back through ReverseInit.
        /// </summary>
        private async Task OpenFilter(DeliveryCheckType type)
        {
            Filter.Type = type;
            switch (type)
            {
                case DeliveryCheckType.Check:
                    Filter.TempGroups = DeliveryCheckList.CheckList;
                    break;
                case DeliveryCheckType.Done:
                    Filter.TempGroups = DeliveryCheckList.DoneList;
                    break;
                case DeliveryCheckType.Issue:
                    Filter.TempGroups = DeliveryCheckList.IssuesList;
                    break;
            }

            await PushPageModel<DeliveryCheckFilterPageModel>(Filter);
        }

        /// <summary>
        /// If any sub-filter is active, all three sections are rebuilt into a new list, each
        /// through its own sub-filter; otherwise the display points at DeliveryCheckList itself.
        /// Example: with only the Done filter active, Check and Issue items still pass through
        /// ApplyFilterOnList. A sub-filter with no active zones, no SSCCs and an empty search
        /// string keeps every item.
        /// </summary>
        public void ApplyFilters()
        {
            if (Filter.CheckFilter.IsFiltered || Filter.DoneFilter.IsFiltered || Filter.IssueFilter.IsFiltered)
            {
                var subCheckList = new DeliveryCheckListViewModel();

                // Apply Filter
                ApplyFilterOnList(subCheckList, DeliveryCheckList.CheckList, DeliveryCheckType.Check, Filter.CheckFilter);
                ApplyFilterOnList(subCheckList, DeliveryCheckList.DoneList, DeliveryCheckType.Done, Filter.DoneFilter);
                ApplyFilterOnList(subCheckList, DeliveryCheckList.IssuesList, DeliveryCheckType.Issue, Filter.IssueFilter);
                FilteredDeliveryCheckList = subCheckList;
            }
            else
            {
                FilteredDeliveryCheckList = DeliveryCheckList;
            }

            RaisePropertyChanged(nameof(FilteredDeliveryCheckList));
            RaisePropertyChanged(nameof(DeliveryCheckList));
        }


        /// <summary>
        /// Keeps an item only if it passes three tests in turn. First, its group's temperature key
        /// is among the active zones, or no zone is active. Second, its SSCC is among the filtered
        /// SSCCs, or none is set. Third, the search string occurs, ignoring case, in the long
        /// description, the display SU key or the SU key. Kept items are regrouped into tempitem
        /// under the given section by AddProductToList.
        /// </summary>
        private void ApplyFilterOnList(DeliveryCheckListViewModel tempitem, ObservableCollection<TemperatureZoneGroup> list, DeliveryCheckType type, DeliveryCheckSubFilterViewModel subFilter)
        {
            foreach (var group in list)
            {
                // Split Pallet Code from Temperature: 1-10:CHL38SRE_8716532047354934 => 1-10 : CHL38SRE
                var split = group.Key.Split(':');
                // A key that does not split into exactly two parts, such as one whose SSCC
                // contains a colon, leaves tempKey empty. Such items pass the zone test only when
                // no zone is active or when an active zone has an empty key.
                string tempKey = "";
                if (split.Length == 2)
                {
                    tempKey = split[1];
                }

                foreach (var item in group.Items)
                {
                    // Check if any Temperature is checked
                    if (subFilter.TempZones.All(z => !z.IsActive) ||
                        // Check if the current Item T° is checked
                        subFilter.TempZones.Any(z => z.IsActive && tempKey == z.Key))
                        if (subFilter.FilteredSSCCs.Count == 0 || subFilter.FilteredSSCCs.Contains(item.Sscc))
                        {
                            if ((item.DeliveryLine.Product.LongDescr.ToLowerInvariant().Contains(subFilter.SearchString.ToLowerInvariant())) ||
                            (!string.IsNullOrEmpty(item.DeliveryLine.Product.DisplaySuKey) && item.DeliveryLine.Product.DisplaySuKey.ToLowerInvariant().Contains(subFilter.SearchString.ToLowerInvariant())) ||
                            item.DeliveryLine.Product.SuKey.ToLowerInvariant().Contains(subFilter.SearchString.ToLowerInvariant()))
                                AddProductToList(item, type, tempitem);
                        }
                }
            }
        }

        /// <summary>
        /// Loads the delivery from the server and rebuilds all three sections. A null response
        /// falls back to the local cache and reports the event. Otherwise read-only mode is settled
        /// first, because it decides whether line states come from the server lines or from the
        /// local cache. CnsType then selects DISTDELI or PALLETDELI handling, and any other type
        /// leaves the lists as they were. Exceptions are reported, not thrown, and the busy flags
        /// are always cleared.
        /// </summary>
        private async Task PopulateDeliveryDetails()
        {
            try
            {
                if (Delivery != null)
                {
                    Loading = true;

                    IsBusy = true;
                    // The delivery date is sent in UTC, and DeliveryDate must have a value here.
                    var checkAndSwipeData = await _deliveryCheckService.GetCheckAndSwipeDataAsync(Delivery.DeliveryDate.Value.ToUniversalTime());
                    if (checkAndSwipeData == null)
                    {
                        // load cached result always because we don't know if there are unsynced records
                        LoadCachedDelivery();

                        _errorReportingService.ReportError(new NullReferenceException("GetCheckAndSwipeDataAsync returns null. Probably the device is offline."), new Dictionary<string, string>() { { "userid", Settings.DisplayableId } });
                        return;
                    }

                    // CNSData must be set before SetReadOnlyMode runs, because that method reads
                    // CanBeSynced from its header.
                    CNSData = checkAndSwipeData;

                    await SetReadOnlyMode();
                    List<DeliveryCheckLocalStorageItem> cacheData = new List<DeliveryCheckLocalStorageItem>();
                    // Read-only deliveries take their states from the server lines, so edits
                    // cached on this device are not applied to them.
                    if (ReadOnlyMode)
                    {
                        cacheData = GetViewModelsFromCNSLines(CNSData.CnsLines);
                    }
                    else
                    {
                        // Get cache for this Delivery
                        cacheData = _deliveryCheckService.GetDeliveryLinesCache(Delivery.DeliveryKey);
                    }


                    // The DISTDELI and PALLETDELI paths share the same merge. Only PALLETDELI also
                    // builds the SSCC choices used by the filters and the camera.
                    if (CNSData.CnsHeader.CnsType == "DISTDELI")
                    {
                        WithPalletBarcodes = false;
                        Filter.WithPalletBarcodes = WithPalletBarcodes;
                        PopulateDistDeliDetails(CNSData, cacheData);
                    }
                    else if (CNSData.CnsHeader.CnsType == "PALLETDELI")
                    {
                        WithPalletBarcodes = true;
                        Filter.WithPalletBarcodes = WithPalletBarcodes;
                        PopulatePalletDeliDetails(CNSData, cacheData);
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                Loading = false;
                IsBusy = false;
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// A delivery completed on this device is read-only without a server call. Otherwise it is
        /// read-only when the server reports it completed, or when the header says it cannot be
        /// synced.
        /// </summary>
        private async Task SetReadOnlyMode()
        {
            if (Delivery.IsLocalCompleted)
            {
                ReadOnlyMode = true;

                return;
            }

            var isDeliveryAlreadyCompleted =
                await _deliveryCheckService.IsDeliveryAlreadyCompleted(Delivery.DeliveryDate.Value);
            if (isDeliveryAlreadyCompleted == false)
            {
                ReadOnlyMode = !CNSData.CnsHeader.CanBeSynced.Value;
            }
            else
            {
                ReadOnlyMode = true;
            }
        }

        /// <summary>
        /// Fallback path when the server returns nothing. It builds the sections from the cached
        /// snapshot alone, grouped by SSCC, so it depends on ConvertToLocalStorageItems having
        /// stored full line and product data. CNSData and the SSCC filter groups are not refreshed
        /// here.
        /// </summary>
        private void LoadCachedDelivery()
        {
            var temperaturecachedItems = _deliveryCheckService
                .GetDeliveryLinesCache(Delivery.DeliveryKey)
                .Select(x => new DeliveryCheckItemViewModel(x))
                .GroupBy(x => x.Sscc);

            GroupAndSetDeliveryCheckList(temperaturecachedItems);

            FilteredDeliveryCheckList = DeliveryCheckList;
        }

        /// <summary>
        /// Builds view models from the server lines and applies each line's cached section and
        /// delivered quantity, matched by item ID. A server line with no cache entry keeps the
        /// section its view model starts with, and a cache entry with no server line is dropped.
        /// The merged state is then saved back, so the cache follows the server's set of lines.
        /// </summary>
        private void PopulateDistDeliDetails(CheckAndSwipeData cnsData, List<DeliveryCheckLocalStorageItem> cacheData)
        {
            var viewModelItems = cnsData.CnsLines.Select(v => new DeliveryCheckItemViewModel(v)).ToList();
            if (cacheData != null && cacheData.Count > 0)
            {
                // handle new items from the server
                foreach (var cnsItem in viewModelItems)
                {
                    var item = cacheData.FirstOrDefault(cached => cached.CNSItemID == cnsItem.ItemID);
                    if (item != null)
                    {
                        cnsItem.DeliveryCheckType = item.DeliveryCheckType;
                        cnsItem.DeliveryLine.DeliveredCases = item.Quantity;
                    }
                }
            }

            var groupedItems = viewModelItems.GroupBy(k => k.Sscc);

            GroupAndSetDeliveryCheckList(groupedItems);

            FilteredDeliveryCheckList = DeliveryCheckList;

            var temperatureCachedItems = RefreshDeliveryItemCheckTypes();

            _deliveryCheckService.SaveDeliveryCheck(temperatureCachedItems, Delivery.DeliveryKey);
        }

        /// <summary>
        /// Splits each SSCC group by section and then by the product's DistTempGrpKey, giving one
        /// TemperatureZoneGroup per SSCC, section and temperature group, with items ordered by
        /// SequenceNumber from high to low. Example: SSCC null with group A gives key 0:A, while
        /// SSCC S1 with groups A and B in Check gives S1:A and S1:B. Groups follow the order in
        /// which SSCCs arrive, not key order.
        /// </summary>
        private void GroupAndSetDeliveryCheckList(IEnumerable<IGrouping<string, DeliveryCheckItemViewModel>> ssccGroups)
        {
            var checkList = new List<TemperatureZoneGroup>();
            var issueList = new List<TemperatureZoneGroup>();
            var doneList = new List<TemperatureZoneGroup>();

            foreach (var group in ssccGroups)
            {
                foreach (var item in group.Where(t => t.DeliveryCheckType == DeliveryCheckType.Check).GroupBy(k => k.DeliveryLine.Product.DistTempGrpKey))
                {
                    // Create a composite Key, where SSCC mean nothing. If SSCC is null => use 0
                    var compositeKey = (group.Key ?? "0") + ":" + item.Key;
                    var groupList = item.OrderByDescending(o => o.SequenceNumber).ToList();
                    checkList.Add(new TemperatureZoneGroup(compositeKey, groupList));
                }

                foreach (var item in group.Where(t => t.DeliveryCheckType == DeliveryCheckType.Issue).GroupBy(k => k.DeliveryLine.Product.DistTempGrpKey))
                {
                    // Create a composite Key, where SSCC mean nothing. If SSCC is null => use 0
                    var compositeKey = (group.Key ?? "0") + ":" + item.Key;
                    var groupList = item.OrderByDescending(o => o.SequenceNumber).ToList();
                    issueList.Add(new TemperatureZoneGroup(compositeKey, groupList));
                }

                foreach (var item in group.Where(t => t.DeliveryCheckType == DeliveryCheckType.Done).GroupBy(k => k.DeliveryLine.Product.DistTempGrpKey))
                {
                    // Create a composite Key, where SSCC mean nothing. If SSCC is null => use 0
                    var compositeKey = (group.Key ?? "0") + ":" + item.Key;
                    var groupList = item.OrderByDescending(o => o.SequenceNumber).ToList();
                    doneList.Add(new TemperatureZoneGroup(compositeKey, groupList));
                }
            }

            // DeliveryCheckList is replaced in a single assignment, so the derived
            // IssuesLeftInCheck and ReadyToComplete notifications are raised once.
            var cl = new ObservableRangeCollection<TemperatureZoneGroup>(checkList);
            var il = new ObservableRangeCollection<TemperatureZoneGroup>(issueList);
            var dl = new ObservableRangeCollection<TemperatureZoneGroup>(doneList);
            DeliveryCheckList = new DeliveryCheckListViewModel { DoneList = dl, IssuesList = il, CheckList = cl };
        }

        /// <summary>
        /// Turns server line states into cache entries for read-only display: GOOD becomes Done,
        /// BAD becomes Issue, and UNKNOWN or any other value becomes Check. States are compared in
        /// upper case, and a missing DeliveryQuantity becomes 0.
        /// </summary>
        private List<DeliveryCheckLocalStorageItem> GetViewModelsFromCNSLines(ObservableCollection<CheckAndSwipeLine> cnsLines)
        {
            var cachedItems = new List<DeliveryCheckLocalStorageItem>();
            foreach (var line in cnsLines)
            {
                var deliveryCheckType = DeliveryCheckType.Check;
                switch (line.CNSLineState.ToUpper())
                {
                    case "GOOD":
                        deliveryCheckType = DeliveryCheckType.Done;
                        break;
                    case "UNKNOWN":
                        deliveryCheckType = DeliveryCheckType.Check;
                        break;
                    case "BAD":
                        deliveryCheckType = DeliveryCheckType.Issue;
                        break;    
                }
                cachedItems.Add(new DeliveryCheckLocalStorageItem() { DeliveryCheckType = deliveryCheckType, CNSItemID = line.CNSId, Quantity = line.DeliveryQuantity.GetValueOrDefault() });
            }

            return cachedItems;
        }

        /// <summary>
        /// Performs the same merge as the DISTDELI path and also builds the SSCC choices for each
        /// section's filter. For each section it collects the distinct pairs of temperature group
        /// and SSCC, grouped into a dictionary keyed by temperature group. The choices are built
        /// from the merged states, so an SSCC appears under the section its lines are in at load
        /// time. Distinct relies on SSCCGroupViewModel's own equality.
        /// </summary>
        private void PopulatePalletDeliDetails(CheckAndSwipeData cnsData, List<DeliveryCheckLocalStorageItem> cacheData)
        {
            var viewModelItems = cnsData.CnsLines.Select(v => new DeliveryCheckItemViewModel(v)).ToList();

            if (cacheData != null && cacheData.Count > 0)
            {
                foreach (var cnsItem in viewModelItems)
                {
                    var item = cacheData.FirstOrDefault(cached => cached.CNSItemID == cnsItem.ItemID);
                    if (item != null)
                    {
                        cnsItem.DeliveryCheckType = item.DeliveryCheckType;
                        cnsItem.DeliveryLine.DeliveredCases = item.Quantity;
                    }
                }
            }

            Filter.CheckFilter.SSCCGroups = viewModelItems
                .Where(t => t.DeliveryCheckType == DeliveryCheckType.Check)
                .Select(item => new SSCCGroupViewModel(item.DeliveryLine.Product.DistTempGrpKey, item.Sscc)).Distinct()
                .GroupBy(k => k.TemperatureGroupKey)
                .ToDictionary(k => k.Key, v => v.ToList());

            Filter.IssueFilter.SSCCGroups = viewModelItems.Where(t => t.DeliveryCheckType == DeliveryCheckType.Issue)
                .Select(item => new SSCCGroupViewModel(item.DeliveryLine.Product.DistTempGrpKey, item.Sscc)).Distinct()
                .GroupBy(k => k.TemperatureGroupKey)
                .ToDictionary(k => k.Key, v => v.ToList());

            Filter.DoneFilter.SSCCGroups = viewModelItems.Where(t => t.DeliveryCheckType == DeliveryCheckType.Done)
                .Select(item => new SSCCGroupViewModel(item.DeliveryLine.Product.DistTempGrpKey, item.Sscc)).Distinct()
                .GroupBy(k => k.TemperatureGroupKey)
                .ToDictionary(k => k.Key, v => v.ToList());

            var groupedItems = viewModelItems.GroupBy(k => k.Sscc);

            GroupAndSetDeliveryCheckList(groupedItems);

            FilteredDeliveryCheckList = DeliveryCheckList;

            var temperatureCachedItems = RefreshDeliveryItemCheckTypes();

            _deliveryCheckService.SaveDeliveryCheck(temperatureCachedItems, Delivery.DeliveryKey);
        }

        /// <summary>
        /// Drops groups left with no items after a move. ReplaceRange updates each existing
        /// collection instead of assigning a new one, so bindings to CheckList, IssuesList and
        /// DoneList stay attached. Returns true when any section lost a group, and false when
        /// DeliveryCheckList is null.
        /// </summary>
        public bool RemoveEmptyTemperatureGroups()
        {
            if (DeliveryCheckList != null)
            {
                var checkList = new List<TemperatureZoneGroup>(DeliveryCheckList.CheckList);
                var emptyCheckList = checkList.Where(x => x.Items.Count == 0).ToList();
                foreach (var item in emptyCheckList)
                {
                    checkList.Remove(item);
                }

                DeliveryCheckList.CheckList.ReplaceRange(checkList);


                var issueList = new List<TemperatureZoneGroup>(DeliveryCheckList.IssuesList);
                var emptyIssueList = issueList.Where(x => x.Items.Count == 0).ToList();
                foreach (var item in emptyIssueList)
                {
                    issueList.Remove(item);
                }

                DeliveryCheckList.IssuesList.ReplaceRange(issueList);

                var doneList = new List<TemperatureZoneGroup>(DeliveryCheckList.DoneList);
                var emptyDoneList = doneList.Where(x => x.Items.Count == 0).ToList();
                foreach (var item in emptyDoneList)
                {
                    doneList.Remove(item);
                }

                DeliveryCheckList.DoneList.ReplaceRange(doneList);

                return emptyDoneList.Any() || emptyCheckList.Any() || emptyIssueList.Any();
            }

            return false;
        }

        /// <summary>
        /// Writes NewQuantity to the current line, closes the overlay and snapshots every line.
        /// Online, the page reloads from the server through ForceRefresh. Offline, the sections are
        /// rebuilt from CNSData with the snapshot used as the cache, through the DISTDELI merge.
        /// The snapshot is saved in both cases, and errors are reported, not thrown.
        /// </summary>
        private void ConfirmNewQuantity()
        {
            try
            {
                // Fixed products and products whose quantity cannot be changed should not be adjustable.
                if (CurrentProduct.DeliveryLine.QtyCanBeAdjusted != true)
                    return;

                CurrentProduct.DeliveryLine.DeliveredCases = NewQuantity;
                IsOverlayVisible = false;
                ShowAdjustQuantity = false;

                // The snapshot is taken before any reload, so it already holds the new quantity.
                var temperatureCachedItems = RefreshDeliveryItemCheckTypes();

                // ForceRefresh starts the reload without awaiting it, so the save below does not
                // wait for the reload to finish.
                if (_connectivityService.IsConnected)
                {
                    // resyncronise the delivery
                    ForceRefresh();
                }
                else
                {
                    // if there is no connection, save state the old way
                    PopulateDistDeliDetails(CNSData, temperatureCachedItems);
                }

                _deliveryCheckService.SaveDeliveryCheck(temperatureCachedItems, Delivery.DeliveryKey);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                WasCreatingClaim = false;
                WasClosingClaim = false;
            }
        }

        /// <summary>
        /// Sets CurrentProduct, seeds NewQuantity from the line's delivered cases (0 when unset)
        /// and chooses which actions the menu offers. Every flag is cleared first and then enabled
        /// per SelectedSection: Check offers Done and Issue, Done offers Check and Issue, and Issue
        /// offers quantity adjustment and moves back to Done or Check. Read-only mode hides every
        /// move.
        /// </summary>
        public void PrepareProductMenu(DeliveryCheckItemViewModel vm)
        {
            CurrentProduct = vm;
            NewQuantity = (int)vm.DeliveryLine.DeliveredCases.GetValueOrDefault();
            RaisePropertyChanged(nameof(CurrentProduct));
            RaisePropertyChanged(nameof(CanConfirm));
            ShowMarkAsDone = false;
            ShowMarkAsIssue = false;
            ShowMarkAsCheck = false;
            ShowProductDetails = true;
            ShowCreateClaim = false;
            ShowCloseWithoutClaim = false;
            ShowAdjustQuantity = false;

            if (SelectedSection == DeliveryCheckType.Check)
            {
                ShowProductDetails = true;
                ShowMarkAsDone = !ReadOnlyMode;
                ShowMarkAsIssue = !ReadOnlyMode;
            }

            if (SelectedSection == DeliveryCheckType.Done)
            {
                ShowProductDetails = true;
                ShowMarkAsCheck = !ReadOnlyMode;
                ShowMarkAsIssue = !ReadOnlyMode;
            }

            if (SelectedSection == DeliveryCheckType.Issue)
            {
                ShowProductDetails = true;
                // In the Issue section, a line whose quantity was changed cannot be moved out, and
                // adjustment needs the line's own permission.
                ShowAdjustQuantity = !ReadOnlyMode && vm.DeliveryLine.QtyCanBeAdjusted == true;
                ShowMarkAsDone = !vm.ChangedQuantity && !ReadOnlyMode;
                ShowMarkAsCheck = !vm.ChangedQuantity && !ReadOnlyMode;
            }
        }

        /// <summary>
        /// Moves an item to newType. It is removed from every section first, so moving it to its
        /// current section does not duplicate it, and then added to the matching group of the new
        /// section. Empty groups are pruned, the state is cached and the filtered view rebuilt.
        /// Errors are reported, and the overlay closes either way.
        /// </summary>
        public async Task MarkAs(DeliveryCheckItemViewModel vm, DeliveryCheckType newType)
        {
            try
            {
                RemoveProductFromList(vm, DeliveryCheckList);
                AddProductToList(vm, newType, DeliveryCheckList);
                vm.DeliveryCheckType = newType;

                RemoveEmptyTemperatureGroups();

                SaveToCache();
                ApplyFilters();
                RaisePropertyChanged(nameof(IssuesLeftInCheck));
                RaisePropertyChanged(nameof(ReadyToComplete));
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
                ShowAdjustQuantity = false;
            }
        }

        /// <summary>
        /// Adds vm to the section named by newType under the same SSCC:temperature key that
        /// GroupAndSetDeliveryCheckList builds; for example, SSCC S1 and group A give S1:A. Each
        /// case assigns the collection returned by AddNewCheckItemModel back to that section's
        /// property on list.
        /// </summary>
        public void AddProductToList(DeliveryCheckItemViewModel vm, DeliveryCheckType newType,
            DeliveryCheckListViewModel list, int index = 0)
        {
            var groupKey = (vm.Sscc ?? "0") + ":" + vm.DeliveryLine.Product.DistTempGrpKey;
            {
                switch (newType)
                {
                    case DeliveryCheckType.Check:
                        list.CheckList = AddNewCheckItemModel(groupKey, list.CheckList, vm);
                        break;
                    case DeliveryCheckType.Done:
                        list.DoneList = AddNewCheckItemModel(groupKey, list.DoneList, vm);
                        break;
                    case DeliveryCheckType.Issue:

                        list.IssuesList = AddNewCheckItemModel(groupKey, list.IssuesList, vm);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds vm to the group with this key, or creates that group, keeping items ordered by
        /// SequenceNumber from high to low. It returns a new collection of the same groups sorted
        /// by key, so the caller must assign it back. Example: keys S2:A then S1:A come back as
        /// S1:A, S2:A.
        /// </summary>
        private ObservableRangeCollection<TemperatureZoneGroup> AddNewCheckItemModel(string groupKey,
                ObservableRangeCollection<TemperatureZoneGroup> collection, DeliveryCheckItemViewModel vm)
        {
            var model = collection.FirstOrDefault(x => x.Key == groupKey);
            if (model != null)
            {
                model.Items.Add(vm);
                model.ReplaceRange(model.Items.OrderByDescending(o => o.SequenceNumber).ToList());
            }
            else
            {
                var items = new ObservableRangeCollection<DeliveryCheckItemViewModel>();
                items.Add(vm);
                collection.Add(new TemperatureZoneGroup(groupKey, items.OrderByDescending(o => o.SequenceNumber).ToList()));
            }

            return new ObservableRangeCollection<TemperatureZoneGroup>(collection.OrderBy(x => x.Key).ToList());
        }

        /// <summary>
        /// Searches all three sections by ItemID and, in each section, removes the first match from
        /// the first group holding it. An item found nowhere leaves the lists unchanged. Groups
        /// emptied here are left for RemoveEmptyTemperatureGroups.
        /// </summary>
        private void RemoveProductFromList(DeliveryCheckItemViewModel vm, DeliveryCheckListViewModel list)
        {
            var checkListItem = list.CheckList.FirstOrDefault(x => x.Items.Any(y => y.ItemID == vm.ItemID));
            if (checkListItem != null)
            {
                var itemToBeRemoved = checkListItem.FirstOrDefault(y => y.ItemID == vm.ItemID);
                checkListItem.Items.Remove(itemToBeRemoved);
            }

            var issueList = list.IssuesList.FirstOrDefault(x => x.Items.Any(y => y.ItemID == vm.ItemID));

            if (issueList != null)
            {
                var itemToBeRemoved = issueList.FirstOrDefault(y => y.ItemID == vm.ItemID);
                issueList.Items.Remove(itemToBeRemoved);
            }

            var doneList = list.DoneList.FirstOrDefault(x => x.Items.Any(y => y.ItemID == vm.ItemID));
            if (doneList != null)
            {
                var itemToBeRemoved = doneList.FirstOrDefault(y => y.ItemID == vm.ItemID);
                doneList.Items.Remove(itemToBeRemoved);
            }
        }


        /// <summary>
        /// Moves every item in Check to Done. The items are copied into a list first because each
        /// move changes the Check groups being read. If any group became empty, the delivery is
        /// reloaded from the server after the cache is saved, so the reload picks up the new states
        /// from the cache.
        /// </summary>
        public async Task MarkAllAsDone()
        {
            try
            {
                foreach (var item in DeliveryCheckList.CheckList.ToList().SelectMany(s => s).ToList())
                {
                    RemoveProductFromList(item, DeliveryCheckList);
                    AddProductToList(item, DeliveryCheckType.Done, DeliveryCheckList);
                    item.DeliveryCheckType = DeliveryCheckType.Done;
                }

                var removedEmpties = RemoveEmptyTemperatureGroups();

                SaveToCache();

                if (removedEmpties)
                {
                    await PopulateDeliveryDetails();
                }

                ApplyFilters();
                RaisePropertyChanged(nameof(IssuesLeftInCheck));
                RaisePropertyChanged(nameof(ReadyToComplete));
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Closes the menu before pushing the details page with CurrentProduct.
        /// </summary>
        private async Task ProductDetails()
        {
            IsOverlayVisible = false;
            ShowAdjustQuantity = false;
            await PushPageModel<DeliveryProductDetailPageModel>(CurrentProduct);
        }

        /// <summary>
        /// Flattens all three sections into cache entries in the order Check, Done, Issue.
        /// SaveDeliveryCheck stores this snapshot, and LoadCachedDelivery later reads it back.
        /// </summary>
        private List<DeliveryCheckLocalStorageItem> RefreshDeliveryItemCheckTypes()
        {
            // Add Items to checklist
            var result = new List<DeliveryCheckLocalStorageItem>();
            ConvertToLocalStorageItems(result, DeliveryCheckList.CheckList);

            ConvertToLocalStorageItems(result, DeliveryCheckList.DoneList);

            ConvertToLocalStorageItems(result, DeliveryCheckList.IssuesList);
            return result;
        }

        /// <summary>
        /// Copies each item's section, quantity and SSCC data along with the full delivery line and
        /// product fields, so the cache alone can rebuild view models when the server returns
        /// nothing. Quantity falls back to 0 when DeliveredCases is null, while
        /// DeliveryLine.DeliveredCases keeps the null.
        /// </summary>
        private void ConvertToLocalStorageItems(List<DeliveryCheckLocalStorageItem> resultList, ObservableRangeCollection<TemperatureZoneGroup> checkList)
        {
            foreach (var item in checkList.SelectMany(x => x))
            {
                resultList.Add(new DeliveryCheckLocalStorageItem
                {
                    DeliveryCheckType = item.DeliveryCheckType,
                    CNSItemID = item.ItemID,
                    Quantity = item.DeliveryLine.DeliveredCases.GetValueOrDefault(),
                    Sscc = item.Sscc,
                    SequenceNumber = item.SequenceNumber,
                    MultipleSscc = item.MultipleSscc,
                    SSCCDisplay = item.SSCCDisplay,
                    DeliveryLine = new DeliveryLineLocalStorageItem
                    {
                        DeliveredCases = item.DeliveryLine.DeliveredCases,
                        DeliveredCasesVar = item.DeliveryLine.DeliveredCasesVar,
                        DeliveryLineId = item.DeliveryLine.DeliveryLineId,
                        FixSW = item.DeliveryLine.FixSW,
                        HeaderVersion = item.DeliveryLine.HeaderVersion,
                        InvoicedCases = item.DeliveryLine.InvoicedCases,
                        LineNumber = item.DeliveryLine.LineNumber,
                        NeedsClaim = item.DeliveryLine.NeedsClaim,
                        QtyCanBeAdjusted = item.DeliveryLine.QtyCanBeAdjusted,
                        Version = item.DeliveryLine.Version,
                        DeliveryProduct = new DeliveryProductLocalStorageItem
                        {
                            CurrencyKey = item.DeliveryLine.Product.CurrencyKey,
                            DisplaySuKey = item.DeliveryLine.Product.DisplaySuKey,
                            DistTempGrpKey = item.DeliveryLine.Product.DistTempGrpKey,
                            Ind2SUConv = item.DeliveryLine.Product.Ind2SUConv,
                            IndUOMKey = item.DeliveryLine.Product.IndUOMKey,
                            LongDescr = item.DeliveryLine.Product.LongDescr,
                            PricePerSU = item.DeliveryLine.Product.PricePerSU,
                            SortKey = item.DeliveryLine.Product.SortKey,
                            SuKey = item.DeliveryLine.Product.SuKey,
                            SuUOMKey = item.DeliveryLine.Product.SuUOMKey,
                            WeightPerSU = item.DeliveryLine.Product.WeightPerSU
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Stores the snapshot unless it is empty and the cache does not also hold zero entries.
        /// Examples: 0 items against 5 cached skips the save, 0 items with no cache found also
        /// skips, 0 against 0 saves, and any non-empty snapshot saves.
        /// </summary>
        private void SaveToCache()
        {
            var temperatureCachedItems = RefreshDeliveryItemCheckTypes();
            var existingCacheCount = _deliveryCheckService.GetDeliveryLinesCache(Delivery.DeliveryKey)?.Count;
            if (existingCacheCount == temperatureCachedItems.Count || temperatureCachedItems.Count != 0)
            {
                _deliveryCheckService.SaveDeliveryCheck(temperatureCachedItems, Delivery.DeliveryKey);
            }

            // The delivery is marked as checked only when both Check and Issue are empty; any line
            // left in either clears the mark.
            if (DeliveryCheckList.CheckList.Any() == false && DeliveryCheckList.IssuesList.Any() == false)
            {
                _deliveryCheckService.SaveIsDeliveryChecked(Delivery.DeliveryId);
            }
            else
            {
                _deliveryCheckService.RemoveIsDeliveryChecked(Delivery.DeliveryId);
            }
        }


        /// <summary>
        /// Closes the overlay and starts the same reload as pull-to-refresh. Execute returns
        /// without awaiting that reload.
        /// </summary>
        private void ForceRefresh()
        {
            IsOverlayVisible = false;
            PullToRefreshCommand.Execute(null);
        }

        /// <summary>
        /// Accepts values from 0 up to int.MaxValue minus 1. A negative value such as -3 is
        /// ignored, and NewQuantity keeps its previous value.
        /// </summary>
        private void ManualQuantityChanged(int item1)
        {
            if (item1 >= 0 && item1 < int.MaxValue)
                NewQuantity = item1;
        }

        /// <summary>
        /// Each overlay pairs a template type with a view looked up on CurrentPage by resource key,
        /// so the page must define every key used here. Product and quantity overlays share
        /// ProductOverlayTemplate, while the warning and completion overlays use
        /// IconOverlayTemplate.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            ProductOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ProductOverlay")
            };
            QuantityOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "QuantityOverlay")
            };

            RefreshOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(DefaultOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "RefreshOverlay")
            };

            MoreOptionsOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(DefaultMenuOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MoreOptionsOverlay")
            };

            CompleteWarningOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "CompleteWithWarningOverlay")
            };
            OfflineCompleteOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "OfflineCompletionOverlay")
            };
            AlreadyCompletedOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "AlreadyCompletedOverlay")
            };

            CompletedDifferentDeviceOverlay =
                new Overlay()
                {
                    Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                    Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "CompletedDifferentDeviceOverlay")
                };
            CompletedOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "CompletedOverlay")
            };

            MultipleOrdersWarningOverlay = new Overlay()
            {
                Template = new ControlTemplate(typeof(IconOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultipleOrderWarningOverlay")
            };
        }

        /// <summary>
        /// The header title and colour are set before ShowOverlay so the overlay opens with them.
        /// </summary>
        private void ShowProductOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverygroup.productactions.title.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            ShowOverlay(ProductOverlay);
        }

        private void ShowQuantityOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverygroup.orderedproduct.title.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            ShowOverlay(QuantityOverlay);
        }

        /// <summary>
        /// Only the title is set before showing; the colour and icon properties are not touched
        /// here.
        /// </summary>
        private void ShowRefreshOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverycheck.refreshpage.title.label");
            ShowOverlay(RefreshOverlay);
        }

        private void ShowMoreOptionsOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverycheck.moreoptions.title.label");
            ShowOverlay(MoreOptionsOverlay);
        }

        /// <summary>
        /// Shown by AdjustQuantityCommand for a line spread over several SSCCs whose quantity
        /// cannot be adjusted.
        /// </summary>
        private void ShowMultipleOrdersWarningOverlay()
        {
            OverlayTitle = GetTranslationForKey("eventdetail.form.headsuptitle.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\ue939";
            ShowOverlay(MultipleOrdersWarningOverlay);
        }

        /// <summary>
        /// Shown by CompleteDelivery when there is no connection; nothing is sent in that case.
        /// </summary>
        private void ShowOfflineCompleteOverlay()
        {
            OverlayTitle = GetTranslationForKey("eventdetail.form.headsuptitle.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\ue93A";
            ShowOverlay(OfflineCompleteOverlay);
        }

        /// <summary>
        /// Bound to ShowInfoCommand. The title is cleared instead of translated.
        /// </summary>
        private void ShowAlreadyCompleteOverlay()
        {
            OverlayTitle = string.Empty;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\ue90d";
            ShowOverlay(AlreadyCompletedOverlay);
        }

        /// <summary>
        /// Shown after CompleteDelivery has sent the lines. It uses the green colour resource where
        /// the other overlays use the blue one.
        /// </summary>
        private void ShowCompletedOverlay()
        {
            OverlayTitle = string.Empty;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            HasLightOverlayHeader = true;
            OverlayIcon = "\ue90d";
            ShowOverlay(CompletedOverlay);
        }

        /// <summary>
        /// Shown when the server already reports this delivery date as completed.
        /// </summary>
        private void ShowCompletedDifferentDeviceOverlay()
        {
            OverlayTitle = string.Empty;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayIcon = "\ue93A";
            ShowOverlay(CompletedDifferentDeviceOverlay);
        }

        /// <summary>
        /// numberToCheck is formatted into CompleteWarningText through the translation key, for
        /// example 5 when five lines remain in Check. This overlay uses an animated icon instead of
        /// a glyph.
        /// </summary>
        private void ShowCompleteWithWarningOverlay(int numberToCheck)
        {
            OverlayTitle = GetTranslationForKey("eventdetail.form.headsuptitle.label");
            CompleteWarningText =
                GetFormattedTranslationForKey("deliverycheck.completwithwarningoverlay.title.label", numberToCheck);
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            ShowOverlay(CompleteWarningOverlay);
        }

        /// <summary>
        /// Passes every SSCC offered by the Check filter to the scanner page. Those groups are
        /// filled only on the PALLETDELI path. A string returned to this page is handled in
        /// ReverseInit as a single SSCC filter.
        /// </summary>
        private async Task OpenCamera()
        {
            // SSCCGroup
            var ssccList = Filter.CheckFilter.SSCCGroups.SelectMany(x => x.Value).Select(x => x.SSCC).ToList();
            await PushPageModel<ScanCameraPageModel>(ssccList);
        }
    }
}
