/*
 * Represents a counting list with a name, two progress flags and its counting locations, raising
 * PropertyChanged when a property gets a different value. Assigning an equal value, or the same
 * collection instance, raises nothing.
 */
using System;
using System.Collections.ObjectModel;
using MvvmHelpers;

namespace ElroVo.ViewModels.MIT.CountingInfo
{
    public class CountingListModel : ObservableObject, ICountingInfo
    {

        string name;

        bool inProgress;

        bool isCompleted;

        /// <summary>
        /// Starts as an empty collection, so Locations is not null until replaced; adding or
        /// removing locations raises CollectionChanged rather than a Locations change.
        /// </summary>
        ObservableCollection<CountingLocationModel> locations = new ObservableCollection<CountingLocationModel>();

        public ObservableCollection<CountingLocationModel> Locations
        {
            get { return locations; }
            set
            {
                if (Equals(locations, value))
                    return;

                locations = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison treats names differing only in letter case as different, so
                // such a rename still raises PropertyChanged.
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                name = value;
                OnPropertyChanged();
            }
        }

        public bool InProgress
        {
            get { return inProgress; }
            set
            {
                if (inProgress == value)
                    return;

                inProgress = value;
                OnPropertyChanged();
            }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            set
            {
                if (isCompleted == value)
                    return;

                isCompleted = value;
                OnPropertyChanged();
            }
        }
    }
}
