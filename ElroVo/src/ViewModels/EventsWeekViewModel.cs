/*
 * Represents one day cell in a week strip: its date, whether it is selected, and flags for the
 * kinds of events that fall on it. It implements INotifyPropertyChanged directly rather than
 * through a base class. Each setter ignores unchanged values and raises the event through
 * OnPropertyChanged. A change of date also raises the two display strings derived from it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Talteto.Shared;

namespace ElroVo.ViewModels
{
    public class EventsWeekViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as today's local date with the time cut to midnight.
        /// </summary>
        private DateTime _eventDate = DateTime.Now.Date;

        private bool _selected;
        private bool _hasLocalEvent;
        private bool _hasOrderEvent;
        private bool _hasDeliveryEvent;
        private bool _hasInventoryEvent;

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Selected)));
            }
        }

        public DateTime EventDate
        {
            get => _eventDate;
            set
            {
                // DateTime.Equals compares ticks only, so values that differ only in Kind count as
                // equal and raise nothing.
                if (DateTime.Equals(_eventDate, value)) return;
                _eventDate = value;
                // EventDay and EventDateNumber have no fields of their own; raising them here is
                // what refreshes the labels.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EventDay)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EventDateNumber)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EventDate)));
            }
        }

        /// <summary>
        /// Abbreviated day name in the culture named by Settings.CurrentCulture, upper-cased; an
        /// English Monday gives "MON". A CultureInfo is built on every read, and an unknown culture
        /// name throws.
        /// </summary>
        public string EventDay => EventDate.ToString("ddd", new CultureInfo(Settings.CurrentCulture)).ToUpper();

        /// <summary>
        /// Day of month with no leading zero, so the 5th shows "5".
        /// </summary>
        public string EventDateNumber => EventDate.Day.ToString();

        public bool HasLocalEvent
        {
            get => _hasLocalEvent;
            set
            {
                if (_hasLocalEvent == value) return;
                _hasLocalEvent = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasLocalEvent)));
            }
        }

        public bool HasOrderEvent
        {
            get => _hasOrderEvent;
            set
            {
                if (_hasOrderEvent == value) return;
                _hasOrderEvent = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasOrderEvent)));
            }
        }

        public bool HasDeliveryEvent
        {
            get => _hasDeliveryEvent;
            set
            {
                if (_hasDeliveryEvent == value) return;
                _hasDeliveryEvent = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasDeliveryEvent)));
            }
        }

        public bool HasInventoryEvent
        {
            get => _hasInventoryEvent;
            set
            {
                if (_hasInventoryEvent == value) return;
                _hasInventoryEvent = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasInventoryEvent)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null dereference.
            var changed = PropertyChanged;
            changed?.Invoke(this, eventArgs);
        }
    }
}
