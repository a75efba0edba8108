/*
 * Converts the event create/edit view model into the LocalEventView model and back. The three
 * dictionaries map stored keys to display text: going out, the selected display text is looked up
 * to find a key, and coming back, the stored key is matched to its display text. Percentages
 * change between an unsigned value with a plus/minus flag and a signed number.
 */
using System.Collections.Generic;
using System.Linq;
using Talteto.Models.Restaurant.Events;

namespace ElroVo.Mappings
{
    public static class EventMappings
    {
        /// <summary>
        /// Builds the model used for saving. A recurring event also gets a cycle, and a one-off
        /// event gets a null LocalEventCycle.
        /// </summary>
        public static LocalEventView ToLocalEventView(
            this ViewModels.EventCreateEditViewModel eventView,
            Dictionary<string, string> localEventCategories,
            Dictionary<string, string> localEventClusters,
            Dictionary<string, string> repeatDateUnits)
        {
            if (eventView == null)
                return null;

            // This is a reverse lookup by display value. Only the text after the key's last dot is
            // stored, so a key of "Group.Sport" is stored as "Sport", and an unmatched value
            // stores null.
            var currentEventCategory = localEventCategories.Where(c => c.Value == eventView.CategorySelected);
            var currentEventCluster = localEventClusters.Where(c => c.Value == eventView.HasSalesImpactOn);

            // The sign comes from PlusMinusDifference: a value of 15 stays 15 when the flag is
            // true and becomes -15 when it is false.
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

        /// <summary>
        /// The reverse of ToLocalEventView, for editing: stored keys are matched on the part after
        /// their last dot and shown as the dictionaries' display text. A negative percentage sets
        /// PlusMinusDifference to false and is shown as its absolute value.
        /// </summary>
        public static ViewModels.EventCreateEditViewModel ToLocalEventViewModel(
            this LocalEventView eventView,
            Dictionary<string, string> localEventCategories,
            Dictionary<string, string> localEventClusters,
            Dictionary<string, string> repeatDateUnits)
        {
            // Returns null both for a null view and for a view that has no LocalEvent.
            if (eventView?.LocalEvent == null)
                return null;

            var localEvent = eventView.LocalEvent;
            var cycle = eventView.LocalEventCycle;
            // A null percentage is treated as 0, which makes MoreLessAverage false and
            // PlusMinusDifference true. For example, -20 gives MoreLessAverage true,
            // PlusMinusDifference false and 20.
            var percentage = localEvent.RevenueImpactPercentage ?? 0;
            // A null dictionary, or a key with no match, leaves the display text null, because
            // FirstOrDefault returns a default pair whose Value is null.
            return new ViewModels.EventCreateEditViewModel
            {
                EventId = localEvent.LocalEventId,
                EventTitle = localEvent.ShortDescr,
                CommentText = localEvent.LongDescr,
                StartDateSelected = localEvent.EventStartDate,
                EndDateSelected = localEvent.EventEndDate,
                CategorySelected = localEventCategories?.FirstOrDefault(c => c.Key.Split('.').Last() == localEvent.CategoryGrpId).Value,
                HasSalesImpactOn = localEventClusters?.FirstOrDefault(c => c.Key.Split('.').Last() == localEvent.ClusterGrpId).Value,
                ReccuringEventValue = localEvent.RecurringEventSw ?? false,
                EventRepeatEvery = cycle?.RepeatEvery?.ToString(),
                EventRepeatDateUnit = cycle?.RepeatDateUnit == null ? null : repeatDateUnits?.FirstOrDefault(x => x.Key == cycle.RepeatDateUnit).Value,
                MoreLessAverage = percentage != 0,
                PlusMinusDifference = percentage >= 0,
                RevenueImpactPercentage = System.Math.Abs(percentage),
                Version = localEvent.Version,
                StateKey = localEvent.StateKey,
                ActStateKey = localEvent.ActStateKey,
                Ugen = localEvent.Ugen,
                Dgen = localEvent.Dgen,
            };
        }
    }
}
