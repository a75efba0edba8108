/*
 * Groups static content overviews into a news stream keyed by month, converting each overview into
 * a content item with ToStaticContentItem.
 */
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Shared.StaticContent;

namespace Talteto.Shared.Mappings
{
    public static class NewsStreamExtensions
    {
        public static System.Collections.Generic.Dictionary<System.DateTime, System.Collections.Generic.List<ModelsInterface.StaticContentItem>> ToNewsStream(this System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<BackendInterface.StaticContentOverview>> staticContentOverviewList)
        {
            System.Collections.Generic.Dictionary<System.DateTime, System.Collections.Generic.List<ModelsInterface.StaticContentItem>> result = new System.Collections.Generic.Dictionary<System.DateTime, System.Collections.Generic.List<ModelsInterface.StaticContentItem>>();

            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.ObjectModel.ObservableCollection<BackendInterface.StaticContentOverview>> pairs in staticContentOverviewList)
            {
                // Keys are expected as year and month, such as "2024.03". Appending ".01" gives
                // "2024.03.01", which parses exactly with the invariant culture to midnight on the
                // first of that month. A key that does not fit the pattern is skipped silently
                // together with all its items.
                if (System.DateTime.TryParseExact($"{pairs.Key}.01", "yyyy.MM.dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out System.DateTime mergedDatetime))
                {
                    System.Collections.Generic.List<ModelsInterface.StaticContentItem> staticContentItemList = new System.Collections.Generic.List<ModelsInterface.StaticContentItem>();

                    foreach (var staticContentOverview in pairs.Value)
                    {
                        staticContentItemList.Add(staticContentOverview.ToStaticContentItem());
                    }

                    // The result is a Dictionary, which makes no ordering promise, so callers that
                    // show the months as a timeline must sort the keys themselves.
                    result.Add(mergedDatetime, staticContentItemList);
                }
            }

            return result;
        }
    }
}
