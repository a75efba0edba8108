/*
 * Header values for a check-and-swipe record; each property is null when no value is given.
 */
using System;

namespace Talteto.Models.Restaurant.Deliveries
{
    public class CheckAndSwipeHeader
    {
        public string CnsType { get; set; }

        public bool? CanBeSynced { get; set; }

        public string ClocKey { get; set; }

        public DateTime? DeliDate { get; set; }
    }
}
