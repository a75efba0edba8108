/*
 * One trip task, ordered by Seq and optionally linked to a stop task through TrxStopTaskId,
 * holding its questions and response.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TrxTripTask
    {
        public long? TrxTripTaskId { get; set; }
        public string TrxCfgTaskKey { get; set; }
        public string TrxCfgTaskType { get; set; }
        public string DisplayStateKey { get; set; }
        public long? TrxStopTaskId { get; set; }
        public bool IsRead { get; set; }
        public int Seq { get; set; }
        public bool Mandatory { get; set; }

        /// <summary>
        /// The questions list and Response both start non-null, so a new task needs no setup before
        /// use.
        /// </summary>
        public IList<TrxQuest> TrxQuests { get; set; } = new List<TrxQuest>();

        public Response Response { get; set; } = new Response();
    }
}
