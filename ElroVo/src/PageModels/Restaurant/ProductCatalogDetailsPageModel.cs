/*
 * Backs a product detail screen that edits one product's quantity in the shopping basket and lists
 * its pending orders and deliveries. LoadItems copies the incoming item into SelectedItem, then
 * loads logistics if the user has the permission. Step buttons go through ChangeQuantity and a
 * 2-second throttle in ChangeBasketQuantity; typed values are checked against the order layer in
 * ManualChangeQuantity and either saved directly or corrected through the multiples overlay. Every
 * path ends in ChangeBasket or RemoveFromBasket, which call the shopping service and record the
 * returned line in _savedProduct. Back hands that line to the previous page only once a save has
 * succeeded, and refuses to leave while a save or throttled step is pending.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading;
using ElroVo.Helpers;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Shared.Products;
using ElroVo.Pages.Restaurant;
using System.Collections.Generic;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers;
using FormsToolkit;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Extensions;

namespace ElroVo.PageModels.Restaurant
{
    public class ProductCatalogDetailsPageModel : BasePageModel
    {
        readonly IShoppingBasketService _shoppingService;
        readonly IProductService _productService;

		/// <summary>
		/// Replaced on every quantity step; cancelling the replaced source drops that step's
		/// pending save. Back and RemoveFromBasket cancel it so that no delayed save runs after
		/// them.
		/// </summary>
		CancellationTokenSource quantityThrottleCts = new CancellationTokenSource();
        /// <summary>
        /// Last basket line returned by the service from an add, update or removal; Back hands it
        /// back only when _quantitySaved is true.
        /// </summary>
        Talteto.Models.Restaurant.ShoppingBasket.BasketOrderHeaderWithLine _savedProduct = null;

        /// <summary>
        /// True from the start of a throttled step until its delay completes or is cancelled with
        /// no newer step; Back will not navigate while it is set.
        /// </summary>
        bool _delayIsTriggered = false;

        #region ViewModel
        ProductShoppingBasketViewModel vm;
        /// <summary>
        /// The setter also raises ShowCartIcon, because that value is computed from the item.
        /// </summary>
        public ProductShoppingBasketViewModel SelectedItem
        {
            get => vm;
            set
            {
                if (Equals(vm, value))
                    return;

                vm = value;
                RaisePropertyChanged(nameof(ShowCartIcon));
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        ObservableRangeCollection<ProductLogisticsViewModel> productDeliveryLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>();
        /// <summary>
        /// PopulateLogistics fills this collection in place through Clear and AddRange, so this
        /// setter and its ShowDeliveryLogisiticsInfo notice run only when a new collection is
        /// assigned.
        /// </summary>
        public ObservableRangeCollection<ProductLogisticsViewModel> ProductDeliveryLogistics
        {
            get => productDeliveryLogistics;

            set
            {
                if (Equals(productDeliveryLogistics, value))
                    return;

                productDeliveryLogistics = value;
                RaisePropertyChanged(nameof(ShowDeliveryLogisiticsInfo));
                RaisePropertyChanged(nameof(ProductDeliveryLogistics));
            }
        }

		ObservableRangeCollection<ProductLogisticsViewModel> productOrderLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>();
		/// <summary>
		/// Holds only view models of type Order; like the delivery list, it is refilled in place by
		/// PopulateLogistics.
		/// </summary>
		public ObservableRangeCollection<ProductLogisticsViewModel> ProductOrderLogistics
        {
            get => productOrderLogistics;

            set
            {
                if (Equals(productOrderLogistics, value))
                    return;

                productOrderLogistics = value;
                RaisePropertyChanged(nameof(ShowOrderLogisiticsInfo));
                RaisePropertyChanged(nameof(ProductOrderLogistics));
            }
        }
        #endregion

        #region Commands
		ICommand addQuantityCommand;
        public ICommand AddQuantityCommand
        {
            get => addQuantityCommand;

            set
            {
                if (Equals(addQuantityCommand, value))
                    return;

                addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        ICommand removeQuantityCommand;
        public ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;

            set
            {
                if (Equals(removeQuantityCommand, value))
                    return;

                removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        ICommand removeFromBasketCommand;
        public ICommand RemoveFromBasketCommand
        {
            get => removeFromBasketCommand;

            set
            {
                if (Equals(removeFromBasketCommand, value))
                    return;

                removeFromBasketCommand = value;
                RaisePropertyChanged(nameof(RemoveFromBasketCommand));
            }
        }

        ICommand orderCommand;
        public ICommand OrderCommand
        {
            get => orderCommand;

            set
            {
                if (Equals(orderCommand, value))
                    return;

                orderCommand = value;
                RaisePropertyChanged(nameof(OrderCommand));
            }
        }

        ICommand manualChangeCommand;
        public ICommand ManualChangeCommand
        {
            get => manualChangeCommand;

            set
            {
                if (Equals(manualChangeCommand, value))
                    return;

                manualChangeCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCommand));
            }
        }

        ICommand manualChangeCorrectionCommand;
        public ICommand ManualChangeCorrectionCommand
        {
            get => manualChangeCorrectionCommand;

            set
            {
                if (Equals(manualChangeCorrectionCommand, value))
                    return;

                manualChangeCorrectionCommand = value;
                RaisePropertyChanged(nameof(ManualChangeCorrectionCommand));
            }
        }
        #endregion

        #region Overlay properties
		int roundedQty = 0;
		/// <summary>
		/// RoundedQty is a number, used by the overlay's correction; the three string properties
		/// below are display texts of quantity plus unit.
		/// </summary>
		public int RoundedQty
		{
			get => roundedQty;

			set
			{
				if (roundedQty == value)
					return;

				roundedQty = value;
				RaisePropertyChanged(nameof(RoundedQty));
			}
		}

		string multiplesQty;
		public string MultiplesQty
		{
			get => multiplesQty;

			set
			{
				if (string.Equals(multiplesQty, value, StringComparison.Ordinal))
					return;

				multiplesQty = value;
				RaisePropertyChanged(nameof(MultiplesQty));
			}
		}

		string suggestedQty;
		public string SuggestedQty
		{
			get => suggestedQty;

			set
			{
				if (string.Equals(suggestedQty, value, StringComparison.Ordinal))
					return;

				suggestedQty = value;
				RaisePropertyChanged(nameof(SuggestedQty));
			}
		}

		string previousQty;
		public string PreviousQty
		{
			get => previousQty;

			set
			{
				if (string.Equals(previousQty, value, StringComparison.Ordinal))
					return;

				previousQty = value;
				RaisePropertyChanged(nameof(PreviousQty));
			}
		}

		Overlay multiplesValidationOverlay;
		public Overlay MultiplesValidationOverlay
		{
			get => multiplesValidationOverlay;

			set
			{
				if (Equals(multiplesValidationOverlay, value))
					return;

				multiplesValidationOverlay = value;
				RaisePropertyChanged(nameof(MultiplesValidationOverlay));
			}
		}
        #endregion

		bool logisticsIsLoading = false;
		public bool LogisticsIsLoading
        {
            get => logisticsIsLoading;

			set
			{
				if (logisticsIsLoading == value)
					return;

				logisticsIsLoading = value;
				RaisePropertyChanged(nameof(LogisticsIsLoading));
			}
        }

        #region Icon
        /// <summary>
        /// Reads SelectedItem without a null check, so it is only meaningful after LoadItems has
        /// set the item.
        /// </summary>
        public bool ShowCartIcon
        {
            get => !SelectedItem.IsSaving && SelectedItem.BasketVersion != null;
        }
        #endregion

        #region Observable Properties
        bool quantitySaved = false;
        /// <summary>
        /// Set by the first successful add, update or removal. No code in this class sets it back
        /// to false, so later basket messages and Back keep reporting a save for the rest of the
        /// page's life.
        /// </summary>
        bool _quantitySaved
        {
            get => quantitySaved;

            set
            {
                if (quantitySaved == value)
                    return;

                quantitySaved = value;
                RaisePropertyChanged(nameof(_quantitySaved));
            }
        }
        #endregion

        #region Logistics Workaround
        public bool HasLogisticsPermission => _permissionService.HasPermission(TaltetoPermissionLists.OrderOrDeliveryPermissions, true);

        /// <summary>
        /// The setters do not fire when the lists are filled in place, so PopulateLogistics raises
        /// both of these flags itself.
        /// </summary>
        public bool ShowOrderLogisiticsInfo => ProductOrderLogistics != null && ProductOrderLogistics.Any() && HasLogisticsPermission;
        public bool ShowDeliveryLogisiticsInfo => ProductDeliveryLogistics != null && ProductDeliveryLogistics.Any() && HasLogisticsPermission;
		#endregion
		#region Constructors
		public ProductCatalogDetailsPageModel(IShoppingBasketService shoppingService, IProductService productService)
        {
            _shoppingService = shoppingService;
            _productService = productService;

            // The step buttons do not save at once; they go through ChangeQuantity and the
            // throttle.
            AddQuantityCommand = new Command(async () => await ChangeQuantity(true));
            RemoveQuantityCommand = new Command(async () => await ChangeQuantity(false));
            OrderCommand = new Command<ProductLogisticsViewModel>(async (ProductLogisticsViewModel x) => await OrderSelected(x));
            RemoveFromBasketCommand = new Command(async () => await RemoveFromBasket());
            // Expects a Tuple whose Item1 is the typed quantity.
            ManualChangeCommand = new Command<Tuple<int, object>>(async x => await ManualChangeQuantity(x.Item1, x.Item2));
            // Used from the overlay with the suggested quantity, which is saved at once rather
            // than after the throttle.
            ManualChangeCorrectionCommand = new Command<int>((int val) => ManualChangeCorrectionQty(val));

            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                if (SelectedItem != null)
                {
                    // The value ends where it started. Each write is a real change of
                    // QuantityToOrder rather than a repeat of the same value.
                    SelectedItem.QuantityToOrder -= 1;
                    SelectedItem.QuantityToOrder += 1;
                }
            });
        }
        #endregion

        #region Methods
        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other initData leaves SelectedItem unset. The load is started without awaiting,
            // so Init returns before logistics arrive.
            if (initData is ProductShoppingBasketViewModel data)
            {
                _ = LoadItems(data);
            }
        }

        protected override async Task Back(object data)
        {
            // Leaving is blocked while a save runs or a throttled step waits, so the saved line is
            // not lost.
            if (SelectedItem.IsSaving || _delayIsTriggered)
                return;

            quantityThrottleCts?.Cancel();

            // Null tells the previous page that nothing was saved here.
            await PopPageModel(_quantitySaved ? _savedProduct : null, false);
        }

        async Task LoadItems(ProductShoppingBasketViewModel data)
        {
            // A new view model is built from the values of the one passed in, so quantity edits on
            // this page do not touch the caller's instance; the caller learns of changes only
            // through the line returned by Back.
            SelectedItem = new ProductShoppingBasketViewModel
            {
                Product = data.Product,
                QuantityToOrder = data.QuantityToOrder,
                ShowOverlay = false,
                IsSaving = data.IsSaving,
                BasketVersion = data.BasketVersion,
                OriginalQuantity = data.OriginalQuantity,
                MaximumBasketQuantity = data.MaximumBasketQuantity,
                MinimumBasketQuantity = data.MinimumBasketQuantity
            };

            // Item1 false marks the open as not being a save; Item2 says whether the product is
            // already in the basket.
            MessagingService.Current.SendMessage("BasketStatusChanged", new Tuple<bool, bool>(false, SelectedItem.BasketVersion != null));
            _trackerService.TrackEvent("detail page", "open product detail page", $"{data.Product.SuKey} - {data.Product.LongDescr}");
            _trackerService.TrackEvent("assortment", "open product", $"{data.Product.SuKey} - {data.Product.LongDescr}");

            // Without the permission both logistics lists stay empty and hidden.
            if (HasLogisticsPermission)
            {
                await PopulateLogistics(data.Product.SuKey);
            }
        }

		async Task ManualChangeQuantity(int item1, object item2)
        {
            // Accepts zero or a positive multiple of OrdLayerQty, or any non-negative value when
            // the layer is 1, 0 or missing. With a layer of 6, 12 is saved and 10 opens the
            // overlay.
            if (item1 >= 0 && ((SelectedItem.Product.OrdLayerQty ?? 0) <= 1 || item1 % SelectedItem.Product.OrdLayerQty == 0 || SelectedItem.Product.OrdLayerQty == 1))
            {
                SelectedItem.QuantityToOrder = item1;
                await ChangeBasket();
            }
            else
            {
                // This path also covers negative values; QuantityToOrder keeps its previous value,
                // which the overlay shows as the previous quantity.
                SelectedItem.ShowOverlay = false;
                ShowMultiplesValidationOverlay(item1);
            }
        }

        /// <summary>
        /// async void, so the catch is the only place where a failure of ChangeBasket is seen; the
        /// overlay closes in every case.
        /// </summary>
        async void ManualChangeCorrectionQty(int qty)
        {
			try
			{
                SelectedItem.QuantityToOrder = qty;
                // The same change-and-restore writes as in CloseOverlayCommand, after the quantity
                // has been set to the corrected value.
                SelectedItem.QuantityToOrder -= 1;
                SelectedItem.QuantityToOrder += 1;

				await ChangeBasket();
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

        async Task PopulateLogistics(string key)
        {
            LogisticsIsLoading = true;

            // Each entry has an UpStreamType; only "DELI" and "ORD" entries are used below.
            var logistics = await _productService.GetProductLogisticsBySuKey(key);

            List<ProductLogisticsViewModel> viewModels = new List<ProductLogisticsViewModel>();

            // A null or empty result leaves viewModels empty, so both lists are cleared and
            // hidden.
            if (logistics?.Any() == true)
            {
                var deliveryLogistics = logistics.Where(x => x.UpStreamType == "DELI");
                var orderLogistics = logistics.Where(x => x.UpStreamType == "ORD");

                if (deliveryLogistics.Any())
                {
                    // Entries are handled in date order, and later entries for a date that is
                    // already listed are dropped.
                    foreach (var item in deliveryLogistics.OrderBy(x => x.DeliDate))
                    {
                        // An entry whose date already has a view model is skipped, so each date, a
                        // missing one included, gets at most one view model, built from the first
                        // entry handled.
                        if (viewModels.Exists(x => x.Date == item.DeliDate))
                            continue;

                        var specialDeliveryLogistics = viewModels.FirstOrDefault(x => x.Date == null && x.Type == LogisticsKeyType.SpecialDelivery);

                        // A delivery without a date becomes a SpecialDelivery view model with a
                        // null date.
                        if (item.DeliDate == null)
                        {
                            if (specialDeliveryLogistics == null)
                            {
                                var model = PopulateLogisticsViewModel(item, LogisticsKeyType.SpecialDelivery);
                                viewModels.Add(model);
                            }
                            else
                            {
                                var list = deliveryLogistics.ToList();
                                var samedateitems = list.FindAll(x => x.DeliDate == item.DeliDate && x != item);

                                foreach (var g in samedateitems)
                                {
                                    specialDeliveryLogistics.Items += $"\n{g.Qty} {g.suUOMKey}";
                                }
                            }
						}
						else
						{
							var model = PopulateLogisticsViewModel(item, LogisticsKeyType.Delivery);
                            viewModels.Add(model);
						}
                    }
                }

                if (orderLogistics.Any())
                {
                    // viewModels is shared with the delivery pass, so an order dated the same as a
                    // delivery already listed is skipped too.
                    foreach (var item in orderLogistics.OrderBy(x => x.DeliDate))
                    {
						if (viewModels.Exists(x => x.Date == item.DeliDate))
							continue;

						var specialDeliveryLogistics = viewModels.FirstOrDefault(x => x.Date == null && x.Type == LogisticsKeyType.Delivery);

						// An order without a date is typed Delivery rather than Order, so it ends
						// up in ProductDeliveryLogistics.
						if (item.DeliDate == null)
						{
							if (specialDeliveryLogistics == null)
							{
								var model = PopulateLogisticsViewModel(item, LogisticsKeyType.Delivery);
								viewModels.Add(model);
							}
							else
							{
								var list = orderLogistics.ToList();
								var samedateitems = list.FindAll(x => x.DeliDate == item.DeliDate && x != item);

								foreach (var g in samedateitems)
								{
									specialDeliveryLogistics.Items += $"\n{g.Qty} {g.suUOMKey}";
								}
							}
						}
						else
						{
							// Only dated orders are typed Order and so reach
							// ProductOrderLogistics.
							var model = PopulateLogisticsViewModel(item, LogisticsKeyType.Order);
                            viewModels.Add(model);
						}
                    }
                }
            }

            // The lists are cleared and refilled in place, so bound views keep the same collection
            // instances.
            ProductOrderLogistics.Clear();
            ProductDeliveryLogistics.Clear();

            if (viewModels.Any())
            {
                if (viewModels.Any(x => x.Type == LogisticsKeyType.Order))
                {
                    ProductOrderLogistics.AddRange(viewModels.FindAll(x => x.Type == LogisticsKeyType.Order));
                }

                // Dated deliveries, special deliveries and undated orders all share the delivery
                // list.
                if (viewModels.Any(x => x.Type == LogisticsKeyType.Delivery || x.Type == LogisticsKeyType.SpecialDelivery))
                {
                    ProductDeliveryLogistics.AddRange(viewModels.FindAll(x => x.Type == LogisticsKeyType.Delivery || x.Type == LogisticsKeyType.SpecialDelivery));
                }
            }

            RaisePropertyChanged(nameof(ShowOrderLogisiticsInfo));
            RaisePropertyChanged(nameof(ShowDeliveryLogisiticsInfo));
            LogisticsIsLoading = false;
        }

        /// <summary>
        /// A pushed detail page that returns true causes the logistics to be reloaded. async void,
        /// so the caller does not wait for the reload.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is bool)
            {
                var success = (bool)returnedData;
                if (success)
                {
                    await PopulateLogistics(SelectedItem.Product.SuKey);
                }
            }
        }

        /// <summary>
        /// One view model per logistics entry; Items starts as "quantity unit". HeadId and HeadType
        /// are kept so OrderSelected can choose a detail page.
        /// </summary>
        public ProductLogisticsViewModel PopulateLogisticsViewModel(ProductLogistics product, LogisticsKeyType type)
        {
            return new ProductLogisticsViewModel
            {
                Date = product.DeliDate,
                Items = $"{product.Qty} {product.suUOMKey}",
                Type = type,
                OrderId = product.HeadId,
                OrderType = product.HeadType,
                CustOrdGrpKey = product.CustOrdGrpKey,
            };
        }

        /// <summary>
        /// The step is OrdLayerQty; a missing layer converts to 0. Adding is allowed only while the
        /// result stays within MaximumBasketQuantity: quantity 12, layer 6 and maximum 18 gives 18,
        /// and one more tap leaves 18. Removing is limited by MinimumBasketQuantity when the
        /// product is in the basket, and otherwise by the quantity being above zero.
        /// </summary>
        async Task ChangeQuantity(bool add)
        {
            if (add && SelectedItem.QuantityToOrder + Convert.ToInt32(SelectedItem.Product.OrdLayerQty) <= SelectedItem.MaximumBasketQuantity)
            {
                SelectedItem.QuantityToOrder += Convert.ToInt32(SelectedItem.Product.OrdLayerQty);
            }
            else if (!add && ((SelectedItem.QuantityToOrder - Convert.ToInt32(SelectedItem.Product.OrdLayerQty) >= SelectedItem.MinimumBasketQuantity && SelectedItem.BasketVersion != null) || (SelectedItem.QuantityToOrder > 0 && SelectedItem.BasketVersion == null)))
            {
                SelectedItem.QuantityToOrder -= Convert.ToInt32(SelectedItem.Product.OrdLayerQty);
            }

            // Runs even when neither branch changed the quantity, which restarts the throttle.
            await ChangeBasketQuantity();
        }

        async Task OrderSelected(ProductLogisticsViewModel vm)
        {
            // An order with a head type other than "CUSTORD" or "DISTORD" opens no page.
            if (vm.Type == LogisticsKeyType.Order)
            {
                if (vm.OrderType == "CUSTORD")
                {
                    await PushPageModel<CustomerOrderDetailPageModel>(vm, false);
                }
                if (vm.OrderType == "DISTORD")
                {
                    await PushPageModel<DistributionOrderDetailPageModel>(vm, false);
                }
            }
            // SpecialDelivery entries match neither branch and open no page.
            if (vm.Type == LogisticsKeyType.Delivery)
            {
                await PushPageModel<DeliveryDetailPageModel>(vm, false);
            }
        }

		async Task RemoveFromBasket()
        {
            // Skipped while a save runs, so two requests for the same line are never sent
            // together.
            if (SelectedItem.IsSaving)
                return;

            try
            {
				//Ensures there are no changes in case user set the quantity to 0
				quantityThrottleCts.Cancel();

				SelectedItem.IsSaving = true;
                RaisePropertyChanged(nameof(ShowCartIcon));

                // Needs BasketVersion to have a value; the version lets the service reject a
                // change to a line that was changed elsewhere.
                var removedProduct = await _shoppingService.RemoveFromShoppingBasket(SelectedItem.Product.SuId, SelectedItem.BasketVersion.Value) as Talteto.Models.Restaurant.ShoppingBasket.BasketOrderHeaderWithLine;

                if (removedProduct != null)
                {
                    _savedProduct = removedProduct;
                    // The identifiers are stamped from the product onto the returned line before
                    // it is kept.
                    _savedProduct.SuId = SelectedItem.Product.SuId;
                    _savedProduct.SuKey = SelectedItem.Product.SuKey;

					// The product now counts as out of the basket, so a later step goes through
					// the add path of ChangeBasket.
					SelectedItem.QuantityToOrder = 0;
					SelectedItem.BasketVersion = null;
                    _quantitySaved = true;
                }
                else
                {
                    // On a null result the item keeps its quantity and version, and the user sees
                    // a version-conflict alert.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntremovefrombasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            finally
            {
                SelectedItem.IsSaving = false;
                RaisePropertyChanged(nameof(ShowCartIcon));
                RaisePropertyChanged(nameof(SelectedItem));

                if (_quantitySaved)
                {
                    // Item1 true marks a save; it is sent whenever any save has succeeded on this
                    // page, not only this one.
                    MessagingService.Current.SendMessage("BasketStatusChanged", new Tuple<bool, bool>(true, SelectedItem.BasketVersion != null));
                }
            }
        }

		/// <summary>
		/// Debounces quantity steps: each call cancels the previous delay and starts a new one, so
		/// only the last step within 2 seconds saves. Taps at 0, 0.5 and 1.0 seconds give one save
		/// at about 3.0 seconds with the final quantity.
		/// </summary>
		async Task ChangeBasketQuantity()
        {
            try
            {
                _delayIsTriggered = true;

                Interlocked.Exchange(ref quantityThrottleCts, new CancellationTokenSource()).Cancel();
                // The delay reads the field after the swap, so it waits on the new token. A
                // cancelled delay skips the continuation, and awaiting that cancelled continuation
                // throws; the catch swallows it.
                await Task.Delay(TimeSpan.FromMilliseconds(2000), quantityThrottleCts.Token)
                          .ContinueWith(async (Task) => {
                            // Cleared when the delay runs to completion, or in the catch when the
                            // pending delay was cancelled without a newer step.
                            _delayIsTriggered = false;
                            // The continuation runs on the captured synchronization context, so
                            // ChangeBasket updates bound properties on that context.
                            await ChangeBasket();
                        }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
                          .ConfigureAwait(false);
            }
            catch
            {
                // A cancellation caused by a newer step finds the new source not cancelled, so the
                // flag stays set for that newer pending step.
                if (quantityThrottleCts.IsCancellationRequested)
                {
                    _delayIsTriggered = false;
                }
            }
        }

		/// <summary>
		/// Sends the current quantity to the basket by removing, adding or updating the line,
		/// depending on quantity and BasketVersion. The finally block also runs after each early
		/// return inside try.
		/// </summary>
		async Task ChangeBasket()
        {
            if (SelectedItem.IsSaving)
                return;
            
            try
            {
                RaisePropertyChanged(nameof(ShowCartIcon));

                // A quantity below MinimumBasketQuantity leaves the basket as it is, while the
                // view keeps showing that quantity.
                if(SelectedItem.QuantityToOrder < SelectedItem.MinimumBasketQuantity)
                    return;

                // Holds only the result of this save; _savedProduct keeps the last line saved.
                Talteto.Models.Restaurant.ShoppingBasket.BasketOrderHeaderWithLine savedProduct = null;

                // Zero or less on a line already in the basket is a removal; RemoveFromBasket
                // handles its own saving flag, alert and message.
                if (SelectedItem.QuantityToOrder <= 0 && SelectedItem.BasketVersion != null)
                {
                    await RemoveFromBasket();
                    return;
                }
                else if (SelectedItem.BasketVersion == null)
                {
                    SelectedItem.IsSaving = true;
                    savedProduct = await _shoppingService.AddToShoppingBasket(SelectedItem.Product.SuId, SelectedItem.QuantityToOrder) as Talteto.Models.Restaurant.ShoppingBasket.BasketOrderHeaderWithLine;
                }
                else
                {
                    // OriginalQuantity is the last quantity the service confirmed, so going back
                    // to it needs no call.
                    if (SelectedItem.QuantityToOrder == SelectedItem.OriginalQuantity)
                        return;

                    SelectedItem.IsSaving = true;
                    savedProduct = await _shoppingService.UpdateShoppingBasket(SelectedItem.Product.SuId, SelectedItem.QuantityToOrder, SelectedItem.BasketVersion.Value) as Talteto.Models.Restaurant.ShoppingBasket.BasketOrderHeaderWithLine;
                }

                if (savedProduct != null)
                {
                    _savedProduct = savedProduct;
                    // The new version is used for the next update or removal; QtyOrd becomes the
                    // new confirmed quantity, with null counted as 0.
                    SelectedItem.BasketVersion = _savedProduct.Version;
                    SelectedItem.OriginalQuantity = (int)(_savedProduct.QtyOrd ?? 0);
                    _quantitySaved = true;
                }
                else
                {
                    // A null result leaves version and confirmed quantity unchanged and shows a
                    // version-conflict alert.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("shoppingbasket.alert.couldntaddtobasket.label"), GetTranslationForKey("shoppingbasket.alert.versionconflict.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            finally
            {
                SelectedItem.IsSaving = false;
                RaisePropertyChanged(nameof(ShowCartIcon));
                RaisePropertyChanged(nameof(SelectedItem));
                
                // Item2 reports whether the line is still in the basket after this attempt.
                if (_quantitySaved)
                {
                    MessagingService.Current.SendMessage("BasketStatusChanged", new Tuple<bool, bool>(true, SelectedItem.BasketVersion != null));
                }
            }
        }

        /// <summary>
        /// Fills the multiples overlay with the layer size, the quantity rounded up to the next
        /// multiple, and the quantity before the rejected entry. Needs SetupOverlays to have built
        /// MultiplesValidationOverlay.
        /// </summary>
        void ShowMultiplesValidationOverlay(int item1)
        {
            OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");

			if (SelectedItem != null)
			{
				// A missing layer divides by 1. With 10 typed and a layer of 6: 10/6 is about
				// 1.67, rounded up to 2, giving 12.
				var items = Decimal.Divide(item1, (decimal)(SelectedItem.Product.OrdLayerQty ?? 1));
				decimal roundedItems = Math.Ceiling(items);
				var rounded = (int)(roundedItems * (decimal)(SelectedItem.Product.OrdLayerQty ?? 1));
				// A result of 0 falls back to the layer itself: with -3 and a layer of 6, -0.5
				// rounds up to 0, so 6 is suggested.
				RoundedQty = rounded != 0 ? rounded : SelectedItem.Product.OrdLayerQty.GetValueOrDefault();

				MultiplesQty = $"{SelectedItem.Product.OrdLayerQty} {SelectedItem.Product.SuUomKey}";
				SuggestedQty = $"{RoundedQty} {SelectedItem.Product.SuUomKey}";
				// The rejected entry never reached QuantityToOrder, so this is the quantity held
				// before it.
				PreviousQty = $"{SelectedItem.QuantityToOrder} {SelectedItem.Product.SuUomKey}";	
			}

            HasLightOverlayHeader = true;
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");

            base.ShowOverlay(MultiplesValidationOverlay);
        }

        /// <summary>
        /// Builds the overlay used by ShowMultiplesValidationOverlay from the page's local resource
        /// "MultiplesValidation", so CurrentPage must already hold that resource.
        /// </summary>
        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation")
            };
        }
        #endregion
    }
}
