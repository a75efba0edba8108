/*
 * One selectable value of an answer set, with an id, a key, and short and long descriptions.
 */
namespace Talteto.Models.Driver
{
    public class TrxCfgAnswerSetVal
    {
        public int TrxCfgAnswerSetValId { get; set; }
        public string TrxCfgAnswerSetValKey { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
    }
}
