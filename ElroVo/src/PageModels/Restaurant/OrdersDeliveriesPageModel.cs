/*
 * Backs a restaurant screen that lists current deliveries and orders grouped by status, with a
 * separate delivery history list. Init, ReverseInit and connection restores each start both loads
 * in parallel. Each load has its own loading flag that blocks a second run while one is in
 * progress, shows an offline message instead of fetching when forced without a connection, and
 * reports exceptions rather than letting them escape. Current items come from the delivery and
 * order services, are grouped under translated labels, and get placeholder groups for the sections
 * that must always be shown. View-bound commands trigger forced reloads, navigation to detail page
 * models or the product catalog, and the connection-restored handler is attached only while the
 * view is visible.
 */
using FreshMvvm;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    /// <summary>
    /// Holds two independent data sets, grouped current deliveries and orders and the flat delivery
    /// history, each with its own loading and refreshing flags, so one list can reload without
    /// blocking the other.
    /// </summary>
    public class OrdersDeliveriesPageModel : BasePageModel
    {
        private readonly IDeliveryService _deliveryService;
        private readonly IOrderService _orderService;
        /// <summary>
        /// Starts as an empty collection so HasDeliveriesHistory can read Count before the first
        /// load finishes.
        /// </summary>
        private ObservableRangeCollection<Delivery> deliveriesHistory = new ObservableRangeCollection<Delivery>();
        private ObservableRangeCollection<DeliveryGrouping> groupedDeliveriesHistory = new ObservableRangeCollection<DeliveryGrouping>();

        /// <summary>
        /// The setter raises HasDeliveriesHistory because that value is derived from this
        /// collection's Count; items added to the existing collection would not raise it, which is
        /// why LoadHistoryItems replaces the whole collection.
        /// </summary>
        public ObservableRangeCollection<Delivery> DeliveriesHistory
        {
            get => deliveriesHistory;
            set
            {
                if (deliveriesHistory == value)
                    return;

                deliveriesHistory = value;

                RaisePropertyChanged(nameof(HasDeliveriesHistory));
                RaisePropertyChanged(nameof(DeliveriesHistory));
            }
        }

        /// <summary>
        /// Holds the delivery groups first and the order groups after them, in the order LoadItems
        /// builds them; replacing it also notifies HasDeliveries.
        /// </summary>
        public ObservableRangeCollection<DeliveryGrouping> GroupedOrdersDeliveries
        {
            get => groupedDeliveriesHistory;
            set
            {
                if (groupedDeliveriesHistory == value)
                    return;

                groupedDeliveriesHistory = value;

                RaisePropertyChanged(nameof(HasDeliveries));
                RaisePropertyChanged(nameof(GroupedOrdersDeliveries));
            }
        }

        /// <summary>
        /// Each command is assigned once in the constructor; the notifying setters only matter if a
        /// command is swapped later.
        /// </summary>
        private ICommand refreshCommand;
        private ICommand refreshHistoryCommand;
        private ICommand loadHistoryCommand;
        private ICommand openOrderDeliveryCommand;
        private ICommand goToProductAssortmentCommand;

        public ICommand RefreshCommand
        {
            get { return refreshCommand; }
            set
            {
                if (refreshCommand == value)
                {
                    return;
                }
                refreshCommand = value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        public ICommand RefreshHistoryCommand
        {
            get { return refreshHistoryCommand; }
            set
            {
                if (refreshHistoryCommand == value)
                {
                    return;
                }
                refreshHistoryCommand = value;
                RaisePropertyChanged(nameof(RefreshHistoryCommand));
            }
        }

        public ICommand LoadHistoryCommand
        {
            get { return loadHistoryCommand; }
            set
            {
                if (loadHistoryCommand == value)
                {
                    return;
                }
                loadHistoryCommand = value;
                RaisePropertyChanged(nameof(LoadHistoryCommand));
            }
        }

        public ICommand OpenOrderDeliveryCommand
        {
            get { return openOrderDeliveryCommand; }
            set
            {
                if (openOrderDeliveryCommand == value)
                {
                    return;
                }
                openOrderDeliveryCommand = value;
                RaisePropertyChanged(nameof(OpenOrderDeliveryCommand));
            }
        }

        public ICommand GoToProductAssortmentCommand
        {
            get { return goToProductAssortmentCommand; }
            set
            {
                if (goToProductAssortmentCommand == value)
                {
                    return;
                }
                goToProductAssortmentCommand = value;
                RaisePropertyChanged(nameof(GoToProductAssortmentCommand));
            }
        }

        /// <summary>
        /// The Loading flags drive the full-page loader and the Refreshing flags drive the
        /// pull-to-refresh indicator; a load sets Loading only when Refreshing is not already set,
        /// so the two indicators are never both started by the same load.
        /// </summary>
        private bool isLoadingCurrent;
        private bool isRefreshingCurrent;
        private bool isLoadingHistory;
        private bool isRefreshingHistory;

        public bool IsLoadingCurrent
        {
            get { return isLoadingCurrent; }
            set
            {
                if (isLoadingCurrent == value)
                {
                    return;
                }
                isLoadingCurrent = value;
                RaisePropertyChanged(nameof(IsLoadingCurrent));
            }
        }

        public bool IsRefreshingCurrent
        {
            get { return isRefreshingCurrent; }
            set
            {
                if (isRefreshingCurrent == value)
                {
                    return;
                }
                isRefreshingCurrent = value;
                RaisePropertyChanged(nameof(IsRefreshingCurrent));
            }
        }

        public bool IsLoadingHistory
        {
            get { return isLoadingHistory; }
            set
            {
                if (isLoadingHistory == value)
                {
                    return;
                }
                isLoadingHistory = value;
                RaisePropertyChanged(nameof(IsLoadingHistory));
            }
        }

        public bool IsRefreshingHistory
        {
            get { return isRefreshingHistory; }
            set
            {
                if (isRefreshingHistory == value)
                {
                    return;
                }
                isRefreshingHistory = value;
                RaisePropertyChanged(nameof(IsRefreshingHistory));
            }
        }

        /// <summary>
        /// After LoadItems completes its try block the placeholder groups make this count nonzero,
        /// so it is false only before the first successful load.
        /// </summary>
        public bool HasDeliveries => GroupedOrdersDeliveries.Count > 0;
        public bool HasDeliveriesHistory => DeliveriesHistory.Count > 0;

        /// <summary>
        /// RefreshHistoryCommand and LoadHistoryCommand do the same thing, a forced history reload
        /// that bypasses the already-loaded check in LoadHistoryItems.
        /// </summary>
        public OrdersDeliveriesPageModel(IOrderService orderService,
                                 IDeliveryService deliveryService)
        {
            _orderService = orderService;
            _deliveryService = deliveryService;

            // The async lambda runs as fire-and-forget from the command; LoadItems catches its own
            // exceptions, so nothing escapes here.
            RefreshCommand = new Command(async () =>
            {
                await LoadItems(force: true);
            });

            RefreshHistoryCommand = new Command(async () =>
            {
                await LoadHistoryItems(force: true);
            });

            LoadHistoryCommand = new Command(async () =>
            {
                await LoadHistoryItems(force: true);
            });

            // The view passes the tapped item as the command parameter, which OpenOrderDelivery
            // dispatches by type.
            OpenOrderDeliveryCommand = new Command(OpenOrderDelivery);
            GoToProductAssortmentCommand = new Command(GoToProductAssortment);

        }

        /// <summary>
        /// Force follows connectivity: offline, both loads run unforced, which skips the
        /// offline-message branch and asks the services for their non-forced data instead.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            // get the data on the model init and show loading for first
            await Task.WhenAll(
                LoadItems(force: IsConnected),
                LoadHistoryItems(force: IsConnected)
            );
        }

        /// <summary>
        /// Only a returned value of true triggers a reload; both loads then run with the default
        /// force of true, so the history reload bypasses its already-loaded check.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is bool && (bool)returnedData)
            {
                await Task.WhenAll(
                      LoadItems(),
                      LoadHistoryItems()
                );
            }
        }

        /// <summary>
        /// Rebuilds GroupedOrdersDeliveries from the delivery and order services; force is passed
        /// through to both services and also decides whether an offline call ends early.
        /// </summary>
        private async Task LoadItems(bool force = true)
        {
            // Set has cached data to default true before load cached data for the first time
            HasCachedData = true;

            // Re-entry guard: a second call during a load returns at once, after only resetting
            // HasCachedData.
            if (IsLoadingCurrent)
                return;

            // A forced load without a connection clears both flags, which stops a pull-to-refresh
            // spinner, shows the offline message and leaves the current list untouched.
            if (!IsConnected && force)
            {
                // Dont use loader if ther's no connection avaliable
                IsLoadingCurrent = false;
                IsRefreshingCurrent = false;
                await ShowOfflineMessage();
                return;
            }

            // During a pull-to-refresh IsRefreshingCurrent is already true, so the full loader
            // stays off.
            IsLoadingCurrent = !IsRefreshingCurrent;

            try
            {
                // The two services are awaited one after the other, deliveries first; a failure in
                // either skips the rest of the rebuild.
                var deliveries = await _deliveryService.GetDeliveries(force);
                var orders = await _orderService.GetOrders(force);
                // All groups go into this new collection and are assigned at the end, so the view
                // receives one replacement instead of a partly built list.
                var ordersDeliveries = new ObservableRangeCollection<DeliveryGrouping>();

                // Without this permission the delay events are removed from each fetched delivery
                // object itself before grouping.
                if (!_permissionService.HasPermission("TRUCKDELAY.SHOW"))
                {
                    foreach (var delivery in deliveries)
                        delivery.DelayEvents.Clear();
                }

                // Bool to present the information  CachedData warning
                HasCachedData = true;

                // Grouping all confirmed deliveries ang groing them
                var groupedDeliveries = deliveries.OrderBy(x => x.DeliveryDate)
                                                  .GroupBy(delivery => GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + delivery.Group.ToString().ToLowerInvariant() + ".label"))
                                                  .Select(deliveryGroup => new DeliveryGrouping(key: deliveryGroup.Key, entries: deliveryGroup) { Status = deliveryGroup.FirstOrDefault().Group }).ToList();

                // Deliveries were sorted by date before grouping, so entries keep date order
                // inside each group; each key is the translated label of the delivery's Group and
                // Status is copied from the group's first entry. If no Confirmed group exists, a
                // placeholder entry with a null Id is appended so the Confirmed section still
                // appears.
                if (!groupedDeliveries.Any(x => x.Key == GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.Confirmed.ToString().ToLowerInvariant() + ".label")))
                {
                    groupedDeliveries.Add(new DeliveryGrouping(
                                              GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.Confirmed.ToString().ToLowerInvariant() + ".label"),
                                              new List<FakeOrderDeliveryViewModel>
                                              {
                                                  new FakeOrderDeliveryViewModel() { Id = null, Status = OrderDeliveryGroup.Confirmed },
                                              }));
                }

                // Delivery groups are added before order groups, so deliveries come first in the
                // combined list.
                ordersDeliveries.AddRange(groupedDeliveries,NotifyCollectionChangedAction.Add);

                // Orders are grouped the same way as deliveries, by the translated label of each
                // order's Group.
                var groupedOrders = orders.OrderBy(x => x.DeliveryDate)
                                                    .GroupBy(order => GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + order.Group.ToString().ToLowerInvariant() + ".label"))
                                                    .Select(orderGroup => new DeliveryGrouping(key: orderGroup.Key, entries: orderGroup) { Status = orderGroup.FirstOrDefault().Group }).ToList();

                // Reorders the order groups by the numeric value of Status, highest first; the
                // date order inside each group is kept.
                groupedOrders = groupedOrders.OrderByDescending(x => x.Status).ToList();

                // A missing UpcomingAutoSelection group is inserted at index 0 so its placeholder
                // leads the order groups regardless of the sort above.
                if (!groupedOrders.Any(x => x.Key == GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.UpcomingAutoSelection.ToString().ToLowerInvariant() + ".label")))
                {
                    groupedOrders.Insert(0, new DeliveryGrouping(key: GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.UpcomingAutoSelection.ToString().ToLowerInvariant() + ".label"), entries: new List<FakeOrderDeliveryViewModel>
                                         {
                                                    new FakeOrderDeliveryViewModel() { Id = null, Status = OrderDeliveryGroup.UpcomingAutoSelection },
                                         }));
                }

                // A missing Upcoming group is appended after all existing order groups.
                if (!groupedOrders.Any(x => x.Key == GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.Upcoming.ToString().ToLowerInvariant() + ".label")))
                {
                    groupedOrders.Add(new DeliveryGrouping(key: GetTranslationForKey("ordersdeliveries." + nameof(OrderDeliveryGroup).ToLowerInvariant() + "." + OrderDeliveryGroup.Upcoming.ToString().ToLowerInvariant() + ".label"), entries: new List<FakeOrderDeliveryViewModel>
                                         {
                                                    new FakeOrderDeliveryViewModel() { Id = null, Status = OrderDeliveryGroup.Upcoming },
                                         }));
                }

                ordersDeliveries.AddRange(groupedOrders, NotifyCollectionChangedAction.Add);
                // Going through the property setter raises both GroupedOrdersDeliveries and
                // HasDeliveries.
                GroupedOrdersDeliveries = ordersDeliveries;

                // Offline, a forced load returns early above. So this is reached offline only when
                // force is false, and the overlay shows only when nothing was cached.
                if (!IsConnected && !deliveries.Any() && !orders.Any())
                {
                    HasCachedData = false;
                    RaisePropertyChanged(nameof(HasCachedData));
                }
            }
            catch (Exception ex)
            {
                // The error is reported and swallowed; GroupedOrdersDeliveries keeps its previous
                // contents.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                // Runs on every path past the early returns, so neither indicator is left running
                // after a failure.
                IsLoadingCurrent = false;
                IsRefreshingCurrent = false;
                RaisePropertyChanged(nameof(HasDeliveries));
            }
        }

        /// <summary>
        /// Replaces DeliveriesHistory with the history from the delivery service; unlike LoadItems,
        /// an unforced call is skipped once history is present.
        /// </summary>
        private async Task LoadHistoryItems(bool force = true)
        {
            // Set has cached data to default true before load cached data for the first time
            HasCachedData = true;

            // For example, after a connection restore with 5 history entries already shown, the
            // unforced call returns here, while a forced refresh with the same 5 entries
            // continues.
            if (IsLoadingHistory || (DeliveriesHistory.Count > 0 && !force))
                return;

            // Same offline handling as LoadItems: a forced call without a connection shows the
            // message and keeps the existing history.
            if (!IsConnected && force)
            {
                // Dont use loader if ther's no connection avaliable
                IsLoadingHistory = false;
                IsRefreshingHistory = false;
                await ShowOfflineMessage();
                return;
            }

            IsLoadingHistory = !IsRefreshingHistory;

            try
            {
                var deliveriesHistory = await _deliveryService.GetDeliveriesHistory(force);
                // A new collection is assigned rather than refilled so the setter raises the
                // change notifications.
                DeliveriesHistory = new ObservableRangeCollection<Delivery>(deliveriesHistory);
            }
            catch (Exception ex)
            {
                // On failure the previous history stays in place.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsLoadingHistory = false;
                IsRefreshingHistory = false;
                // Raised again in case the load failed and the setter never ran.
                RaisePropertyChanged(nameof(HasDeliveriesHistory));
            }
        }

        /// <summary>
        /// Delivery items open DeliveryGroupPageModel and Order items open OrderHeaderPageModel,
        /// each getting the item as init data; a parameter that is neither, null included, does
        /// nothing.
        /// </summary>
        private async void OpenOrderDelivery(object orderDelivery)
        {
            if (orderDelivery is Delivery)
                await this.PushPageModel<DeliveryGroupPageModel>(orderDelivery);
            else if (orderDelivery is Order)
                await this.PushPageModel<OrderHeaderPageModel>(orderDelivery);
        }

        private void GoToProductAssortment()
        {
            // Delegates to the inherited catalog command with no parameter.
            OpenProductCatalogCommand.Execute(parameter: null);
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Subscribing on appear and unsubscribing on disappear keeps exactly one handler
            // attached and limits reloads to while the page is visible.
            ConnectionRestored += OrdersDeliveriesPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= OrdersDeliveriesPageModel_ConnectionRestored;
        }

        /// <summary>
        /// Both loads run unforced: LoadItems asks the services for non-forced data, and
        /// LoadHistoryItems does nothing if history is already loaded.
        /// </summary>
        protected async void OrdersDeliveriesPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            // get the data called when connection is restored
            await Task.WhenAll(
                LoadItems(),
                LoadHistoryItems()
            );
        }
    }
}
