/*
 * Converts local event data and business event lists between the backend service types and the
 * restaurant event models. Local events and their recurrence cycles convert in both directions,
 * and business events convert one way. A view conversion delegates to the event and cycle
 * conversions, which copy fields one for one. Each conversion with a null check returns null for
 * null input, so a missing part stays missing instead of throwing. Business events are built entry
 * by entry, and their related orders, trips and local events are deserialized from a loosely typed
 * map through Json.NET.
 */
using System.Linq;
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Restaurant.Events;

namespace Talteto.Shared.Mappings
{
    public static class EventMappingExtensions
    {
        /// <summary>
        /// Builds the model view from the backend view plus three lookup dictionaries supplied by
        /// the caller. The dictionaries are stored by reference, not copied, so later changes the
        /// caller makes to them show in the view. A null event or cycle inside the view gives a
        /// null property.
        /// </summary>
        public static ModelsInterface.LocalEventView ToLocalEventView(this BackendInterface.LocalEventView eventView,
            System.Collections.Generic.Dictionary<string, string> repeatDateUnits,
            System.Collections.Generic.Dictionary<string, string> localEventCategories,
            System.Collections.Generic.Dictionary<string, string> localEventClusters)
        {
            if (eventView == null)
            {
                return null;
            }

            return new ModelsInterface.LocalEventView
            {
                LocalEvent = eventView.LocalEvent.ToLocalEvent(),
                LocalEventCycle = eventView.LocalEventCycle.ToLocalEventCycle(),
                RepeatDateUnits = repeatDateUnits,
                LocalEventCategories = localEventCategories,
                LocalEventClusters = localEventClusters
            };
        }

        /// <summary>
        /// Only the event and cycle go back to the backend view; the three lookup dictionaries have
        /// no backend counterpart and are dropped.
        /// </summary>
        public static BackendInterface.LocalEventView ToLocalEventView(this ModelsInterface.LocalEventView eventView)
        {
            if (eventView == null)
            {
                return null;
            }

            return new BackendInterface.LocalEventView
            {
                LocalEvent = eventView.LocalEvent.ToLocalEvent(),
                LocalEventCycle = eventView.LocalEventCycle.ToLocalEventCycle()
            };
        }

        /// <summary>
        /// Copies every field one to one, as does the reverse mapping below, so a field added to
        /// either type must be added to both mappings to survive a round trip.
        /// </summary>
        public static ModelsInterface.LocalEvent ToLocalEvent(this BackendInterface.LocalEvent localEvent)
        {
            if (localEvent == null)
            {
                return null;
            }

            return new ModelsInterface.LocalEvent
            {
                ActStateKey = localEvent.ActStateKey,
                CategoryGrpKey = localEvent.CategoryGrpKey,
                ClusterGrpKey = localEvent.ClusterGrpKey,
                LongDescr = localEvent.LongDescr,
                ShortDescr = localEvent.ShortDescr,
                StateKey = localEvent.StateKey,
                Ugen = localEvent.Ugen,
                Dgen = localEvent.Dgen,
                EventEndDate = localEvent.EventEndDate,
                EventStartDate = localEvent.EventStartDate,
                LocalEventId = localEvent.LocalEventId,
                RecurringEventSw = localEvent.RecurringEventSw,
                RevenueImpactPercentage = localEvent.RevenueImpactPercentage,
                Version = localEvent.Version
            };
        }

        public static BackendInterface.LocalEvent ToLocalEvent(this ModelsInterface.LocalEvent localEvent)
        {
            if (localEvent == null)
            {
                return null;
            }

            return new BackendInterface.LocalEvent
            {
                ActStateKey = localEvent.ActStateKey,
                CategoryGrpKey = localEvent.CategoryGrpKey,
                ClusterGrpKey = localEvent.ClusterGrpKey,
                LongDescr = localEvent.LongDescr,
                ShortDescr = localEvent.ShortDescr,
                StateKey = localEvent.StateKey,
                Ugen = localEvent.Ugen,
                Dgen = localEvent.Dgen,
                EventEndDate = localEvent.EventEndDate,
                EventStartDate = localEvent.EventStartDate,
                LocalEventId = localEvent.LocalEventId,
                RecurringEventSw = localEvent.RecurringEventSw,
                RevenueImpactPercentage = localEvent.RevenueImpactPercentage,
                Version = localEvent.Version
            };
        }

