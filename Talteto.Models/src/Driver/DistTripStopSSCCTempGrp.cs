/*
 * Groups SSCC entries under a TempGrpKey and description; the list starts empty.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistTripStopSSCCTempGrp
    {
        public string TempGrpKey { get; set; }

        public string LongDescr { get; set; }

        public List<SSCC> SSCCs { get; set; } = new List<SSCC>();
    }
}
