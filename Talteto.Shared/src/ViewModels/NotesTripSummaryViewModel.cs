/*
 * Summary section listing driver notes under a title; the list starts empty and raises no change
 * notifications.
 */
using Talteto.Shared.ViewModels.Interfaces;
using System.Collections.Generic;

namespace Talteto.Shared.ViewModels
{
    public class NotesTripSummaryViewModel : IDeliverySummaryViewModel
    {
        public string Title { get; set; } = string.Empty;
        public IList<DriverNoteViewModel> Items { get; set; } = new List<DriverNoteViewModel>();
    }
}
