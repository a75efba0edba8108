/*
 * Bundles a local event and its repeat cycle with key-to-text lookup tables for repeat units,
 * categories and clusters.
 */
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Events
{
    public class LocalEventView
    {
        public LocalEvent LocalEvent { get; set; }
        public LocalEventCycle LocalEventCycle { get; set; }
        public Dictionary<string, string> RepeatDateUnits { get; set; }
        public IDictionary<string, string> LocalEventCategories { get; set; }
        public IDictionary<string, string> LocalEventClusters { get; set; }
    }
}
