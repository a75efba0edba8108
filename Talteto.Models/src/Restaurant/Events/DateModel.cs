/*
 * Optional start and end; with neither set, AllDay is true.
 */
using System;

namespace Talteto.Models.Restaurant.Events
{
    public class DateModel
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool AllDay => StartDate == null && EndDate == null;
    }
}
