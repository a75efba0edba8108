/*
 * Declares analytics tracking with an Init taking a tracking id, page tracking, and event tracking
 * in three overloads that add an optional label and integer value.
 */
namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// Interface analytics tracking
    /// </summary>
    public interface ITrackerService
    {
        void Init(string trackingId);
        void TrackPage(string page);
        void TrackEvent(string category, string action);
        void TrackEvent(string category, string action, string label);
        void TrackEvent(string category, string action, string label, int value);
    }
}
