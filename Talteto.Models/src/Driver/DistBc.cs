/*
 * Keyed record whose FullName turns id 12 and description "North" into "DC 12 - North".
 */
namespace Talteto.Models.Driver
{
    public class DistBc
    {
        public long DistBcId { get; set; }

        public string DistBcKey { get; set; }

        public string LongDescr { get; set; }

        public string FullName => $"DC {DistBcId} - {LongDescr}";
    }
}
