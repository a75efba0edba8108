/*
 * One task of a stop, ordered by Seq, with mandatory and read flags. Response starts as a new
 * instance rather than null.
 */
namespace Talteto.Models.Driver
{
    public class TrxStopTask
    {
        public int TrxStopTaskId { get; set; }
        public string TrxCfgTaskKey { get; set; }
        public string TrxCfgTaskType { get; set; }
        public string DisplayStateKey { get; set; }
        public int Seq { get; set; }
        public bool Mandatory { get; set; }

        public bool IsRead { get; set; }
        public Response Response { get; set; } = new Response();
    }
}
