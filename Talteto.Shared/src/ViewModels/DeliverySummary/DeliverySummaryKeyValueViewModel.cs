/*
 * Summary section of a title and ordered text key/value pairs, both starting empty rather than
 * null.
 */
using Talteto.Shared.ViewModels.Interfaces;
using System.Collections.Generic;

namespace Talteto.Shared.ViewModels.DeliverySummary
{
    public class DeliverySummaryKeyValueViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public IList<KeyValuePair<string, string>> Items { get; set; } = new List<KeyValuePair<string, string>>();
    }
}
