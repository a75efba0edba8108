/*
 * Holds a string key and value grouped under a subtype.
 */
namespace Talteto.Models.Shared.Masterdata
{
    public class LookupEntry
    {
        public string SubType { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
