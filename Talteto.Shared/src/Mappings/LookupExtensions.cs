/*
 * Converts the backend lookup lists into a table from lookup name to its entries, turning each
 * backend lookup into a shared entry.
 */
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Shared.Masterdata;

namespace Talteto.Shared.Mappings
{
    public static class LookupExtensions
    {
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<ModelsInterface.LookupEntry>> ToLookupTable(this BackendInterface.LookupList lookupList)
        {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<ModelsInterface.LookupEntry>> result = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<ModelsInterface.LookupEntry>>();

            // Every source key becomes a key of the result with its entries in source order; an
            // empty collection still gives a key with an empty list.
            foreach(System.Collections.Generic.KeyValuePair<string, System.Collections.ObjectModel.ObservableCollection<BackendInterface.Lookup>> pairs in lookupList.StableObjects)
            {
                System.Collections.Generic.List<ModelsInterface.LookupEntry> lookupList2 = new System.Collections.Generic.List<ModelsInterface.LookupEntry>();

                foreach(var item in pairs.Value)
                {
                    lookupList2.Add(item.ToLookupEntry());
                }

                result.Add(pairs.Key, lookupList2);
            }

            return result;
        }

        public static ModelsInterface.LookupEntry ToLookupEntry(this BackendInterface.Lookup lookup)
        {
            // A null SubType becomes an empty string so consumers can compare or group by it
            // without a null check; Key and Value are copied as they are.
            return new ModelsInterface.LookupEntry() { Key = lookup.Key, SubType = lookup.SubType ?? string.Empty, Value = lookup.Value };
        }
    }
}
