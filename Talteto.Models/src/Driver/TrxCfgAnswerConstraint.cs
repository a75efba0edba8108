/*
 * Describes one rule on an answer, with nullable numeric bounds, a text value, a severity and a
 * message.
 */
namespace Talteto.Models.Driver
{
    public class TrxCfgAnswerConstraint
    {
        public int TrxCfgAnswerConstraintId { get; set; }
        public string TrxCfgAnswerConstraintKey { get; set; }
        public string ShortDescr { get; set; }
        public string LongDescr { get; set; }
        public string ValType { get; set; }
        /// <summary>
        /// Both bounds are nullable, so an unset bound stays null rather than 0.
        /// </summary>
        public double? LowerNumVal { get; set; }
        public double? UpperNumVal { get; set; }
        public string CharVal { get; set; }
        public string SeverityLevel { get; set; }
        public string ConstraintMessage { get; set; }
        public bool? PositivResultSw { get; set; }
    }
}
