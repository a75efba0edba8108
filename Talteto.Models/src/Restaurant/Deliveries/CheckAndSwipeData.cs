/*
 * Pairs one check-and-swipe header with an observable collection of its lines.
 */
using System.Collections.ObjectModel;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class CheckAndSwipeData
    {
        public CheckAndSwipeHeader CnsHeader { get; set; }

        public ObservableCollection<CheckAndSwipeLine> CnsLines { get; set; }
    }
}
