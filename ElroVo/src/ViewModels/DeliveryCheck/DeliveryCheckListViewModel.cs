/*
 * Holds the delivery check's three sections as lists of pallet and zone groups, and counts the
 * check lines in each. The counts are recomputed on every read, and this class raises no change
 * notification for them.
 */
using System.Linq;
using MvvmHelpers;

namespace ElroVo.ViewModels.DeliveryCheck
{
    /// <summary>
    /// The three sections of the delivery check, each grouped by pallet and temperature zone.
    /// </summary>
    public class DeliveryCheckListViewModel
    {
        public ObservableRangeCollection<TemperatureZoneGroup> CheckList { get; set; } = new ObservableRangeCollection<TemperatureZoneGroup>();
        public ObservableRangeCollection<TemperatureZoneGroup> IssuesList { get; set; } = new ObservableRangeCollection<TemperatureZoneGroup>();
        public ObservableRangeCollection<TemperatureZoneGroup> DoneList { get; set; } = new ObservableRangeCollection<TemperatureZoneGroup>();

        /// <summary>
        /// Sums the line counts of the groups: groups of 3 and 5 lines give 8, and an empty list
        /// gives 0.
        /// </summary>
        public int CheckCount => CheckList.Sum(g => g.Count);
        public int IssueCount => IssuesList.Sum(g => g.Count);
        public int DoneCount => DoneList.Sum(g => g.Count);
    }
}
