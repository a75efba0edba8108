/*
 * Summary section mapping heading keys to lists of text lines, kept as ordered pairs so a key may
 * repeat.
 */
using Talteto.Shared.ViewModels.Interfaces;
using System.Collections.Generic;

namespace Talteto.Shared.ViewModels
{
    public class GroupedTripSummaryViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public IList<KeyValuePair<string, List<string>>> Items { get; set; } = new List<KeyValuePair<string, List<string>>>();
    }
}
