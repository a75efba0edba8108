/*
 * Shows the product behind an order-template line, with its order and delivery logistics. Init
 * receives an OrderTemplateLineViewModel and loads the Product by the line's SuKey through
 * IProductService. When the user has order-or-delivery permission, it then calls PopulateLogistics
 * with the product's SuKey. Any failure is reported and a generic error message is shown.
 * OrderCommand opens a customer order, distribution order or delivery page depending on the tapped
 * logistics row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Restaurant.OrderTemplates;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public partial class TemplatesLineDetailPageModel : BasePageModel
    {
        private Product _product = new Product();
        private readonly IProductService _productService;
        private ObservableRangeCollection<ProductLogisticsViewModel> _productDeliveryLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>();
        private ObservableRangeCollection<ProductLogisticsViewModel> _productOrderLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>();

        public Product Product
        {
            get { return _product; }
            set
            {
                if (Equals(_product, value))
                    return;
                _product = value;
                RaisePropertyChanged(nameof(Product));
            }
        }

        public ObservableRangeCollection<ProductLogisticsViewModel> ProductDeliveryLogistics
        {
            get { return _productDeliveryLogistics; }
            set
            {
                if (Equals(_productDeliveryLogistics, value))
                    return;
                _productDeliveryLogistics = value;
                // ShowDeliveryLogisiticsInfo depends on this collection. It only re-evaluates in
                // bindings when the whole collection is replaced through this setter, not when
                // items are added to it in place.
                RaisePropertyChanged(nameof(ShowDeliveryLogisiticsInfo));
                RaisePropertyChanged(nameof(ProductDeliveryLogistics));
            }
        }

        public ObservableRangeCollection<ProductLogisticsViewModel> ProductOrderLogistics
        {
            get { return _productOrderLogistics; }
            set
            {
                if (Equals(_productOrderLogistics, value))
                    return;
                _productOrderLogistics = value;
                // Same pattern as the delivery collection: notifies the dependent visibility flag
                // when the collection is replaced.
                RaisePropertyChanged(nameof(ShowOrderLogisiticsInfo));
                RaisePropertyChanged(nameof(ProductOrderLogistics));
            }
        }

        private bool _logisticsIsLoading;
        public bool LogisticsIsLoading
        {
            get => _logisticsIsLoading;
            set
            {
                if (_logisticsIsLoading == value) return;
                _logisticsIsLoading = value; RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Evaluated on each read through the base class's _permissionService. Both Show…Info flags
        /// also require this permission.
        /// </summary>
        public bool HasLogisticsPermission => _permissionService.HasPermission(TaltetoPermissionLists.OrderOrDeliveryPermissions, true);

        public bool ShowOrderLogisiticsInfo => ProductOrderLogistics != null && ProductOrderLogistics.Any() && HasLogisticsPermission;
        public bool ShowDeliveryLogisiticsInfo => ProductDeliveryLogistics != null && ProductDeliveryLogistics.Any() && HasLogisticsPermission;

        public TemplatesLineDetailPageModel(IProductService productService)
        {
            _productService = productService;

            OrderCommand = new Command<ProductLogisticsViewModel>(async (x) => await OrderSelected(x));
        }

        /// <summary>
        /// Because Init is async void, it returns to the caller at the first await, and the product
        /// loads afterwards. PopulateProduct catches its own exceptions.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData is OrderTemplateLineViewModel templateViewModel)
                await PopulateProduct(templateViewModel);
        }

        private async Task PopulateProduct(OrderTemplateLineViewModel templateViewModel)
        {
            try
            {
                // If the template is null, Product keeps its current value, and the logistics
                // lookup below uses that value's SuKey.
                if (templateViewModel != null)
                    Product = await _productService.GetProductBySuKey(templateViewModel.OrderTemplateLine.Su.SuKey);

                // Skips the logistics request entirely when the user lacks permission.
                if (HasLogisticsPermission)
                    await PopulateLogistics(Product.SuKey);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await ShowGenericErrorMessage();
            }
        }

        /// <summary>
        /// Maps one logistics record to a row. Items joins quantity and unit, for example Qty 4
        /// with suUOMKey "CS" gives "4 CS". The caller supplies the order or delivery type.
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
                CustOrdGrpKey = product.CustOrdGrpKey
            };
        }

        public ICommand OrderCommand
        {
            get { return _orderCommand; }
            set
            {
                if (Equals(_orderCommand, value))
                    return;
                _orderCommand = value;
                RaisePropertyChanged(nameof(OrderCommand));
            }
        }
        private ICommand _orderCommand;

        /// <summary>
        /// The tapped row is passed as init data to the opened page. Order rows whose OrderType is
        /// neither "CUSTORD" nor "DISTORD", and rows of any other type, open nothing.
        /// </summary>
        private async Task OrderSelected(ProductLogisticsViewModel vm)
        {
            if (vm.Type == LogisticsKeyType.Order)
            {
                if (vm.OrderType == "CUSTORD")
                {
                    await PushPageModel<CustomerOrderDetailPageModel>(vm);
                }

                if (vm.OrderType == "DISTORD")
                {
                    await PushPageModel<DistributionOrderDetailPageModel>(vm);
                }
            }

            if (vm.Type == LogisticsKeyType.Delivery)
            {
                await PushPageModel<DeliveryDetailPageModel>(vm);
            }
        }
    }
}
