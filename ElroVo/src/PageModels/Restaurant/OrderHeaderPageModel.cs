/*
 * Shows one order and its headers. The order comes either from an Order passed to Init, or by
 * fetching it by integer id with type "CUSTORD". Tapping a header opens a detail page chosen by
 * that header's status. When a child page returns true, the order is reloaded and the flag is
 * remembered so that Back hands it on to the previous page. Every load passes through SetData,
 * which sorts the headers by OrderKey.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Models.Restaurant.Orders;
using System.Threading.Tasks;
using Talteto.Models.Enums;

namespace ElroVo.PageModels.Restaurant
{
    public class OrderHeaderPageModel : BasePageModel
    {
        private IOrderService _orderService;

        public OrderHeaderPageModel(IOrderService orderService)
        {
            _orderService = orderService;

            // The tapped header arrives as the command parameter and is routed by OpenOrderHeader.
            OpenOrderCommand = new Command<OrderHeader>(async (a) => await OpenOrderHeader(a));
        }

        private async Task OpenOrderHeader(OrderHeader header)
        {
            // Headers with any other status open no page.
            if (header.Status == OrderDeliveryStatus.distOrder)
            {
                await PushPageModel<CustomerOrderDetailPageModel>(header);
            }
            else if (header.Status == OrderDeliveryStatus.restOrder)
            {
                await PushPageModel<DistributionOrderDetailPageModel>(header);
            }
        }

        private Order _Order;
        public Order Order
        {
            get => _Order;
            set
            {
                // Skips the change notification when the same instance is assigned again.
                if (Equals(_Order, value))
                    return;

                _Order = value;
                RaisePropertyChanged();
            }
        }

        private Command _openOrderCommand;
        public Command OpenOrderCommand
        {
            get => _openOrderCommand;
            set
            {
                if (Equals(_openOrderCommand, value))
                    return;

                _openOrderCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// If initData is neither an Order nor an int, nothing loads and Order stays null.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData is Order)
            {
                SetData(initData as Order);
            }
            else if (initData is int)
            {
                var orderID = (int)initData;
                try
                {
                    // The int id is sent as a string, and this path always uses type "CUSTORD".
                    SetData(await _orderService.GetOrderHeader("CUSTORD", orderID.ToString()));
                }
                catch(Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                    await ShowGenericErrorMessage();
                }
            }
        }

        /// <summary>
        /// Once set to true it stays true for the page's lifetime, so Back reports a refresh even
        /// after later returns that were false.
        /// </summary>
        private bool _refreshData = false;
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData is bool)
            {
                var refreshData = (bool)returnedData;
                // A reload happens only for a true result while an order is already shown.
                if (refreshData && Order != null)
                {
                    _refreshData = refreshData;
                    await LoadData(Order);
                }
            }
        }

        protected override async Task Back(object data)
        {
            // Passes whether any reload happened to the previous page.
            await PopPageModel(_refreshData);
        }

        private async Task LoadData(Order order, bool overrideLoader = false)
        {
            try
            {
                // Passing true for overrideLoader keeps the loading indicator off during the
                // fetch.
                IsLoading = !overrideLoader;
                var type = "";
                // The type is chosen from the current Order's first header, not from the order
                // parameter: distOrder maps to "CUSTORD" and restOrder maps to "DISTORD".
                switch (Order?.OrderHeaders[0]?.Status)
                {
                    case OrderDeliveryStatus.distOrder:
                        type = "CUSTORD";
                        break;
                    case OrderDeliveryStatus.restOrder:
                        type = "DISTORD";
                        break;
                }
                // For another status or a blank Id, nothing is fetched; the finally block still
                // clears IsLoading.
                if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(Order?.Id))
                    return;

                try
                {
                    var response = await _orderService.GetOrderHeader(type, Order?.Id);
                    SetData(response);
                }
                catch(Exception)
                {
                    await ShowGenericErrorMessage();
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void SetData(Order order)
        {
            Order = order;
            // Replaces the header collection with a new one sorted ascending by OrderKey, so keys
            // 3, 1, 2 become 1, 2, 3.
            Order.OrderHeaders = new System.Collections.ObjectModel.ObservableCollection<OrderHeader>(Order.OrderHeaders.OrderBy(x => x.OrderKey));
        }
    }
}
