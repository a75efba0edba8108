/*
 * Country record with a nullable numeric key, an ISO code key and a long description.
 */
namespace Talteto.Models.Driver
{
    public class Country
    {
        public long? CountryKey { get; set; }
        public string ISOCodeKey { get; set; }
        public string LongDescr { get; set; }
    }
}
