/*
 * Bundles delay proposals, stop delay reasons and punctuality ranges; each list starts empty, so a
 * fresh instance can be enumerated without null checks.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DelayMasterData
    {
        public IList<DelayProposal> DelayProposals { get; set; } = new List<DelayProposal>();
        public IList<DelayReason> DelayStopReasons { get; set; } = new List<DelayReason>();
        public IList<DelayPunctualityRange> DelayPunctualityRanges { get; set; } = new List<DelayPunctualityRange>();
    }
}
