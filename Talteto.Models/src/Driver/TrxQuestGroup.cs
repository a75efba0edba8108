/*
 * Orders a group of questions by Seq and holds them in TrxQuests, which starts null until it is
 * set.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TrxQuestGroup
    {
        public int TrxCfgQuestGrpId { get; set; }
        public string TrxCfgQuestKey { get; set; }
        public string LongDescr { get; set; }
        public string ShortDescr { get; set; }
        public int Seq { get; set; }
        public List<TrxQuest> TrxQuests { get; set; }
    }
}
