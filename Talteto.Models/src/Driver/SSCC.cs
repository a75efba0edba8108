/*
 * An SSCC key with its display state and an exchange key list that starts null.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class SSCC
    {
        public string SSCCKey { get; set; }

        public List<string> ExchangeSSCCKeys { get; set; }

        public string DisplayStateKey { get; set; }
    }
}
