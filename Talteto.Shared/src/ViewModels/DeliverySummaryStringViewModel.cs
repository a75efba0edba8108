/*
 * Summary section made of a title, a subtitle and a plain list of text lines, all starting empty.
 */
using System.Collections.Generic;
using Talteto.Shared.ViewModels.Interfaces;

namespace Talteto.Shared.ViewModels
{
    public class DeliverySummaryStringViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public string Subtitle { get; set; } = string.Empty;
        public IList<string> Items { get; set; } = new List<string>();
    }
}
