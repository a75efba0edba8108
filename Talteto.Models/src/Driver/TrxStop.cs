/*
 * Transaction stop with an id, a display state key and an interrupt list that starts empty.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TrxStop
    {
        public int TrxStopId { get; set; }
        public string DisplayStateKey { get; set; }
        public List<TrxStopInterrupt> TrxStopInterrupts { get; set; } = new List<TrxStopInterrupt>();
    }
}
