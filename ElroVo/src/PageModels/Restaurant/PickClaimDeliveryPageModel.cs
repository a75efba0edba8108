/*
 * View model for choosing the delivery that a product claim refers to. Init loads the deliveries
 * for a key from the delivery service and keeps the full list, sorted newest first, as the source
 * for searching. SearchText filters that source after a 1.5 second pause, replacing the bound
 * collection. Picking an item hands it to PopPageModel, and a restored connection reloads the list
 * only while the page is visible.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Models.Restaurant.Deliveries;
using MvvmHelpers;
using System.Windows.Input;

namespace ElroVo.PageModels.Restaurant
{
    public class PickClaimDeliveryPageModel : BasePageModel
    {
        /// <summary>
        /// Bound list shown on the page. LoadDeliveries changes its contents in place, so it raises
        /// HasData itself; FilterAsync assigns a new collection through this setter instead.
        /// </summary>
        public ObservableRangeCollection<DeliveryItem> Deliveries
        {
            get => _deliveries1;
            set
            {
                if (Equals(_deliveries1, value)) return;
                _deliveries1 = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(Deliveries));
            }
        }

        ObservableRangeCollection<DeliveryItem> _deliveries1 = new ObservableRangeCollection<DeliveryItem>();

        public bool HasData => Deliveries.Any();

        public ICommand PickDeliveryCommand
        {
            get => _pickDeliveryCommand;
            set
            {
                if (Equals(_pickDeliveryCommand, value)) return;
                _pickDeliveryCommand = value;
                RaisePropertyChanged(nameof(PickDeliveryCommand));
            }
        }

        IDeliveryService _deliveryService;
        ObservableRangeCollection<DeliveryItem> _deliveries;
        string _searchString;

        public PickClaimDeliveryPageModel(IDeliveryService deliveryService)
        {
            _deliveryService = deliveryService;
            // A null selection is ignored; otherwise the chosen delivery is passed to
            // PopPageModel.
            PickDeliveryCommand = new Command<DeliveryItem>(async (x) =>
            {
                if (x is null) return;

                await PopPageModel(x);
            });
        }

        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is string key)
                _suKey = key;
            // Loading needs both a string key and a connection, and runs only while _deliveries is
            // null, which is until the first successful load. Offline, the key is still kept for
            // the ConnectionRestored reload.
            if (initData is string && IsConnected)
            {
                _suKey = initData.ToString();
                if (_deliveries is null)
                {
                    await LoadDeliveries();
                }
            }
        }

        /// <summary>
        /// Fetches the deliveries for _suKey and sorts them newest first. It keeps them in
        /// _deliveries as the unfiltered search source, then copies them into Deliveries. Errors
        /// are only written to debug output, and IsBusy is always reset.
        /// </summary>
        private async Task LoadDeliveries()
        {
            try
            {
                IsBusy = true;
                var list = await _deliveryService.GetDeliveriesForProductClaim(_suKey);
                _deliveries = new ObservableRangeCollection<DeliveryItem>();
                _deliveries.ReplaceRange(list.OrderByDescending(x => x.DeliveryDate));

                Deliveries.ReplaceRange(_deliveries);

                RaisePropertyChanged(nameof(HasData));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task FilterAsync()
        {
            // Does nothing while nothing is loaded, because _deliveries is null or empty.
            if (!(_deliveries?.Count > 0)) return;
            IsBusy = true;

            // Swaps in a new token source and cancels the previous one, so a pending delay from an
            // earlier keystroke is cancelled. OnlyOnRanToCompletion then skips that earlier
            // continuation. For example, with "a" then "ab" typed within 1.5 s, only "ab" is
            // filtered.
            Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
            await Task.Delay(TimeSpan.FromMilliseconds(_validationDelay), throttleCts.Token)
                .ContinueWith(t =>
                {
                    try
                    {
                        // Runs on the captured UI context and matches DeliveryKey or InvoiceCases
                        // case-insensitively. An empty search matches everything. LINQ sorting is
                        // stable, so deliveries with the same DeliveryDate stay in DeliveryKey
                        // order.
                        var results = _deliveries.Where(x =>
                            x.DeliveryKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                            x.InvoiceCases.ToString().ToLowerInvariant().Contains(_searchString.ToLowerInvariant()))
                            .OrderBy(x => x.DeliveryKey);
                        Deliveries = new ObservableRangeCollection<DeliveryItem>(results.OrderByDescending(x => x.DeliveryDate).ToList());
                        RaisePropertyChanged(nameof(HasData));
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).ConfigureAwait(false);
        }

        protected override void ViewIsAppearing(object sender, System.EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Subscribing here and removing the handler on disappearing keeps a single handler,
            // active only while the page is shown.
            ConnectionRestored += PickClaimDeliveryPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= PickClaimDeliveryPageModel_ConnectionRestored;
        }

        protected async void PickClaimDeliveryPageModel_ConnectionRestored(object sender, System.EventArgs e)
        {
            // Reloads from the service, which puts the full unfiltered list back into Deliveries.
            await LoadDeliveries();
        }

        /// <summary>
        /// Same case-insensitive key or invoice-cases test that FilterAsync applies inline.
        /// </summary>
        private bool SearchFilter(DeliveryItem x)
        {
            return x.DeliveryKey.ToLowerInvariant().Contains(_searchString.ToLowerInvariant()) ||
                   x.InvoiceCases.ToString().ToLowerInvariant().Contains(_searchString.ToLowerInvariant());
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

                // Null is stored as an empty string so the ToLowerInvariant calls in the filter
                // have a value. FilterAsync is not awaited, so the setter returns immediately.
                _searchString = value ?? string.Empty;
                FilterAsync();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Quiet time in milliseconds after the last change before filtering runs.
        /// </summary>
        const int _validationDelay = 1500; //1.5s

        string _suKey;

        /// <summary>
        /// Replaced on every FilterAsync call; only the newest source's delay is left uncancelled.
        /// </summary>
        CancellationTokenSource throttleCts = new CancellationTokenSource();
        ICommand _pickDeliveryCommand;
    }
}
