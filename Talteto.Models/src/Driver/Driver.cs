/*
 * Driver record with nullable ids, names, description, an IntOrExt string, a user key and id, an
 * embedded DistEmpl, a ForwDistBusp and a home DC key held as a plain string.
 */
using System;

namespace Talteto.Models.Driver
{
    public class Driver
    {
        public long? DriverId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string LongDescr { get; set; }

        public string IntOrExt { get; set; }

        public string UserKey { get; set; }

        public int? UserId { get; set; }

        public DistEmpl DistEmpl { get; set; }

        public DistBusp ForwDistBusp { get; set; }

        public String HomeDCKey { get; set; }
    }
}
