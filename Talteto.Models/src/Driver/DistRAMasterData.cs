/*
 * Master data tree: DistRAMasterData holds DistRa entries, and each DistRa carries SubRa entries,
 * per-DistBc settings as DistBcRA, and VisualRa entries, each with its own key, description and
 * picture path.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class DistRAMasterData
    {
        /// <summary>
        /// Unlike the child lists in DistRa, this list has no initializer and stays null until
        /// assigned.
        /// </summary>
        public IList<DistRa> distRas { get; set; }
    }

    public class DistRa
    {
        public long? DistRaId { get; set; }
        public string DistRaKey { get; set; }
        public string DistRaPicturePath { get; set; }
        public string DistRaLongDescr { get; set; }
        public IList<SubRa> SubRas { get; set; } = new List<SubRa>();
        public IList<DistBcRA> DistBcs { get; set; } = new List<DistBcRA>();

        public IList<VisualRa> VisualRa { get; set; } = new List<VisualRa>();
    }


    /// <summary>
    /// Refers to its DistBc by the DistBcKey string rather than by an object; the two flags and
    /// FavLevel are nullable, so null has to be handled apart from false or zero.
    /// </summary>
    public class DistBcRA
    {
        public string DistBcKey { get; set; }
        public bool? ExplicitlyDeliverable { get; set; }
        public bool? ExplicitlyReturnable { get; set; }
        public int? FavLevel { get; set; }
    }

    public class SubRa
    {
        public long? SubRaId { get; set; }
        public string SubRaKey { get; set; }
        public string SubRaLongDescr { get; set; }
        public string SubRaPicturePath { get; set; }
    }

    public class VisualRa
    {
        public long? VisualRaId { get; set; }
        public string VisualRaKey { get; set; }
        public string PicturePath { get; set; }
        public string VisualRaLongDescr { get; set; }
        /// <summary>
        /// Kept separately from PicturePath above, and nothing in this class keeps the two values
        /// in step.
        /// </summary>
        public string VisualRaPicturePath { get; set; }
    }
}
