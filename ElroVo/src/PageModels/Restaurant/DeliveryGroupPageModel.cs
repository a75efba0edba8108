/*
 * View model for a delivery screen: Init takes a Delivery, sorts its order groups by Id and loads
 * the delivery's blocked lines from the delivery service. Commands bound from the view push the
 * detail, summary, check or onboarding pages, or open overlays. Opening the accept popup picks one
 * of three overlays from a permission and the check service's stored state, and AcceptDelivery
 * sends the delivery id and version to the service, leaving the page when it succeeds.
 * SetupOverlays builds the overlay objects from named resources on the current page, and each Show
 * method needs them to exist. ReverseInit re-raises Delivery so bindings refresh after a pushed
 * page returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ElroVo.Helpers;
using ElroVo.PageModels.Restaurant.DeliveryCheck;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Xamarin.Forms;
using System.Linq;

namespace ElroVo.PageModels.Restaurant
{
	public class DeliveryGroupPageModel : BasePageModel
	{
		/// <summary>
		/// Both services come in through the constructor and are only read afterwards.
		/// </summary>
		private readonly IDeliveryService _deliveryService;
		private readonly IDeliveryCheckService _deliveryCheckService;

		/// <summary>
		/// Written by ShowAcceptOverlay from the check service's stored state each time the accept
		/// popup opens.
		/// </summary>
		bool _isChecked;
		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (_isChecked == value)
					return;

				_isChecked = value;
				RaisePropertyChanged();
			}
		}


        /// <summary>
        /// Starts as an empty list, so HasBlockedProducts reads false until the load in Init
        /// assigns the service result.
        /// </summary>
        IEnumerable<BlockedDeliveryLine> _blockedProducts = new List<BlockedDeliveryLine>();

        public bool HasBlockedProducts
        {
            get
            {
                // Count() walks the whole sequence on every read by a binding, because there is no
                // cached count.
                return BlockedProducts.Count() > 0;
            }
        }

        public IEnumerable<BlockedDeliveryLine> BlockedProducts 
        {
            get
            {
                return _blockedProducts;
            }
            private set
            {
                // Unless the assigned type overrides Equals, this compares references, so a new
                // sequence with the same lines still counts as a change.
                if (Equals(_blockedProducts, value))
                    return;

                _blockedProducts = value;
                // HasBlockedProducts has no backing field and is derived from this sequence, so it
                // is raised here to keep its bindings in step.
                RaisePropertyChanged(nameof(HasBlockedProducts));
                RaisePropertyChanged(nameof(BlockedProducts));
            }
        }

        Delivery _delivery;
		public Delivery Delivery
		{
			get { return _delivery; }
			set
			{
				if (Equals(_delivery, value))
					return;

				_delivery = value;
				RaisePropertyChanged();
			}
		}

        /// <summary>
        /// Null until SetupOverlays runs; the Show methods pass this value to ShowOverlay.
        /// </summary>
        protected Overlay NoCheckOverlay
        {
            get => _noCheckOverlay; set
            {
                if (Equals(_noCheckOverlay, value))
                    return;

                _noCheckOverlay = value;
                RaisePropertyChanged();
            }
        }

        protected Overlay NoCheckNeededOverlay
        {
            get => _noCheckNeededOverlay; set
            {
                if (Equals(_noCheckNeededOverlay, value))
                    return;

                _noCheckNeededOverlay = value;
                RaisePropertyChanged();
            }
        }

        protected Overlay CheckedOverlay
        {
            get => _checkedOverlay;
            set
            {
                if (Equals(_checkedOverlay, value))
                    return;

                _checkedOverlay = value;
                RaisePropertyChanged();
            }
        }

        protected Overlay BlockedProductsOverlay
        {
            get => _blockedProductsOverlay;
            set
            {
                if (Equals(_blockedProductsOverlay, value))
                    return;

                _blockedProductsOverlay = value;
                RaisePropertyChanged();
            }
        }

        ICommand _acceptDeliveryCommand;
        public ICommand AcceptDeliveryCommand
        {
            get
            {
                return _acceptDeliveryCommand;
            }
            set
            {
                if (Equals(_acceptDeliveryCommand, value))
                    return;

                _acceptDeliveryCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand _checkDeliveryCommand;
        public ICommand CheckDeliveryCommand
        {
            get
            {
                return _checkDeliveryCommand;
            }
            set
            {
                if (Equals(_checkDeliveryCommand, value))
                    return;

                _checkDeliveryCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand _openDeliveryCommand;
        public ICommand OpenDeliveryCommand
        {
            get
            {
                return _openDeliveryCommand;
            }
            set
            {
                if (Equals(_openDeliveryCommand, value))
                    return;

                _openDeliveryCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand _showBlockedProductsCommand;
        public ICommand ShowBlockedProductsCommand
        {
            get
            {
                return _showBlockedProductsCommand;
            }
            set
            {
                if (Equals(_showBlockedProductsCommand, value))
                    return;

                _showBlockedProductsCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand _openDeliverySummaryCommand;
        public ICommand OpenDeliverySummaryCommand
        {
            get => _openDeliverySummaryCommand; set
            {
                if (Equals(_openDeliverySummaryCommand, value))
                    return;

                _openDeliverySummaryCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Within this class it is only written by ReverseInit, which sets it to false.
        /// </summary>
        bool _isAcceptingDelivery;
        public bool IsAcceptingDelivery
        {
            get => _isAcceptingDelivery; set
            {
                if (_isAcceptingDelivery == value)
                    return;

                _isAcceptingDelivery = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True while Init awaits the blocked lines, so the view can show progress for a load that
        /// starts after the page opens.
        /// </summary>
        bool _isLoadingBlockedProducts;
        public bool IsLoadingBlockedProducts
        {
            get
            {
                return _isLoadingBlockedProducts;
            }
            private set
            {
                if (_isLoadingBlockedProducts == value)
                    return;

                _isLoadingBlockedProducts = value;
                RaisePropertyChanged();
            }
        }

        ICommand _showAcceptPopUpCommand;
        public ICommand ShowAcceptPopUpCommand
        {
            get { return _showAcceptPopUpCommand; }
            set
            {
                if (Equals(_showAcceptPopUpCommand, value))
                    return;

                _showAcceptPopUpCommand = value;
                RaisePropertyChanged();
            }
        }

        public DeliveryGroupPageModel(IDeliveryService deliveryService, IDeliveryCheckService deliveryCheckService)
        {
            _deliveryService = deliveryService;
            _deliveryCheckService = deliveryCheckService;

            // The command parameter is passed on unchanged as the navigation data for the detail
            // page.
            OpenDeliveryCommand = new Command(async (a)=> await OpenDeliveryDetails(a));
            OpenDeliverySummaryCommand = new Command(async (a) => await OpenDeliverySummary());
            // The popup and blocked-lines commands run synchronously; they only set overlay state
            // and show an overlay.
            ShowAcceptPopUpCommand = new Command(ShowAcceptOverlay);
            ShowBlockedProductsCommand = new Command(ShowBlockedProductsOverlay);
            AcceptDeliveryCommand = new Command(async (a) => await AcceptDelivery());
            // The parameter is ignored; CheckDelivery always passes the current Delivery.
            CheckDeliveryCommand = new Command(async (x) => await CheckDelivery());
        }

        void ShowBlockedProductsOverlay()
        {
            // The title is set before ShowOverlay, because the overlay header reads the shared
            // OverlayTitle.
            OverlayTitle = GetTranslationForKey("deliverygroup.popup.addmanuallytitle.label");
            ShowOverlay(BlockedProductsOverlay);
        }

        /// <summary>
        /// Three outcomes: with "DELIVERY.MOBILE.CHECK" and a stored check it shows the completed
        /// overlay, with the permission but no check it shows the accept-without-check overlay, and
        /// without the permission it shows the no-check-needed overlay.
        /// </summary>
        void ShowAcceptOverlay()
        {
            if (_permissionService.HasPermission("DELIVERY.MOBILE.CHECK"))
            {
                // The stored state is read fresh each time, so a check finished on the check page
                // is reflected the next time the popup opens.
                IsChecked = _deliveryCheckService.GetIsDeliveryChecked(Delivery.DeliveryId);

                if (!IsChecked)
                    ShowNoCheckOverlay();
                else
                    ShowCheckedOverlay();
            }
            else
            {
                ShowNoCheckNeededOverlay();
            }
        }

        /// <summary>
        /// While the onboarding flag in Settings is false, the onboarding page is pushed instead of
        /// the check page; both get the same Delivery.
        /// </summary>
        async Task CheckDelivery()
        {
            try
            {
                if (!Settings.IsDeliveryCheckOnboardingShown)
                    await PushPageModel<DeliveryOnboardingPageModel>(Delivery, true);
                else
                    await PushPageModel<DeliveryCheckPageModel>(Delivery, true);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                // The overlay is hidden whether the push succeeds or throws.
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Nothing is sent when Delivery.Version has no value; the finally block still hides any
        /// overlay that is showing.
        /// </summary>
        async Task AcceptDelivery()
        {
            try
            {
                if (Delivery.Version.HasValue)
                {
                    // The busy overlay goes up before the network call and comes down in the
                    // finally block on every path.
                    ShowIsBusyOverlay(GetTranslationForKey("deliverygroup.popup.acceptingdelivery.label"));

                    var response = await _deliveryService.AcceptDelivery(Delivery.DeliveryId, Delivery.Version.Value);

                    // Item1 is the success flag; on failure, Item2 is the text shown in the alert.
                    if (response.Item1)
                    {
                        // Pops with true as the returned data, the same value that ReverseInit
                        // treats as the signal to clear IsAcceptingDelivery.
                        await PopPageModel(true);
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(response.Item2, GetTranslationForKey("deliverygroup.alert.cannotacceptdelivery.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);

                ShowErrorMessage(GetTranslationForKey("generic.error.erroroccurredtitle.label"), GetTranslationForKey("generic.error.erroroccurredmessage.label"));
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        async Task OpenDeliveryDetails(object a)
        {
            await PushPageModel<DeliveryDetailPageModel>(a);
        }

        async Task OpenDeliverySummary()
        {
            // The summary page receives the delivery id converted to a long, not the Delivery
            // object.
            await PushPageModel<DeliverySummaryPageModel>(Convert.ToInt64(Delivery.DeliveryId));
        }

        /// <summary>
        /// async void lets the page open before the blocked lines arrive, which is why
        /// IsLoadingBlockedProducts is toggled around the await.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Any other initData leaves Delivery unset and skips the load.
            if (initData is Delivery)
            {
                Delivery = initData as Delivery;
                // Replaces OrderGroups on the passed object itself with a new collection sorted
                // ascending by Id, e.g. ids 7, 3, 5 become 3, 5, 7.
                Delivery.OrderGroups = new System.Collections.ObjectModel.ObservableCollection<DeliveryOrderGroup>(Delivery.OrderGroups.OrderBy(x => x.Id));

                IsLoadingBlockedProducts = true;

                try
                {
                    BlockedProducts = await _deliveryService.GetBlockedDeliveryItems(Delivery.DeliveryId);
                    RaisePropertyChanged(nameof(HasBlockedProducts));
                }
                catch (Exception e)
                {
                    // On failure BlockedProducts keeps its previous value, the empty list on a
                    // first load, so HasBlockedProducts stays false.
                    _errorReportingService.ReportError(e);
                }
                finally
                {
                    // Cleared on success and failure alike, so the loading state cannot stay on.
                    IsLoadingBlockedProducts = false;
                }
            }
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Only a boxed true clears IsAcceptingDelivery; false, null or any other type leaves
            // it as it was.
            if (returnedData is bool && (bool)returnedData)
            {
                IsAcceptingDelivery = false;
            }

            // Pushed pages receive this same Delivery object, and the setter's Equals check would
            // ignore reassigning it, so the change is raised directly to make bindings re-read its
            // fields.
            RaisePropertyChanged(nameof(Delivery));
        }

        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            // Each key must exist as a local resource of CurrentPage. The blocked-lines overlay
            // uses the default template and the other three use the icon template, matching the
            // icon and colour settings in the Show methods.
            BlockedProductsOverlay = new Overlay { Template = new ControlTemplate(typeof(DefaultOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "BlockedProductsOverlay") };
            NoCheckOverlay = new Overlay { Template = new ControlTemplate(typeof(IconOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "NoCheckOverlay") };
            NoCheckNeededOverlay = new Overlay { Template = new ControlTemplate(typeof(IconOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "NoCheckNeededOverlay") };
            CheckedOverlay = new Overlay { Template = new ControlTemplate(typeof(IconOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "CheckedOverlay") };
        }

        /// <summary>
        /// Blue header and an exclamation icon mark acceptance without a completed check.
        /// </summary>
        void ShowNoCheckOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverycheck.acceptwithoutcheck.title.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("wiseblue");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            ShowOverlay(NoCheckOverlay);
        }

        /// <summary>
        /// Shares its green colours and checkmark with ShowCheckedOverlay; only the title and the
        /// overlay content differ.
        /// </summary>
        void ShowNoCheckNeededOverlay()
        {
            OverlayTitle = GetTranslationForKey("deliverycheck.nocheckneeded.title.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "checkmark.json";
            HasAnimatedIcon = true;
            ShowOverlay(NoCheckNeededOverlay);
        }

        void ShowCheckedOverlay()
        {
            // Every property is reassigned on each show, because the shared overlay properties may
            // still hold values left by another overlay.
            OverlayTitle = GetTranslationForKey("deliverycheck.completed.title.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "checkmark.json";
            HasAnimatedIcon = true;
            ShowOverlay(CheckedOverlay);
        }

        /// <summary>
        /// Backing fields of the overlay properties above, filled by SetupOverlays.
        /// </summary>
        Overlay _noCheckOverlay;
        Overlay _noCheckNeededOverlay;
        Overlay _checkedOverlay;
        private Overlay _blockedProductsOverlay;
    }
}