        /// <summary>
        /// Copies the recurrence fields unchanged; nothing checks that Ends, EndsAfterXTimes and
        /// EndsOn agree, so whatever combination the source holds reaches the target.
        /// </summary>
        public static ModelsInterface.LocalEventCycle ToLocalEventCycle(this BackendInterface.LocalEventCycle cycle)
        {
            if (cycle == null)
            {
                return null;
            }

            return new ModelsInterface.LocalEventCycle
            {
                Ends = cycle.Ends,
                EndsAfterXTimes = cycle.EndsAfterXTimes,
                EndsOn = cycle.EndsOn,
                LocalEventCylceId = cycle.LocalEventCylceId,
                RepeatDateUnit = cycle.RepeatDateUnit,
                RepeatEvery = cycle.RepeatEvery
            };
        }

        public static BackendInterface.LocalEventCycle ToLocalEventCycle(this ModelsInterface.LocalEventCycle cycle)
        {
            if (cycle == null)
            {
                return null;
            }

            return new BackendInterface.LocalEventCycle
            {
                Ends = cycle.Ends,
                EndsAfterXTimes = cycle.EndsAfterXTimes,
                EndsOn = cycle.EndsOn,
                LocalEventCylceId = cycle.LocalEventCylceId,
                RepeatDateUnit = cycle.RepeatDateUnit,
                RepeatEvery = cycle.RepeatEvery
            };
        }

        /// <summary>
        /// The event type string is read by name (ORDERMOMENT, DELIVERYMOMENT ...); an unknown
        /// type becomes OTHER. The orders, trips and local events come from the loosely typed
        /// BusinessObjects map under the keys custords, custtrips and localevents.
        /// </summary>
        public static System.Collections.Generic.List<ModelsInterface.BusinessEvent> ToBusinessEventList(this BackendInterface.BusinessEventList list)
        {
            // Output order follows the source collection; a null BusiEvents or a null BusiEvent
            // collection gives an empty list rather than null.
            var events = new System.Collections.Generic.List<ModelsInterface.BusinessEvent>();
            foreach (var ev in list.BusiEvents?.BusiEvent ?? new System.Collections.ObjectModel.ObservableCollection<BackendInterface.BusinessEvent>())
            {
                events.Add(new ModelsInterface.BusinessEvent
                {
                    Dates = new ModelsInterface.DateModel { StartDate = ev.StartDate, EndDate = ev.EndDate },
                    EventDate = ev.EventDate,
                    Type = System.Enum.TryParse(ev.EventType, true, out Talteto.Models.Enums.EventType type) ? type : Talteto.Models.Enums.EventType.OTHER,
                    ShortDescription = ev.ShortDescr,
                    Custords = BusinessObjects<ModelsInterface.EventCustOrder>(ev, "custords"),
                    Custtrips = BusinessObjects<ModelsInterface.CustTrip>(ev, "custtrips"),
                    Localevents = BusinessObjects<ModelsInterface.LocalEvent>(ev, "localevents"),
                    UserGenerated = ev.UserGen,
                    DateGenerated = ev.DateGen
                });
            }
            return events;
        }

        /// <summary>
        /// Finds the map value whose key equals the given key ignoring case, so "CustOrds" matches
        /// "custords". It then round-trips that value through a Json.NET token to turn the untyped
        /// object into a typed List&lt;T&gt;.
        /// </summary>
        static System.Collections.Generic.List<T> BusinessObjects<T>(BackendInterface.BusinessEvent ev, string key)
        {
            // With a null map the null-conditional makes the whole lookup null; if several keys
            // differ only in case, the first match wins.
            var value = ev.BusinessObjects?.FirstOrDefault(x => string.Equals(x.Key, key, System.StringComparison.OrdinalIgnoreCase)).Value;
            // The value must serialize to a JSON array whose items fit T; a value of another shape
            // makes ToObject throw rather than return an empty list.
            return value == null
                ? new System.Collections.Generic.List<T>()
                : Newtonsoft.Json.Linq.JToken.FromObject(value).ToObject<System.Collections.Generic.List<T>>();
        }
    }
}
