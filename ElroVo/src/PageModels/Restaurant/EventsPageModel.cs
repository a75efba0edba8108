/*
 * Drives a calendar page of business events: it keeps a loaded date window, fetches that window's
 * events from the events service, and derives two views from the accumulated list. Init wires the
 * commands and loads the first window, from a week before today to three weeks after. The
 * NeedsLoadMoreData command widens the window when a date outside it is selected, appending to
 * EventsForTheMonth. After each load, FilterMonthForCalendarView rebuilds the per-day markers and
 * FilterSelectedDaysEvents rebuilds the list for SelectedDate, which also reruns whenever
 * SelectedDate changes. Selecting an order or delivery event fills SelectedEvent and shows one of
 * the two overlays built in SetupOverlays, while ReverseInit and ResetDate clear the accumulated
 * data and reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Events;
using Talteto.Models.Restaurant.Orders;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
	/// <summary>
	/// Derives from BasePageModel, which supplies the permission, tracker and error reporting
	/// services, IsConnected, IsLoading and the overlay members used here.
	/// </summary>
	public class EventsPageModel : BasePageModel
	{
		DateTime _selectedDate;
		readonly IEventsService _eventsService;
		private readonly IOrderService _orderService;

		private bool _calendarLoading;
		private ICommand _addCommand;
		private ICommand _needsLoadMoreData;
		private ICommand _viewOrderDeliveriesCommand;
		private ICommand _selectDayEventCommand;
		private ICommand _openSpecificDeliveryCommand;
		private EventDetailViewModel _selectedRidesForDay;
		/// <summary>
		/// Grows across loads: LoadEventData appends each fetch, so it holds every window fetched
		/// since the last clear, not a single month.
		/// </summary>
		private List<BusinessEvent> _rideItemsForMonth;
		private IEnumerable<BusinessEvent> _filteredDayRides;
		private IDictionary<DateTime, EventsWeekViewModel> _weekCalendarViewEvents;
		private Overlay _orderOverlay;
		private Overlay _deliveryOverlay;
		private DateTime monthAtWeekStart;
		/// <summary>
		/// Bounds of the date range already fetched; NeedsLoadMoreData compares selections against
		/// them and ResetDate moves them.
		/// </summary>
		private DateTime loadedEventsStartDate;
		private DateTime loadedEventsEndDate;

		public EventsPageModel(IEventsService eventsService, IOrderService orderService)
		{
			this._selectedDate = DateTime.Now;
			this._rideItemsForMonth = new List<BusinessEvent>();
			this._filteredDayRides = new List<BusinessEvent>();
			this._weekCalendarViewEvents = new Dictionary<DateTime, EventsWeekViewModel>();

			// Initial window runs from 7 days before today to 21 days after, 28 days in total;
			// ResetDate uses the same offsets around a picked date.
			this.loadedEventsStartDate = DateTime.Now.Date.AddDays(-7);
			this.loadedEventsEndDate = DateTime.Now.Date.AddDays(21);
			this._eventsService = eventsService;
			this._orderService = orderService;
			this.NeedsLoadMoreData = new Command(async (obj) =>
			{
				// The command parameter must be a DateTime; any other value, including null, makes
				// this cast throw.
				var selectedDate = (DateTime)obj;

				// This fetches from the current end up to 28 days past the selected date, then moves
				// the end there. Example: end at day 21, selection on day 22, fetch days
				// 21 to 50, new end day 50.
				if (selectedDate.Date > LoadedEventsEndDate.Date)
				{
					// The end is moved only after the fetch completes, so a selection made during
					// the await still sees the old end.
					await LoadEventData(LoadedEventsEndDate, selectedDate.Date.AddDays(28), true);
					this.LoadedEventsEndDate = selectedDate.Date.AddDays(28);
				}
				else if (selectedDate.Date < LoadedEventsStartDate.Date)
				{
					// Mirror of the forward case: start at day 0, selection on day -3, fetch days
					// -31 to 0, new start day -31.
					await LoadEventData(selectedDate.Date.AddDays(-28), this.LoadedEventsStartDate, true);
					this.LoadedEventsStartDate = selectedDate.Date.AddDays(-28);
				}
			});
		}

		public bool CalendarLoading
		{
			get => _calendarLoading;
			set
			{
				if (_calendarLoading == value)
				{
					return;
				}

				_calendarLoading = value;
				RaisePropertyChanged(nameof(CalendarLoading));
			}
		}

		public ICommand AddCommand
		{
			get => _addCommand;
			set
			{
				if (object.Equals(_addCommand, value))
				{
					return;
				}

				_addCommand = value;
				RaisePropertyChanged(nameof(AddCommand));
			}
		}

		public ICommand NeedsLoadMoreData
		{
			get => _needsLoadMoreData;
			set
			{
				if (object.Equals(_needsLoadMoreData, value))
				{
					return;
				}

				_needsLoadMoreData = value;
				RaisePropertyChanged(nameof(NeedsLoadMoreData));
			}
		}

		public ICommand ViewOrderDeliveriesCommand
		{
			get => _viewOrderDeliveriesCommand;
			set
			{
				if (object.Equals(_viewOrderDeliveriesCommand, value))
				{
					return;
				}

				_viewOrderDeliveriesCommand = value;
				RaisePropertyChanged(nameof(ViewOrderDeliveriesCommand));
			}
		}

		public ICommand SelectDayEventCommand
		{
			get => _selectDayEventCommand;
			set
			{
				if (object.Equals(_selectDayEventCommand, value))
				{
					return;
				}

				_selectDayEventCommand = value;
				RaisePropertyChanged(nameof(SelectDayEventCommand));
			}
		}

		public ICommand OpenSpecificDeliveryCommand
		{
			get => _openSpecificDeliveryCommand;
			set
			{
				if (object.Equals(_openSpecificDeliveryCommand, value))
				{
					return;
				}

				_openSpecificDeliveryCommand = value;
				RaisePropertyChanged(nameof(OpenSpecificDeliveryCommand));
			}
		}

		public EventDetailViewModel SelectedEvent
		{
			get => _selectedRidesForDay;
			set
			{
				if (object.Equals(_selectedRidesForDay, value))
				{
					return;
				}

				_selectedRidesForDay = value;
				RaisePropertyChanged(nameof(SelectedEvent));
			}
		}

		public List<BusinessEvent> EventsForTheMonth
		{
			get => _rideItemsForMonth;
			set
			{
				if (object.Equals(_rideItemsForMonth, value))
				{
					return;
				}

				_rideItemsForMonth = value;
				RaisePropertyChanged(nameof(EventsForTheMonth));
			}
		}

		public IEnumerable<BusinessEvent> FilteredDayEvents
		{
			get => _filteredDayRides;
			set
			{
				if (object.Equals(_filteredDayRides, value))
				{
					return;
				}

				_filteredDayRides = value;
				// EventsCountText and HasData are computed from this list, so their change notices
				// go out with it.
				RaisePropertyChanged(nameof(EventsCountText));
				RaisePropertyChanged(nameof(HasData));
				RaisePropertyChanged(nameof(FilteredDayEvents));
			}
		}

		public IDictionary<DateTime, EventsWeekViewModel> WeekCalendarViewEvents
		{
			get => _weekCalendarViewEvents;
			set
			{
				if (object.Equals(_weekCalendarViewEvents, value))
				{
					return;
				}

				_weekCalendarViewEvents = value;
				RaisePropertyChanged(nameof(WeekCalendarViewEvents));
			}
		}

		/// <summary>
		/// Recomputed on every read from FilteredDayEvents.
		/// </summary>
		public string EventsCountText => GetEventText();

		protected Overlay OrderOverlay
		{
			get => _orderOverlay;
			set
			{
				if (object.Equals(_orderOverlay, value))
				{
					return;
				}

				_orderOverlay = value;
				RaisePropertyChanged(nameof(OrderOverlay));
			}
		}

		protected Overlay DeliveryOverlay
		{
			get => _deliveryOverlay;
			set
			{
				if (object.Equals(_deliveryOverlay, value))
				{
					return;
				}

				_deliveryOverlay = value;
				RaisePropertyChanged(nameof(DeliveryOverlay));
			}
		}

		/// <summary>
		/// Count() enumerates the list each time; a day with no events gives false.
		/// </summary>
		public bool HasData => this.FilteredDayEvents.Count() > 0;

		/// <summary>
		/// Compares calendar days only, so the time of day on either side is ignored.
		/// </summary>
		public bool TodayIsSelected => DateTime.Now.Date == this.SelectedDate.Date;

		public DateTime MonthAtWeekStart
		{
			get => monthAtWeekStart;
			set
			{
				if (DateTime.Equals(monthAtWeekStart, value))
				{
					return;
				}

				monthAtWeekStart = value;
				RaisePropertyChanged(nameof(MonthAtWeekStart));
			}
		}

		public DateTime LoadedEventsStartDate
		{
			get => loadedEventsStartDate;
			set
			{
				if (DateTime.Equals(loadedEventsStartDate, value))
				{
					return;
				}

				loadedEventsStartDate = value;
				RaisePropertyChanged(nameof(LoadedEventsStartDate));
			}
		}

		public DateTime LoadedEventsEndDate
		{
			get => loadedEventsEndDate;
			set
			{
				if (DateTime.Equals(loadedEventsEndDate, value))
				{
					return;
				}

				loadedEventsEndDate = value;
				RaisePropertyChanged(nameof(LoadedEventsEndDate));
			}
		}

		/// <summary>
		/// False when there is no permission service.
		/// </summary>
		public bool CanAddLocalEvent => _permissionService?.HasPermission("CALENDAR.ADDLOCALEVENT") ?? false;

		public DateTime SelectedDate
		{
			get => _selectedDate;
			set
			{
				if (DateTime.Equals(_selectedDate, value))
				{
					return;
				}

				_selectedDate = value;
				RaisePropertyChanged(nameof(TodayIsSelected));
				RaisePropertyChanged(nameof(SelectedDate));
				// A new date rebuilds FilteredDayEvents from the events already loaded; it does
				// not fetch anything.
				this.FilterSelectedDaysEvents();
			}
		}

		/// <summary>
		/// Being async void, the base initialization and command setup finish synchronously while
		/// the first load completes later, and callers cannot await it.
		/// </summary>
		public override async void Init(object initData)
		{
			base.Init(initData);

			AddCommand = new Command(async (a) => await this.AddEvent(a));
			SelectDayEventCommand = new Command<BusinessEvent>(async item => await this.SelectDayEvent(item));
			ViewOrderDeliveriesCommand = new Command(this.OpenDeliveries);
			OpenSpecificDeliveryCommand = new Command<OrderDeliveryViewModel>(async x => await this.OpenSpecificDelivery(x));

			await this.LoadEventData(this.LoadedEventsStartDate, this.LoadedEventsEndDate);
		}

		public override async void ReverseInit(object returnedData)
		{
			base.ReverseInit(returnedData);

			// Reloads only when the returning page hands back a LocalEventView or the boolean
			// true; any other value, including false or null, leaves the data as it is.
			if (returnedData is LocalEventView || (returnedData is bool && Convert.ToBoolean(returnedData)))
			{
				// Clearing first matters because LoadEventData appends; without it every event in
				// the window would be listed twice.
				this.EventsForTheMonth.Clear();
				this.WeekCalendarViewEvents.Clear();
				await this.LoadEventData(this.LoadedEventsStartDate, this.LoadedEventsEndDate);
			}
		}

		private async Task OpenSpecificDelivery(OrderDeliveryViewModel order)
		{
			// Only entries whose order had a nonzero line count, as set in SelectDayEvent, open
			// the customer order page; others do nothing.
			if (order.HasAssocatedOrder)
			{
				await this.PushPageModel<CustomerOrderDetailPageModel>(new OrderHeader { OrderType = "CUSTORD", OrderId = order.OrderId, CustOrdGrpKey = order.OrderGroupKey });
			}
		}

		/// <summary>
		/// Only Delivery and Order events open an overlay; any other type opens the local event
		/// detail page when it has at least one local event. Any exception raised while building
		/// the model or navigating is reported and swallowed, and the tracking call is then
		/// skipped.
		/// </summary>
		private async Task SelectDayEvent(BusinessEvent busiEvnt)
		{
			try
			{
				if (busiEvnt.Type == EventType.Delivery || busiEvnt.Type == EventType.Order)
				{
					// Order fields come from the first entry of Custords; ShowOrders is true only
					// for deliveries, and ShowViewOrder only for an order whose first customer
					// order has a nonzero line count. DeliveryDate uses the first trip's date for
					// orders and the event date for deliveries.
					this.SelectedEvent = new EventDetailViewModel
					{
						ShowOrders = busiEvnt.Type == EventType.Delivery,
						ShowViewOrder = busiEvnt.Type == EventType.Order && busiEvnt.Custords?.FirstOrDefault() is { } x && x.CustOrdLineCount != 0,
						Title = busiEvnt.ShortDescription,
						Type = busiEvnt.Type,
						CustOrdGrp = busiEvnt.Custords?.FirstOrDefault()?.CustOrdGrpKey,
						OrderId = busiEvnt.Custords.FirstOrDefault().CustOrdId,
						Status = busiEvnt.Custords?.FirstOrDefault()?.StateKey,
						Classification = busiEvnt.Custords?.FirstOrDefault()?.CustOrdGrpKey,
						DeliveryDate = busiEvnt.Type != EventType.Delivery ? busiEvnt.Custtrips.FirstOrDefault().DeliDate.Value.ToLongDateString() : busiEvnt.EventDate.Value.ToLongDateString(),
						OrdersInDelivery = busiEvnt.Custords?.Select(o => new OrderDeliveryViewModel
						{
							HasAssocatedOrder = o.CustOrdLineCount != 0,
							OrderId = o.CustOrdId.ToString(),
							OrderGroupKey = o.CustOrdGrpKey
						}).ToList()
					};

					if (busiEvnt.Type == EventType.Delivery)
						this.ShowDeliveryOverlay();

					if (busiEvnt.Type == EventType.Order)
						this.ShowOrderOverlay();
				}
				else if (busiEvnt.Localevents.Count > 0)
					await this.PushPageModel<EventDetailPageModel>(busiEvnt.Localevents?.FirstOrDefault()?.LocalEventId);

				// Tracked after either branch and also for events that match neither, keyed by the
				// selected day as yyyyMMdd.
				_trackerService.TrackEvent("calendar", "open event", this.SelectedDate.Date.ToString("yyyyMMdd"));
			}
			catch (Exception e) { _errorReportingService.ReportError(e); }
		}

		/// <summary>
		/// Bound to ViewOrderDeliveriesCommand; it needs the order timeline permission and a
		/// SelectedEvent set by SelectDayEvent. An order event closes the overlay, fetches the full
		/// order and pushes its detail page, while a delivery event switches the app to the
		/// deliveries page.
		/// </summary>
		private async void OpenDeliveries()
		{
			if (_permissionService.HasPermission("ORDER.VIEWORDERTIMELINE"))
			{
				if (this.SelectedEvent.Type == EventType.Order)
				{
					this.IsOverlayVisible = false;
					IsLoading = true;
					try
					{
						// The order is looked up by type, id and group, all taken from the
						// selected event.
						var result = await _orderService.GetSingleOrder("CUSTORD", this.SelectedEvent.OrderId.ToString(), this.SelectedEvent.CustOrdGrp);
						await this.PushPageModel<CustomerOrderDetailPageModel>(result.OrderHeader);
					}
					catch (Exception e) { _errorReportingService.ReportError(e); }
					finally
					{
						// The loading flag is cleared after the detail page has been pushed, or after an error.
						IsLoading = false;
					}
				}
				else if (this.SelectedEvent.Type == EventType.Delivery)
				{
					(Application.Current as App).SwitchTo<OrdersDeliveriesPageModel>();
				}
			}
		}

		private async Task AddEvent(object obj)
		{
			await this.PushPageModel<EventWizardCreateEditPageModel>(null);
		}

		/// <summary>
		/// Picks the singular key when exactly one event is shown and the plural one otherwise,
		/// zero included; for example, 3 events gives "3 " followed by the uppercased plural label.
		/// </summary>
		private string GetEventText()
		{
			string countKey = this.GetTranslationForKey(this.FilteredDayEvents.Count() == 1 ? "events.overview.event.label" : "events.overview.events.label").ToUpper();
			return $"{this.FilteredDayEvents.Count()} {countKey}";
		}

		/// <summary>
		/// Used when a date is picked directly: it discards all loaded events and reloads a fresh
		/// 28-day window around that date. It does not set SelectedDate itself.
		/// </summary>
		public async Task ResetDate(DateTime date)
		{
			EventsForTheMonth.Clear();
			WeekCalendarViewEvents.Clear();

			LoadedEventsStartDate = date.Date.AddDays(-7);
			LoadedEventsEndDate = date.Date.AddDays(21);

			_trackerService.TrackEvent("calendar", "open date via picker", date.ToString("yyyyMMdd"));

			await this.LoadEventData(LoadedEventsStartDate, LoadedEventsEndDate);
		}

		/// <summary>
		/// Appends the fetched events, rebuilds the calendar markers from the whole accumulated
		/// list and refreshes the selected day. When offline with forceRefresh set, only the
		/// offline message is shown and nothing is fetched; every call here passes true or the
		/// default, which is also true.
		/// </summary>
		private async Task LoadEventData(DateTime startDate, DateTime endTime, bool forceRefresh = true)
		{
			try
			{
				// HasCachedData starts out true and is set false only when a fetch while offline
				// returns nothing.
				HasCachedData = true;
				CalendarLoading = true;

				if (!IsConnected & forceRefresh)
				{
					await ShowOfflineMessage();
				}
				else
				{
					var events = await _eventsService.GetBusinessEvents(startDate, endTime, forceRefresh);
					// An empty result leaves the list and the calendar markers unchanged.
					if (events.Any())
					{
						EventsForTheMonth.AddRange(events.ToList());
						WeekCalendarViewEvents = FilterMonthForCalendarView();
					}
					else if (!IsConnected)
					{
						HasCachedData = false;
						RaisePropertyChanged(nameof(HasCachedData));
					}
					// Runs even for an empty result, so the day list always matches the current
					// data.
					this.FilterSelectedDaysEvents();
				}
			}
			catch (Exception e)
			{
				_errorReportingService.ReportError(e);
				CalendarLoading = false;
			}
			finally
			{
				// The finally block clears the flag on every path, the offline one included.
				CalendarLoading = false;
			}
		}

		/// <summary>
		/// Builds one entry per calendar day that has events, with one flag per event type, and
		/// skips NotTime events. Local events mark every day from start to end date inclusive; for
		/// example, a local event from the 3rd to the 5th adds or updates the 3rd, 4th and 5th.
		/// Other types mark only the day of their EventDate, and flags are only ever turned on, so
		/// several events on one day combine.
		/// </summary>
		private IDictionary<DateTime, EventsWeekViewModel> FilterMonthForCalendarView()
		{
			var weekCalendarViewEvents = new Dictionary<DateTime, EventsWeekViewModel>();
			foreach (var evt in EventsForTheMonth)
			{
				if (evt.Type == EventType.NotTime)
				{
					// ignore
				}
				else if (evt.Type == EventType.Inventory)
				{
					if (weekCalendarViewEvents.ContainsKey(evt.EventDate.Value.Date))
					{
						weekCalendarViewEvents[evt.EventDate.Value.Date].HasInventoryEvent = true;
					}
					else
						weekCalendarViewEvents.Add(evt.EventDate.Value.Date, new EventsWeekViewModel { EventDate = evt.EventDate.Value.Date, HasInventoryEvent = true });
				}
				else if (evt.Type == EventType.Local)
				{
					var currentStartDate = evt.Dates.StartDate.Value;
					while (currentStartDate.Date <= evt.Dates.EndDate.Value.Date)
					{
						if (weekCalendarViewEvents.ContainsKey(currentStartDate.Date))
						{
							weekCalendarViewEvents[currentStartDate.Date].HasLocalEvent = true;
						}
						else
							weekCalendarViewEvents.Add(currentStartDate.Date, new EventsWeekViewModel { EventDate = currentStartDate.Date, HasLocalEvent = true });
						currentStartDate = currentStartDate.AddDays(1);
					}
				}
				else if (weekCalendarViewEvents.ContainsKey(evt.EventDate.Value.Date))
				{
					// OR-ing with the existing flag keeps a mark set by an earlier event on the
					// same day.
					weekCalendarViewEvents[evt.EventDate.Value.Date].HasOrderEvent = evt.Type == EventType.Order || weekCalendarViewEvents[evt.EventDate.Value.Date].HasOrderEvent;
					weekCalendarViewEvents[evt.EventDate.Value.Date].HasDeliveryEvent = evt.Type == EventType.Delivery || weekCalendarViewEvents[evt.EventDate.Value.Date].HasDeliveryEvent;
				}
				else
				{
					weekCalendarViewEvents.Add(evt.EventDate.Value.Date, new EventsWeekViewModel
					{
						EventDate = evt.EventDate.Value.Date,
						HasDeliveryEvent = evt.Type == EventType.Delivery,
						HasOrderEvent = evt.Type == EventType.Order
					});
				}
			}
			return weekCalendarViewEvents;
		}

		/// <summary>
		/// Local events whose start-to-end range covers the selected day come first, followed by
		/// that day's order, delivery and inventory events sorted by EventDate. Events with a null
		/// date never match, since comparing with a null date gives false, and NotTime events are
		/// never included.
		/// </summary>
		private void FilterSelectedDaysEvents()
		{
			var localEvents = new List<BusinessEvent>();
			// Distinct uses BusinessEvent's equality, so whether an event fetched twice is dropped
			// depends on how that type compares.
			localEvents.AddRange(this.EventsForTheMonth.Where(evt => this.SelectedDate.Date >= evt.Dates.StartDate?.Date && this.SelectedDate.Date <= evt.Dates.EndDate?.Date && evt.Type == EventType.Local).Distinct());

			var events = new List<BusinessEvent>();
			events.AddRange(this.EventsForTheMonth.Where(evt => this.SelectedDate.Date == evt.EventDate?.Date && evt.Type == EventType.Order).Distinct());
			events.AddRange(this.EventsForTheMonth.Where(evt => this.SelectedDate.Date == evt.EventDate?.Date && evt.Type == EventType.Delivery).Distinct());
			events.AddRange(this.EventsForTheMonth.Where(evt => this.SelectedDate.Date == evt.EventDate?.Date && evt.Type == EventType.Inventory).Distinct());

			// OrderBy is stable, so events with equal EventDate keep their order, delivery,
			// inventory grouping.
			events = events.OrderBy(x => x.EventDate).ToList();
			localEvents.AddRange(events);

			this.FilteredDayEvents = localEvents;
			_trackerService.TrackEvent("calendar", "open date", this.SelectedDate.Date.ToString("yyyyMMdd"), this.FilteredDayEvents.Count());
			this.RaisePropertyChanged(nameof(this.HasData));
		}

		/// <summary>
		/// Sets the header fields the overlays share before showing; the title comes from
		/// SelectedEvent, so SelectDayEvent sets that first.
		/// </summary>
		private void ShowOrderOverlay()
		{
			OverlayTitle = SelectedEvent?.Title;
			OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
			HasLightOverlayHeader = true;
			OverlayIconBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
			OverlayIcon = "\ue906";

			ShowOverlay(OrderOverlay);
		}

		/// <summary>
		/// Same steps as ShowOrderOverlay, but with the green colour resource and the delivery
		/// overlay.
		/// </summary>
		private void ShowDeliveryOverlay()
		{
			OverlayTitle = SelectedEvent?.Title;
			OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
			HasLightOverlayHeader = true;
			OverlayIconBackgroundColor = ResourceFinder.Get<Color>("fresh_green");
			OverlayIcon = "\ue915";

			ShowOverlay(DeliveryOverlay);
		}

		/// <summary>
		/// Both overlays use the icon template and take their content from named resources on
		/// CurrentPage; they must exist before ShowOrderOverlay or ShowDeliveryOverlay runs.
		/// </summary>
		protected override void SetupOverlays()
		{
			base.SetupOverlays();

			OrderOverlay = new Overlay()
			{
				Template = new ControlTemplate(typeof(IconOverlayTemplate)),
				Content = ResourceFinder.GetLocalResource<View>(this.CurrentPage, "OrderOverlay")
			};
			DeliveryOverlay = new Overlay()
			{
				Template = new ControlTemplate(typeof(IconOverlayTemplate)),
				Content = ResourceFinder.GetLocalResource<View>(this.CurrentPage, "DeliveryOverlay")
			};
		}
	}
}
