/*
 * Describes one question: its key, texts, answer type, order by Seq and answer unit, plus the
 * constraints and set values for answers.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TrxQuest
    {
        public int TrxQuestId { get; set; }
        public string TrxCfgQuestKey { get; set; }
        public string LongDescr { get; set; }
        public string ShortDescr { get; set; }
        public string AnswerType { get; set; }
        public int Seq { get; set; }
        /// <summary>
        /// Both lists here start null, unlike the collections initialized in the other models.
        /// </summary>
        public List<TrxCfgAnswerConstraint> TrxCfgAnswerConstraints { get; set; }
        public string TrxCfgAnswerSet { get; set; }
        public List<TrxCfgAnswerSetVal> TrxCfgAnswerSetVals { get; set; }
        public string AnswerUom { get; set; }
    }
}
