/*
 * Holds delivery check filter state: a pallet-barcode flag, a check type, three independent
 * sub-filters (CheckFilter, IssueFilter, DoneFilter) and temperature zone groups. Each sub-filter
 * keeps its own zones, SSCC groups, chosen SSCCs and search text, and computes FilterCount and
 * IsFiltered from them. Every setter in both classes returns early on an equal value and otherwise
 * raises PropertyChanged, so bound views refresh only on real changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Talteto.Models.Enums;
using MvvmHelpers;
using ElroVo.ViewModels.DeliveryCheck;

namespace ElroVo.ViewModels.Filters
{
    public class DeliveryCheckFilterViewModel: ObservableObject
    {
        bool withPalletBarcodes;
        DeliveryCheckType type;
        /// <summary>
        /// Each sub-filter starts as its own empty instance, so the three share no zones or SSCC
        /// selections unless one object is assigned to more than one.
        /// </summary>
        DeliveryCheckSubFilterViewModel checkFilter = new DeliveryCheckSubFilterViewModel();
        DeliveryCheckSubFilterViewModel issueFilter = new DeliveryCheckSubFilterViewModel();
        DeliveryCheckSubFilterViewModel doneFilter = new DeliveryCheckSubFilterViewModel();
        ObservableCollection<TemperatureZoneGroup> tempGroups = new ObservableCollection<TemperatureZoneGroup>();

        public bool WithPalletBarcodes
        {
            get { return withPalletBarcodes; }
            set 
            {
                if (withPalletBarcodes == value)
                    return;

                withPalletBarcodes = value;
                OnPropertyChanged();
            }
        }

        public DeliveryCheckType Type
        {
            get { return type; }
            set 
            {
                if (type == value)
                    return;

                type = value;
                OnPropertyChanged();
            }
        }

        public DeliveryCheckSubFilterViewModel CheckFilter
        {
            get { return checkFilter; }
            set 
            {
                // Only a different sub-filter instance is reported here; changes inside the
                // current sub-filter are announced by that sub-filter itself.
                if (Equals(checkFilter, value))
                    return;

                checkFilter = value;
                OnPropertyChanged();
            }
        }

        public DeliveryCheckSubFilterViewModel IssueFilter
        {
            get { return issueFilter; }
            set 
            {
                if (Equals(issueFilter, value))
                    return;

                issueFilter = value;
                OnPropertyChanged();
            }
        }

        public DeliveryCheckSubFilterViewModel DoneFilter
        {
            get { return doneFilter; }
            set 
            {
                if (Equals(doneFilter, value))
                    return;

                doneFilter = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<TemperatureZoneGroup> TempGroups
        {
            get { return tempGroups; }
            set 
            {
                // Only assigning a new collection raises PropertyChanged here; adding or removing
                // groups in the existing ObservableCollection raises its CollectionChanged
                // instead.
                if (Equals(tempGroups, value))
                    return;

                tempGroups = value;
                OnPropertyChanged();
            }
        }
    }

    public class DeliveryCheckSubFilterViewModel : ObservableObject
    {
        private ObservableCollection<TemperatureZoneViewModel> tempZones = new ObservableCollection<TemperatureZoneViewModel>();

        public ObservableCollection<TemperatureZoneViewModel> TempZones
        {
            get { return tempZones; }
            set
            {
                if (Equals(tempZones, value))
                    return;

                tempZones = value;
                // FilterCount and IsFiltered both read TempZones, so replacing the collection
                // announces them too; toggling IsActive on a zone inside it raises neither from
                // this class.
                OnPropertyChanged("FilterCount");
                OnPropertyChanged("IsFiltered");
                OnPropertyChanged(nameof(TempZones));
            }
        }

        private Dictionary<string, List<SSCCGroupViewModel>> sSCCGroups = new Dictionary<string, List<SSCCGroupViewModel>>();

        public Dictionary<string, List<SSCCGroupViewModel>> SSCCGroups
        {
            get { return sSCCGroups; }
            set 
            {
                if (Equals(sSCCGroups, value))
                    return;

                sSCCGroups = value;
                // Neither FilterCount nor IsFiltered reads SSCCGroups, so its setter announces
                // only itself.
                OnPropertyChanged(nameof(SSCCGroups));
            }
        }

        private IList<string> filteredSSCCs = new System.Collections.Generic.List<string>();

        public IList<string> FilteredSSCCs
        {
            get { return filteredSSCCs; }
            set 
            {
                if (Equals(filteredSSCCs, value))
                    return;

                filteredSSCCs = value;
                // Both computed properties read FilteredSSCCs, so replacing the list raises their
                // notifications as well as its own.
                OnPropertyChanged("FilterCount");
                OnPropertyChanged("IsFiltered");
                OnPropertyChanged(nameof(FilteredSSCCs));
            }
        }

        private string searchString = string.Empty;

        public string SearchString
        {
            get { return searchString; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" counts as a new
                // value and raises events.
                if (string.Equals(searchString, value, StringComparison.Ordinal))
                    return;

                searchString = value;
                // IsFiltered reads the search text but FilterCount does not, so only IsFiltered is
                // announced beside SearchString.
                OnPropertyChanged("IsFiltered");
                OnPropertyChanged(nameof(SearchString));
            }
        }

        public int FilterCount
        {
            get
            {
                // Sums active zones and chosen SSCCs, leaving out search text. Three zones with
                // one active plus two entries in FilteredSSCCs give 1 + 2 = 3.
                int result = 0;

                if (TempZones.Any())
                    result += TempZones.Count(z => z.IsActive);

                if (FilteredSSCCs.Any())
                    result += FilteredSSCCs.Count;

                return result;
            }
        }

        public bool IsFiltered
        {
            get
            {
                // True for trimmed non-empty search text, any active zone or any chosen SSCC; a
                // whitespace-only search alone leaves it false.
                return (!string.IsNullOrEmpty(SearchString.Trim()) ||
                    TempZones.Any(z => z.IsActive) || FilteredSSCCs.Any());
            }
        }
    }
}
