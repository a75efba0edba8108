using System;
using Newtonsoft.Json;

namespace Talteto.Models.Driver
{
    /// <summary>
    /// Internal model for handling trip stop interrupt tasks
    /// </summary>
    public class TrxStopInterrupt
    {
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Null while the interrupt is still running; StartDate is always set.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public TrxSignature TrxSignature { get; set; }
    }
}
