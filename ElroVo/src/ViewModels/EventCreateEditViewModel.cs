/*
 * Holds the state of a form that creates or edits an event, and derives validity flags and summary
 * text from that state for data binding. Each setter returns early when the value is unchanged.
 * Otherwise it stores the value and raises PropertyChanged for every computed property that reads
 * it, then for itself. Every validity flag stays true while CheckValidation is false, so errors
 * appear only after CheckValidation is switched on; that setter then re-raises all of the flags at
 * once. The summary texts take their labels from translations on the running App.
 */
using System;
using ElroVo.ViewModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace ElroVo.ViewModels
{
    public class EventCreateEditViewModel : BindableObject
    {
        /// <summary>
        /// A null id means the event has not been stored yet; IsNewEvent reads exactly that.
        /// </summary>
        private int? _eventId;
        private string _eventTitle;
        private DateTime? _startDateSelected;
        private DateTime? _endDateSelected;
        private bool _reccuringEventValue;
        private string _eventRepeatEvery;
        private string _eventRepeatDateUnit;
        private string _actStateKey;
        private int? _version;
        private string _stateKey;
        private string _commentText;
        private string _categorySelected;
        private bool _plusMinusDifference;
        private bool _moreLessAverage;
        private double _revenueImpactPercentage;
        private string _hasSalesImpactOn;
        private bool _checkValidation;
        private DateTime? _dGen;
        private string _uGen;

        public int? EventId
        {
            get => _eventId;
            set
            {
                if (_eventId == value) return;
                _eventId = value;
                // IsNewEvent has no backing field, so bindings see a new value only because it is
                // raised here.
                OnPropertyChanged(nameof(IsNewEvent));
                OnPropertyChanged();
            }
        }

        public string EventTitle
        {
            get => _eventTitle;
            set
            {
                if (_eventTitle == value) return;
                _eventTitle = value;
                OnPropertyChanged(nameof(IsTitleValid));
                OnPropertyChanged();
            }
        }

        public DateTime? StartDateSelected
        {
            get => _startDateSelected;
            set
            {
                // Nullable equality treats two nulls as equal, so clearing an already empty date
                // raises nothing.
                if (_startDateSelected == value) return;
                _startDateSelected = value;
                // Both dates feed IsDateValid and IsDateRangeValid, and IsWhenValid combines them,
                // so all three must refresh on any date change.
                OnPropertyChanged(nameof(IsDateValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged(nameof(IsDateRangeValid));
                OnPropertyChanged();
            }
        }

        public DateTime? EndDateSelected
        {
            get => _endDateSelected;
            set
            {
                if (_endDateSelected == value) return;
                _endDateSelected = value;
                OnPropertyChanged(nameof(IsDateValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged(nameof(IsDateRangeValid));
                OnPropertyChanged();
            }
        }

        public bool ReccuringEventValue
        {
            get => _reccuringEventValue;
            set
            {
                if (_reccuringEventValue == value) return;
                _reccuringEventValue = value;
                // The three recurrence inputs each feed OccursDescription and IsRecurringValid,
                // and IsWhenValid through it; the same three names are raised in every recurrence
                // setter.
                OnPropertyChanged(nameof(OccursDescription));
                OnPropertyChanged(nameof(IsRecurringValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged();
            }
        }

        public string EventRepeatEvery
        {
            get => _eventRepeatEvery;
            set
            {
                if (_eventRepeatEvery == value) return;
                _eventRepeatEvery = value;
                OnPropertyChanged(nameof(OccursDescription));
                OnPropertyChanged(nameof(IsRecurringValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged();
            }
        }

        public string EventRepeatDateUnit
        {
            get => _eventRepeatDateUnit;
            set
            {
                if (_eventRepeatDateUnit == value) return;
                _eventRepeatDateUnit = value;
                OnPropertyChanged(nameof(OccursDescription));
                OnPropertyChanged(nameof(IsRecurringValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged();
            }
        }

        public string CommentText
        {
            get => _commentText;
            set
            {
                if (_commentText == value) return;
                _commentText = value;
                OnPropertyChanged();
            }
        }

        public string CategorySelected
        {
            get => _categorySelected;
            set
            {
                if (_categorySelected == value) return;
                _categorySelected = value;
                OnPropertyChanged(nameof(IsCategoryValid));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the sign in ExpectedImpactDescription depends on this; no validity flag reads it.
        /// </summary>
        public bool PlusMinusDifference
        {
            get => _plusMinusDifference;
            set
            {
                if (_plusMinusDifference == value) return;
                _plusMinusDifference = value;
                OnPropertyChanged(nameof(ExpectedImpactDescription));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turns impact validation on: while false, IsImpactValid is true whatever the percentage
        /// or sales target hold.
        /// </summary>
        public bool MoreLessAverage
        {
            get => _moreLessAverage;
            set
            {
                if (_moreLessAverage == value) return;
                _moreLessAverage = value;
                OnPropertyChanged(nameof(IsImpactValid));
                OnPropertyChanged();
            }
        }

        public double RevenueImpactPercentage
        {
            get => _revenueImpactPercentage;
            set
            {
                // Exact floating-point comparison, so any change in the least digit counts as a
                // new value.
                if (_revenueImpactPercentage == value) return;
                _revenueImpactPercentage = value;
                OnPropertyChanged(nameof(ExpectedImpactDescription));
                OnPropertyChanged(nameof(IsRevenueImpactValid));
                OnPropertyChanged(nameof(IsImpactValid));
                OnPropertyChanged();
            }
        }

        public string HasSalesImpactOn
        {
            get => _hasSalesImpactOn;
            set
            {
                if (_hasSalesImpactOn == value) return;
                _hasSalesImpactOn = value;
                OnPropertyChanged(nameof(IsSalesImpactValid));
                OnPropertyChanged(nameof(IsImpactValid));
                OnPropertyChanged();
            }
        }

        public bool IsNewEvent => !EventId.HasValue;

        /// <summary>
        /// Example: PlusMinusDifference true and 12.5 give "+ 12.5%", false gives "- 12.5%"; the
        /// number is formatted by the current culture. A percentage of exactly 0 yields the
        /// translated none label, or null when Application.Current is not an App.
        /// </summary>
        public string ExpectedImpactDescription
        {
            get
            {
                if (RevenueImpactPercentage != 0)
                {
                    return $"{(PlusMinusDifference ? "+ " : "- ") }{RevenueImpactPercentage}%";
                }

                return (Application.Current as App)?.GetTranslationForKey("eventwizard.form.none.label");
            }
        }

        /// <summary>
        /// When recurring, example: repeat "2" and unit "weeks" give the translated every label
        /// followed by " 2 weeks". The two inputs are inserted as they are, even if
        /// IsRecurringValid rejects them. When not recurring, the result is the none label, or null
        /// without an App.
        /// </summary>
        public string OccursDescription
        {
            get
            {
                if (ReccuringEventValue)
                {
                    return $"{(Application.Current as App)?.GetTranslationForKey("eventwizard.form.every.label")} {EventRepeatEvery} {EventRepeatDateUnit}";
                }

                return (Application.Current as App)?.GetTranslationForKey("eventwizard.form.none.label");
            }
        }

        public bool CheckValidation
        {
            get => _checkValidation;
            // The view model sets this to show errors; the nine flags raised below are all the
            // validity properties, since each one reads this value directly or through its parts.
            set
            {
                if (_checkValidation == value) return;
                _checkValidation = value;
                OnPropertyChanged(nameof(IsTitleValid));
                OnPropertyChanged(nameof(IsCategoryValid));
                OnPropertyChanged(nameof(IsDateValid));
                OnPropertyChanged(nameof(IsWhenValid));
                OnPropertyChanged(nameof(IsDateRangeValid));
                OnPropertyChanged(nameof(IsRecurringValid));
                OnPropertyChanged(nameof(IsRevenueImpactValid));
                OnPropertyChanged(nameof(IsImpactValid));
                OnPropertyChanged(nameof(IsSalesImpactValid));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Example with the default minimum of 3: "ab" fails and "abc" passes once validation is
        /// on. MinTitleLength is a plain public field, so changing it raises no notification and
        /// bindings keep the old result until something else refreshes IsTitleValid.
        /// </summary>
        public bool IsTitleValid => (!string.IsNullOrEmpty(EventTitle) && EventTitle.Length >= MinTitleLength) || !CheckValidation;

        public int MinTitleLength = 3;

        public bool IsCategoryValid => !string.IsNullOrEmpty(CategorySelected) || !CheckValidation;

        /// <summary>
        /// This flag has no CheckValidation term of its own; it is still true while validation is
        /// off, because both parts it requires are then true.
        /// </summary>
        public bool IsImpactValid => (!MoreLessAverage || (IsRevenueImpactValid && IsSalesImpactValid));

        /// <summary>
        /// The When section passes only if presence, order and recurrence all pass.
        /// </summary>
        public bool IsWhenValid => IsDateValid && IsDateRangeValid && IsRecurringValid;

        public bool IsDateValid => (StartDateSelected != null && EndDateSelected != null) || !CheckValidation;

        /// <summary>
        /// Fails only when both dates are set and start is later than end, for example start on the
        /// 10th and end on the 9th. A missing date passes here and is reported by IsDateValid
        /// instead. Because DateTime comparison includes time, equal days with a later start time
        /// also fail.
        /// </summary>
        public bool IsDateRangeValid => (StartDateSelected != null && EndDateSelected != null && StartDateSelected <= EndDateSelected) || StartDateSelected == null ||
                                        EndDateSelected == null
                                        || !CheckValidation;

        /// <summary>
        /// The repeat count must parse as a positive int and a unit must be chosen. For example "3"
        /// with a unit passes, while "0", "-1", "abc" or an empty unit fail. None of this is
        /// checked when the event does not recur.
        /// </summary>
        public bool IsRecurringValid => (!ReccuringEventValue || (int.TryParse(EventRepeatEvery, out int reps) && reps > 0 && !string.IsNullOrEmpty(EventRepeatDateUnit))) ||
                                        !CheckValidation;

        /// <summary>
        /// Strictly positive, so 0 and negative values fail. The sign lives in PlusMinusDifference,
        /// not in this number.
        /// </summary>
        public bool IsRevenueImpactValid => RevenueImpactPercentage > 0 || !CheckValidation;

        public bool IsSalesImpactValid => !string.IsNullOrEmpty(HasSalesImpactOn) || !CheckValidation;

        public string ActStateKey
        {
            get => _actStateKey;
            set
            {
                if (_actStateKey == value) return;
                _actStateKey = value;
                OnPropertyChanged();
            }
        }

        public int? Version
        {
            get => _version;
            set
            {
                if (_version == value) return;
                _version = value;
                OnPropertyChanged();
            }
        }

        public string StateKey
        {
            get => _stateKey;
            set
            {
                if (_stateKey == value) return;
                _stateKey = value;
                OnPropertyChanged();
            }
        }

        public DateTime? Dgen
        {
            get => _dGen;
            // Only code in the same assembly can assign Dgen; views and other assemblies can only
            // read it.
            internal set
            {
                if (_dGen == value) return;
                _dGen = value;
                OnPropertyChanged();
            }
        }

        public string Ugen
        {
            get => _uGen;
            internal set
            {
                if (_uGen == value) return;
                _uGen = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults the start to midnight of tomorrow, local time, and leaves the end date null.
        /// With validation on, IsDateValid therefore fails until an end is chosen.
        /// </summary>
        public EventCreateEditViewModel()
        {
            StartDateSelected = DateTime.Now.Date.AddDays(1);
        }
    }
}
