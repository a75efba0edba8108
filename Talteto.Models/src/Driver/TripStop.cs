/*
 * Groups one stop's distribution data, transaction stop and tasks, and inherits the nullable sync
 * state from SyncModel.
 */
using System.Collections.Generic;
using Talteto.Models.Driver.Abstract;

namespace Talteto.Models.Driver
{
    public class TripStop : SyncModel
    {
        public DistTripStop DistTripStop { get; set; }
        public TrxStop TrxStop { get; set; }
        /// <summary>
        /// Starts null, unlike the lists that are initialized elsewhere.
        /// </summary>
        public List<TrxStopTask> TrxStopTasks { get; set; }
    }
}
