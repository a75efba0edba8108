/*
 * Shows two countdowns for the current restaurant context, one for the next delivery and one for
 * the next order, and ticks both down once a second while the page is visible. Both times and
 * their validity flags come from one dashboard service call. That call is made on Init, when a
 * countdown that held a valid value reaches zero, and when the connection is restored. The timer
 * and connection handlers are attached on appearing and detached on disappearing, so the two
 * overrides must stay paired. A command opens the orders/deliveries page, but only for users with
 * the timeline permission.
 */
using System;
using System.Threading.Tasks;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using Timer = System.Timers.Timer;
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class DashboardPageModel : BasePageModel
    {
        private string _title;
        private string _subtitle;

        /// <summary>
        /// Created with a 1000 ms interval in the constructor, and only started and stopped by
        /// ViewIsAppearing and ViewIsDisappearing, so one tick subtracts exactly one second.
        /// </summary>
        private Timer _countdownTick;
        private readonly IDashboardService _dashboardService;
        private readonly IAnalyticsService _analyticsService;

        private TimeSpan _deliveryTime;
        private TimeSpan _orderTime;
        /// <summary>
        /// True only while the last load returned a positive time. A countdown reaching zero then
        /// triggers one reload, and a reload that returns zero clears the flag so ticks stop
        /// reloading every second.
        /// </summary>
        private bool _hasDeliveryValidData;
        private bool _hasOrderValidData;
        private ICommand _openDeliveryCommand;

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string Subtitle
        {
            get => _subtitle;
            set
            {
                if (string.Equals(_subtitle, value, StringComparison.Ordinal)) return;
                _subtitle = value;
                RaisePropertyChanged(nameof(Subtitle));
            }
        }

        public TimeSpan DeliveryTime
        {
            get { return _deliveryTime; }
            set
            {
                if (TimeSpan.Equals(_deliveryTime, value)) return;
                _deliveryTime = value;
                RaisePropertyChanged(nameof(DeliveryTime));
            }
        }

        public TimeSpan OrderTime
        {
            get { return _orderTime; }
            set
            {
                if (TimeSpan.Equals(_orderTime, value)) return;
                _orderTime = value;
                RaisePropertyChanged(nameof(OrderTime));
            }
        }

        public bool HasDeliveryValidData
        {
            get { return _hasDeliveryValidData; }
            set
            {
                if (_hasDeliveryValidData == value) return;
                _hasDeliveryValidData = value;
                RaisePropertyChanged(nameof(HasDeliveryValidData));
            }
        }

        public bool HasOrderValidData
        {
            get { return _hasOrderValidData; }
            set
            {
                if (_hasOrderValidData == value) return;
                _hasOrderValidData = value;
                RaisePropertyChanged(nameof(HasOrderValidData));
            }
        }

        public ICommand OpenDeliveryCommand
        {
            get { return _openDeliveryCommand; }
            set
            {
                if (Equals(_openDeliveryCommand, value)) return;
                _openDeliveryCommand = value;
                RaisePropertyChanged(nameof(OpenDeliveryCommand));
            }
        }

        public DashboardPageModel(IDashboardService dashboardService, IAnalyticsService analyticsService)
        {
            _dashboardService = dashboardService;
            _analyticsService = analyticsService;
            _countdownTick = new Timer();
            _countdownTick.Interval = 1000;

            OpenDeliveryCommand = new Command(OpenDeliveries);
        }

        /// <summary>
        /// When a context exists, the title becomes "#" + ClocKey + " - " + City and the subtitle
        /// the street. The countdowns are loaded in both cases; load errors are reported inside
        /// LoadDeliveryOrderDates, not thrown here.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (_contextService.HasContext)
            {
                Title = $"#{Context.ContextData.ClocKey} - {Context.ContextData.City}";
                Subtitle = Context.ContextData.Street;
            }

            await LoadDeliveryOrderDates();
        }

        /// <summary>
        /// Each countdown is handled separately. A positive value loses one second, and a value at
        /// or below zero reloads only if its flag is set. Example: DeliveryTime 00:00:02 reaches
        /// zero after two ticks, and the third tick reloads. A remainder such as 0.5 s goes to -0.5
        /// s, and the next tick treats it like zero.
        /// </summary>
        private async void OnTimerTick(object source, System.Timers.ElapsedEventArgs e)
        {
            if (DeliveryTime > TimeSpan.Zero)
            {
                DeliveryTime = DeliveryTime.Subtract(TimeSpan.FromSeconds(1));
            }
            else if (HasDeliveryValidData)
            {
                await LoadDeliveryOrderDates();
            }

            if (OrderTime > TimeSpan.Zero)
            {
                OrderTime = OrderTime.Subtract(TimeSpan.FromSeconds(1));
            }
            else if (HasOrderValidData)
            {
                await LoadDeliveryOrderDates();
            }
        }

        /// <summary>
        /// Item1 is the delivery time and Item2 the order time. The flags are computed from the
        /// properties after assignment, so a zero or negative result marks that countdown invalid.
        /// On an exception the previous times and flags stay, and IsBusy is always reset in
        /// finally.
        /// </summary>
        private async Task LoadDeliveryOrderDates()
        {
            try
            {
                IsBusy = true;

                var dashboardData = await _dashboardService.GetEventsListByDate();

                DeliveryTime = dashboardData.Item1;
                OrderTime = dashboardData.Item2;

                HasOrderValidData = OrderTime > TimeSpan.Zero;
                HasDeliveryValidData = DeliveryTime > TimeSpan.Zero;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // Subscribing on every appearance is balanced by the unsubscribe in
            // ViewIsDisappearing. Without it, handlers would stack and each tick would subtract
            // several seconds.
            _countdownTick.Elapsed += OnTimerTick;
            _countdownTick.Start();
            ConnectionRestored += DashboardPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            _countdownTick.Stop();
            _countdownTick.Elapsed -= OnTimerTick;
            ConnectionRestored -= DashboardPageModel_ConnectionRestored;
        }

        protected async void DashboardPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadDeliveryOrderDates();
        }

        /// <summary>
        /// Users without the permission get no navigation and no feedback. Otherwise the tap is
        /// tracked and the application switches to the orders/deliveries page model.
        /// </summary>
        private void OpenDeliveries()
        {
            if (_permissionService.HasPermission("ORDER.VIEWORDERTIMELINE"))
            {
                _trackerService.TrackEvent("dashboard", "open timer");
                (Application.Current as App).SwitchTo<OrdersDeliveriesPageModel>();
            }
        }
    }
}
