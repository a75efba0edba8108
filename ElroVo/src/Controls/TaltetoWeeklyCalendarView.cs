/*
 * Shows a swipeable strip of seven-day weeks in a PanCardView carousel. It keeps the selected day,
 * the first day of the shown week and per-day event flags in step with one another. InitCalendar
 * builds a three-week window whose middle week starts on DateSelected. Setting DateSelected,
 * tapping a day or replacing EventsList all lead to CarouselSelectDate or CheckForEvents. Swiping
 * near either end of the loaded weeks adds one more week through AddMonth and runs
 * LoadMoreDataCommand from that point. Week lists are kept in ascending date order, and
 * CarouselSelectDate's index arithmetic relies on consecutive days starting at
 * LoadedWeekEvents[0][0].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using ElroVo.ViewModels;
using PanCardView;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaltetoWeeklyCalendarView : ContentView
    {
        /// <summary>
        /// Backs LoadMoreDataCommand, which the swipe handler runs with a DateTime: the first day
        /// of an appended week, or the earliest loaded day as it was before a week is prepended.
        /// </summary>
        public static BindableProperty LoadMoreDataCommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(TaltetoWeeklyCalendarView), null, BindingMode.TwoWay);

        public static BindableProperty DateSelectedProperty = BindableProperty.Create(nameof(DateSelected), typeof(DateTime), typeof(TaltetoWeeklyCalendarView), default(DateTime), BindingMode.TwoWay);
        public static BindableProperty WeekStartDateProperty = BindableProperty.Create(nameof(WeekStartDate), typeof(DateTime), typeof(TaltetoWeeklyCalendarView), DateTime.Now, BindingMode.TwoWay);
        /// <summary>
        /// When EventsList is replaced, only the currently selected week has its flags copied
        /// again; other loaded weeks are refreshed as they are swiped to or selected. The bounds
        /// check skips the refresh when SelectedWeek is past the loaded weeks.
        /// </summary>
        public static BindableProperty EventsListProperty = BindableProperty.Create(nameof(EventsList), typeof(IDictionary<DateTime, EventsWeekViewModel>), typeof(TaltetoWeeklyCalendarView), new Dictionary<DateTime, EventsWeekViewModel>(), BindingMode.TwoWay, null,(bindable, oldValue, newValue) => {
            var view = bindable as TaltetoWeeklyCalendarView;
            if (view.SelectedWeek < view.LoadedWeekEvents.Count)
            {
                view.CheckForEvents(view.LoadedWeekEvents[view.SelectedWeek]);
            }
        });

        /// <summary>
        /// The outer list holds the carousel's pages, one per week; each inner list holds that
        /// week's days in date order.
        /// </summary>
        ObservableCollection<ObservableCollection<EventsWeekViewModel>> loadedWeekEvents;
        public ObservableCollection<ObservableCollection<EventsWeekViewModel>> LoadedWeekEvents
        {
            get => loadedWeekEvents;
            set
            {
                if (Equals(loadedWeekEvents, value))
                {
                    return;
                }

                loadedWeekEvents = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The day model currently marked Selected; callers clear its flag before replacing it so
        /// only one day shows as selected.
        /// </summary>
        EventsWeekViewModel dateEventSelected;
        public EventsWeekViewModel DateEventSelected
        {
            get => dateEventSelected;
            set
            {
                if (Equals(dateEventSelected, value))
                {
                    return;
                }

                dateEventSelected = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Index into LoadedWeekEvents of the week that holds the selected date.
        /// </summary>
        int selectedWeek;
        public int SelectedWeek
        {
            get => selectedWeek;
            set
            {
                if (selectedWeek == value)
                {
                    return;
                }

                selectedWeek = value;
                OnPropertyChanged();
            }
        }

        public DateTime WeekStartDate
        {
            get => (DateTime)GetValue(WeekStartDateProperty);
            set
            {
                if (DateTime.Equals(WeekStartDate, value))
                {
                    return;
                }

                SetValue(WeekStartDateProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand LoadMoreDataCommand
        {
            get => (ICommand)GetValue(LoadMoreDataCommandProperty);
            set
            {
                if (Equals(LoadMoreDataCommand, value))
                {
                    return;
                }

                SetValue(LoadMoreDataCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public DateTime DateSelected
        {
            get => (DateTime)GetValue(DateSelectedProperty);
            set
            {
                if (DateTime.Equals(DateSelected, value))
                {
                    return;
                }

                // The value is stored before ReloadFromDate runs because InitCalendar rebuilds
                // around DateSelected, not around its argument. CarouselSelectDate assigns the
                // date back to this property, and the equality check above ends that re-entry.
                SetValue(DateSelectedProperty, value);

                if (LoadedWeekEvents.Count > 0)
                    ReloadFromDate(value);

                OnPropertyChanged();
            }
        }

        public IDictionary<DateTime, EventsWeekViewModel> EventsList
        {
            get => (IDictionary<DateTime, EventsWeekViewModel>)GetValue(EventsListProperty);
            set
            {
                if (Equals(EventsList, value))
                {
                    return;
                }

                SetValue(EventsListProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The placeholder week with one day gives LoadedWeekEvents an element, so the Count checks
        /// and [0][0] lookups reached from the DateSelected setter have something to read before
        /// InitCalendar builds the real weeks.
        /// </summary>
        public TaltetoWeeklyCalendarView()
        {
            //init local collection 
            LoadedWeekEvents = new ObservableCollection<ObservableCollection<EventsWeekViewModel>>
            {
                new ObservableCollection<EventsWeekViewModel>
                {
                     new EventsWeekViewModel(),
                }, 
             };

            DateEventSelected = new EventsWeekViewModel();
            // InitializeComponent must run before DateSelected is set, because that setter can
            // reach InitCalendar and CarouselSelectDate, which use carouselView.
            InitializeComponent();
            DateSelected = DateTime.Now.Date;
            carouselView.ItemSwiped += CarouselView_ItemSwiped;
            // Rebuilds the window around today and then selects today again, so the carousel opens
            // on week 1 with today marked.
            InitCalendar();

            if (LoadedWeekEvents.Count > 0)
                ReloadFromDate(DateSelected);

        }

        public void Handle_Tapped(object sender, EventArgs e)
        {
            // Tapped days pass their day model as the gesture parameter.
            var tappedEvent = e as TappedEventArgs;

            if (tappedEvent != null)
            {
                // The old day's flag is cleared before its reference is replaced; assigning
                // DateSelected then moves the carousel to the tapped day through ReloadFromDate.
                DateEventSelected.Selected = false;
                DateEventSelected = tappedEvent.Parameter as EventsWeekViewModel;
                DateSelected = DateEventSelected.EventDate;
                DateEventSelected.Selected = true;
            }
        }

        /// <summary>
        /// Runs after a swipe lands on args.Index. Flags are copied again for the new week and the
        /// one after it, and for week 0 when the index is 1 or less.
        /// </summary>
        void CarouselView_ItemSwiped(CardsView view, PanCardView.EventArgs.ItemSwipedEventArgs args)
        {
            if (args.Index - 1 <= 0)
            {
                CheckForEvents(LoadedWeekEvents[0]);
            }

            if (args.Index < LoadedWeekEvents.Count)
            {
                CheckForEvents(LoadedWeekEvents[args.Index]);
            }

            if (args.Index + 1 < LoadedWeekEvents.Count)
            {
                CheckForEvents(LoadedWeekEvents[args.Index + 1]);
            }

            // A left swipe moves forward in time. Within the last two loaded weeks, one more week
            // is appended so a page stays available ahead.
            if (args.Direction == PanCardView.Enums.ItemSwipeDirection.Left)
            {
                if (args.Index >= LoadedWeekEvents.Count - 2)
                {
                    // Example: if the last week starts on day D, AddMonth(D+6, 1) appends days D+7
                    // to D+13, and the command receives D+7, the new week's first day.
                    var to = LoadedWeekEvents[LoadedWeekEvents.Count - 1][0].EventDate;
                    AddMonth(to.AddDays(6), 1);

                    if (LoadMoreDataCommand.CanExecute(to.AddDays(7)))
                    {
                        LoadMoreDataCommand.Execute(to.AddDays(7));
                    }
                }

                WeekStartDate = WeekStartDate.AddDays(7);

            }
            else
            {
                // Any other direction counts as backward; only a right swipe onto index 1 or 0
                // prepends a week. Inserting at 0 moves every existing week up one index.
                if (args.Direction == PanCardView.Enums.ItemSwipeDirection.Right && args.Index <= 1)
                {
                    // With earliest loaded day F, AddMonth(F, -1) inserts days F-7 to F-1, while
                    // the command receives F itself.
                    var from = LoadedWeekEvents[0][0].EventDate;
                    AddMonth(from,-1);

                    if (LoadMoreDataCommand.CanExecute(from))
                    {
                        LoadMoreDataCommand.Execute(from);
                    }
                }

                WeekStartDate = WeekStartDate.AddDays(-7);
            }

        }

        /// <summary>
        /// Moves the carousel to the given date, first rebuilding the window when the date is
        /// outside the loaded range. The upper bound is the first day of the last week, so a later
        /// day of that week also triggers a rebuild. Does nothing while no weeks are loaded.
        /// </summary>
        public void ReloadFromDate(DateTime date)
        {
            if (LoadedWeekEvents.Count > 0)
            {
                var from = LoadedWeekEvents[0][0].EventDate;
                var to = LoadedWeekEvents[LoadedWeekEvents.Count - 1][0].EventDate;

                if (date > to || date < from)
                {
                    //date outside the loaded weeks, re initiate the calendar
                    InitCalendar();
                }
                CarouselSelectDate(date);
            }
        }

        void CarouselSelectDate(DateTime date)
        {
            // The week is found by whole days from the first loaded day divided by 7. Example: a
            // date 10 days after LoadedWeekEvents[0][0] gives 10 / 7 = 1, the second week.
            var nbOfDaysSelected = (date - LoadedWeekEvents[0][0].EventDate).Days;
            var index = nbOfDaysSelected / 7;
            if (index >= 0 && index < LoadedWeekEvents.Count)
            {
                SelectedWeek = nbOfDaysSelected / 7;
                CheckForEvents(LoadedWeekEvents[SelectedWeek]);
                carouselView.SelectedIndex = SelectedWeek;
                carouselView.SelectedItem = LoadedWeekEvents[SelectedWeek];

                DateEventSelected.Selected = false;
                // That week must contain a day with the same Date, or First throws; assigning the
                // same date to DateSelected afterwards returns early in its setter.
                DateEventSelected = LoadedWeekEvents[SelectedWeek].First(x => x.EventDate.Date == date.Date);
                DateSelected = DateEventSelected.EventDate;
                DateEventSelected.Selected = true;

                // WeekStartDate follows the first day of the shown week.
                WeekStartDate = LoadedWeekEvents[SelectedWeek].FirstOrDefault().EventDate;
            }

        }

        /// <summary>
        /// Adds a single seven-day week next to fromDate. A positive multiplier appends days
        /// fromDate+1 to fromDate+7 (for 1). Any other value inserts at the front, for -1 days
        /// fromDate-7 to fromDate-1, still in ascending order. A multiplier of 0 takes the front
        /// branch and inserts seven copies of fromDate.
        /// </summary>
        public void AddMonth(DateTime fromDate, int multiplier)
        {
            if (multiplier > 0)
            {
                var newWeek = new ObservableCollection<EventsWeekViewModel>()
                {
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(1 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(2 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(3 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(4 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(5 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(6 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(7 * multiplier) },
                };
                LoadedWeekEvents.Add(newWeek);
            }
            else
            {
                var newWeek = new ObservableCollection<EventsWeekViewModel>()
                {
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(7 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(6 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(5 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(4 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(3 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(2 * multiplier) },
                    new EventsWeekViewModel { EventDate = fromDate.Date.AddDays(1 * multiplier) },
                };
                LoadedWeekEvents.Insert(0, newWeek);
            }
        }

        /// <summary>
        /// Copies event flags from EventsList onto each day whose EventDate is an exact key, time
        /// of day included; days without a key keep the flags they already had.
        /// </summary>
        public void CheckForEvents(ObservableCollection<EventsWeekViewModel> weeklist)
        {
            foreach (var week in weeklist)
            {
                if (EventsList.ContainsKey(week.EventDate))
                {
                    week.HasLocalEvent = EventsList[week.EventDate].HasLocalEvent;
                    week.HasDeliveryEvent = EventsList[week.EventDate].HasDeliveryEvent;
                    week.HasOrderEvent = EventsList[week.EventDate].HasOrderEvent;
                    // When local, delivery and order events are all present, the inventory flag is
                    // forced off.
                    if (EventsList[week.EventDate].HasLocalEvent && EventsList[week.EventDate].HasDeliveryEvent && EventsList[week.EventDate].HasOrderEvent)
                        week.HasInventoryEvent = false;
                    else
                        week.HasInventoryEvent = EventsList[week.EventDate].HasInventoryEvent;

                }
            }
        }

        /// <summary>
        /// Replaces all loaded weeks with three weeks covering DateSelected-7 through
        /// DateSelected+13, so week 1 begins on the selected day rather than on a fixed weekday.
        /// </summary>
        public void InitCalendar()
        {
            var loadedMonthlyEvent = new ObservableCollection<ObservableCollection<EventsWeekViewModel>>();

            var currentDate = DateSelected.Date.AddDays(-7);
            var startsUnder = DateSelected.Date.AddDays(14);

            int count = 0;
            ObservableCollection<EventsWeekViewModel> weekList = new ObservableCollection<EventsWeekViewModel>();
            //load local variable the events 
            while (currentDate < startsUnder)
            {

                // Every seventh day starts a new inner list; weekList keeps pointing at the last
                // one added.
                if (count % 7 == 0)
                {
                    weekList = new ObservableCollection<EventsWeekViewModel>();
                    loadedMonthlyEvent.Add(weekList);
                }

                weekList.Add(new EventsWeekViewModel { EventDate = currentDate, Selected = currentDate.Date == DateSelected.Date });       

                // count % 7 is the position within the current week; for the selected day count is
                // 7, so it is the first item of week 1.
                if (currentDate.Date == DateSelected.Date)
                    DateEventSelected = weekList[count % 7];

                currentDate = currentDate.AddDays(1);
                count++;
            }
            LoadedWeekEvents = loadedMonthlyEvent;

            //set the current page
            carouselView.ItemsSource = LoadedWeekEvents;
            // Setting ItemsSource to the new collection drops any weeks added by swiping, and week
            // 1 is the one that starts on DateSelected.
            SelectedWeek = 1;
            // Reads the first day of the page at the carousel's current SelectedIndex.
            WeekStartDate = LoadedWeekEvents[carouselView.SelectedIndex].FirstOrDefault().EventDate; 
        }
    }
}
