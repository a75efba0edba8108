/*
 * Trailer lookup record with keys, descriptions and a license plate.
 */
using System;
using System.Linq;

namespace Talteto.Models.Driver
{
    public class Trailer
    {
        public string DcKey { get; set; }

        public string LdeKey { get; set; }

        public long? DistId { get; set; }

        public string AKey { get; set; }

        public string LongDescr { get; set; }

        public string ShortDescr { get; set; }

        public string LicensePlate { get; set; }
        /// <summary>
        /// Returns the last dot-separated part of AKey: "A.B.C" gives "C", a key without dots comes
        /// back whole, and a null AKey throws.
        /// </summary>
        public string XKey => AKey.Split('.').Last();
    }
}
