using System.Collections.Generic;
using System.Linq;
using Talteto.Models.Restaurant.Events;

namespace ElroVo.Mappings
{
    public static class EventMappings
    {
        /// <summary>
        /// Returns null for a null editor. Each dictionary maps a stored key to its display text,
        /// and the lookup runs from the selected text back to the key.
        /// </summary>
        public static LocalEventView ToLocalEventView(
            this ViewModels.EventCreateEditViewModel eventView,
            Dictionary<string, string> localEventCategories,
            Dictionary<string, string> localEventClusters,
            Dictionary<string, string> repeatDateUnits)
        {
            if (eventView == null)
                return null;

            // If several entries share the same display text, the first in enumeration order wins.
            var currentEventCategory = localEventCategories.Where(c => c.Value == eventView.CategorySelected);
            var currentEventCluster = localEventClusters.Where(c => c.Value == eventView.HasSalesImpactOn);

            // Only the part after the last dot of a key is stored, so "a.b.X" gives "X", and no
            // match gives null. When PlusMinusDifference is false the percentage is negated, so 15
            // becomes -15. A recurring event always gets a cycle that never ends. An unparsable
            // repeat count becomes 0, an unmatched unit gives a null key, and EventRepeatDateUnit
            // must not be null.
            var result = new LocalEventView
            {
                LocalEvent = new Talteto.Models.Restaurant.Events.LocalEvent
                {
                    LocalEventId = eventView.EventId,
                    ShortDescr = eventView.EventTitle,
                    LongDescr = eventView.CommentText,
                    EventStartDate = eventView.StartDateSelected,
                    EventEndDate = eventView.EndDateSelected,
                    CategoryGrpKey = currentEventCategory.Any() ? currentEventCategory.First().Key.Split('.').Last() : null,
                    ClusterGrpKey = currentEventCluster.Any() ? currentEventCluster.First().Key.Split('.').Last() : null,
                    RecurringEventSw = eventView.ReccuringEventValue,
                    RevenueImpactPercentage = eventView.RevenueImpactPercentage * (eventView.PlusMinusDifference ? 1 : -1),
                    Version = eventView.Version,
                    StateKey = eventView.StateKey,
                    ActStateKey = eventView.ActStateKey,
                    Ugen = eventView.Ugen,
                    Dgen = eventView.Dgen,
                },
                
                LocalEventCycle = eventView.ReccuringEventValue
                    ? new LocalEventCycle
                    {
                        Ends = "NEVER",
                        RepeatEvery = int.TryParse(eventView.EventRepeatEvery, out int repVal) ? repVal : 0,
                        RepeatDateUnit = repeatDateUnits.FirstOrDefault(x => x.Value.ToUpperInvariant() == eventView.EventRepeatDateUnit.ToUpperInvariant()).Key
                    }
                    : null,
            };

            return result;
        }
    }
}
