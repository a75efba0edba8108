/*
 * Declares a view model that exposes only a settable Title string.
 */
namespace Talteto.Shared.ViewModels.Interfaces
{
    public interface IDeliverySummaryViewModel
    {
        string Title { get; set; }
    }
}
