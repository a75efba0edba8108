/*
 * A proposed delay with a nullable id, a key and a number of minutes.
 */
namespace Talteto.Models.Driver
{
    public class DelayProposal
    {
        public long? DelayProposalId { get; set; }
        public string DelayProposalKey { get; set; }
        public int? DelayMinutes { get; set; }
    }
}
