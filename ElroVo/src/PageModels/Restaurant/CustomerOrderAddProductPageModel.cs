/*
 * Drives a page that lists the products that can be added to one customer order and lets the user
 * narrow them by search text. Init takes the order detail, parses its OrderId as an integer and
 * loads that order's available products into a private master list sorted by SuKey. Filter then
 * builds the bound Products list from the master list. Typing is debounced before filtering, and
 * picking a product pushes a detail page. A true result from that page triggers a reload and is
 * passed back to the previous page on Back.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Talteto.Models.Shared;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Command = Xamarin.Forms.Command;

namespace ElroVo.PageModels.Restaurant
{
	public class CustomerOrderAddProductPageModel : BasePageModel
	{
		private readonly IOrderService _orderService;
		/// <summary>
		/// Full product list from the last load, while Products holds only the filtered subset, so
		/// refiltering never needs another service call.
		/// </summary>
		private readonly ObservableRangeCollection<Product> _products = new ObservableRangeCollection<Product>();
		private CustomerOrderDetailViewModel _detail;
		private string _searchString = string.Empty;
		/// <summary>
		/// Replaced on every non-empty search change, and the previous source is cancelled, so only
		/// the latest pending delay goes on to run Filter.
		/// </summary>
		private CancellationTokenSource throttleCts = new CancellationTokenSource();
		private ICommand _pickProductCommand;
		private ObservableRangeCollection<Product> _visibleProducts = new ObservableRangeCollection<Product>();

		public CustomerOrderAddProductPageModel(IOrderService orderService)
		{
			_orderService = orderService;

			PickProductCommand = new Command<Product>(async x => await PickProduct(x));
		}

		#region Props
		
		public bool HasData => Products.Any();

		public ObservableRangeCollection<Product> Products
		{
			get { return _visibleProducts; }
			set
			{
				if (Equals(_visibleProducts, value))
				{
					return;
				}

				_visibleProducts = value;

				RaisePropertyChanged(nameof(HasData));
				RaisePropertyChanged();
			}
		}

		public ICommand PickProductCommand
		{
			get { return _pickProductCommand; }
			set
			{
				if (Equals(_pickProductCommand, value))
				{
					return;
				}

				_pickProductCommand = value;

				RaisePropertyChanged();
			}
		}

		public string SearchText
		{
			get => _searchString;
			set
			{
				if (_searchString == value)
				{
					return;
				}

				_searchString = value ?? string.Empty;

				// Clearing the search refilters at once instead of waiting out the debounce delay.
				if (string.IsNullOrEmpty(_searchString))
				{
					Filter();
				}
				else
				{
					FilterThrottleAsync().ConfigureAwait(false);
				}

				RaisePropertyChanged();
			}
		}
		#endregion
		
		#region Methods
		public override void Init(object initData)
		{
			base.Init(initData);

			if (initData is CustomerOrderDetailViewModel model)
			{
				_detail = model;

				// A non-numeric OrderId leaves the list empty because no load is started.
				if (int.TryParse(model.OrderId, out int custOrdNo))
				{
					LoadInitialCustOrdProducts(custOrdNo);
				}
			}
		}

		/// <summary>
		/// Set once the detail page reports a change; Back hands it to the previous page as the
		/// returned data.
		/// </summary>
		private bool _changesMade = false;

		public override void ReverseInit(object returnedData)
		{
			base.ReverseInit(returnedData);

			if (returnedData is bool b && b)
			{
				_changesMade = true;

				if (int.TryParse(_detail.OrderId, out int custOrdNo))
				{
					LoadInitialCustOrdProducts(custOrdNo);
				}
			}
		}

		protected override Task Back(object data)
		{
			return base.Back(_changesMade);
		}

		/// <summary>
		/// Callers do not await this async void method, so failures are caught here, reported, and
		/// the loading indicator is cleared.
		/// </summary>
		private async void LoadInitialCustOrdProducts(int custOrdId)
		{
			try
			{
				IsLoadingText = GetTranslationForKey("customerorderaddproduct.info.loadingproducts.label");
				IsLoading = true;

				var products = await _orderService.GetAvailableCustOrdProducts(custOrdId);

				_products.ReplaceRange(products.OrderBy(x => x.SuKey));

				// Shows the addable products that match the current search text.
				Filter();

				RaisePropertyChanged(nameof(HasData));

				IsLoading = false;
			}
			catch (Exception ex)
			{
				_errorReportingService.ReportError(ex);

				IsLoading = false;
			}
		}

		private async Task FilterThrottleAsync()
		{
			IsBusy = true;

			// Example: if keys are typed at 0 ms and 500 ms, the second call cancels the first
			// delay, so Filter runs once, at about 2000 ms.
			var oldCts = Interlocked.Exchange(ref throttleCts, new CancellationTokenSource());

			oldCts.Cancel();

			// OnlyOnRanToCompletion skips Filter for a cancelled delay, and the captured
			// synchronization context runs Filter on the calling thread, which is where the bound
			// collections are updated.
			await Task
				.Delay(TimeSpan.FromMilliseconds(1500), throttleCts.Token)
				.ContinueWith(_ => Filter(), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
				.ConfigureAwait(false);
		}

		private void Filter()
		{
			try
			{
				// Case-insensitive substring match on description, SuKey or a non-empty
				// DisplaySuKey; an empty search string matches every product. Example: the search
				// 'ab' matches SuKey 'XAB1'.
				var products = _products.Where(x => x.LongDescr.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
				                                    x.SuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
				                                    (!string.IsNullOrEmpty(x.DisplaySuKey) && x.DisplaySuKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant())));

				products = products.OrderBy(x => x.SuKey);

				// Products whose CustOrdAddSw is not true never appear, whatever the search text.
				Products = new ObservableRangeCollection<Product>(products.Where(x => x.CustOrdAddSw == true));

				RaisePropertyChanged(nameof(HasData));
			}
			finally
			{
				IsBusy = false;
			}
		}

		private async Task PickProduct(Product product)
		{
			if (product != null)
			{
				// The detail page receives the product and this order's id, and its true return
				// value arrives in ReverseInit.
				await this.PushPageModel<CustomerOrderAddProductDetailPageModel>(new Tuple<Product, string>(product, _detail.OrderId), false);
			}
		}

		#endregion

		protected override void ViewIsAppearing(object sender, EventArgs e)
		{
			base.ViewIsAppearing(sender, e);

			// Subscribed only while the page is visible, so a restored connection reloads products
			// only then.
			ConnectionRestored += ClaimsPageModel_ConnectionRestored;
		}

		protected override void ViewIsDisappearing(object sender, EventArgs e)
		{
			base.ViewIsDisappearing(sender, e);

			ConnectionRestored -= ClaimsPageModel_ConnectionRestored;
		}

		protected void ClaimsPageModel_ConnectionRestored(object sender, EventArgs e)
		{
			if (int.TryParse(_detail.OrderId, out int custOrdNo))
			{
				LoadInitialCustOrdProducts(custOrdNo);
			}
		}
	}
}
