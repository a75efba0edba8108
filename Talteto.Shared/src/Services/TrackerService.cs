/*
 * Sends page views and events to Google Analytics through the plugin's tracker. Init sets the
 * tracking id, application id, name and version, and initialises the tracker that the Track
 * methods use, so it is called first. Every call swallows all exceptions, so analytics failures
 * never reach the caller.
 */
using Talteto.Shared.Services.Interfaces;
using Plugin.GoogleAnalytics;
using Xamarin.Essentials;

namespace Talteto.Shared.Services
{
    public class TrackerService : ITrackerService
    {
        public void Init(string trackingId)
        {
            try
            {
                GoogleAnalytics.Current.Config.TrackingId = trackingId;
                GoogleAnalytics.Current.Config.AppId = "com.talteto.elrovo";
                GoogleAnalytics.Current.Config.AppName = "TALTETO Connect App";
                // The reported version is the installed app's version string from
                // Xamarin.Essentials.
                GoogleAnalytics.Current.Config.AppVersion = AppInfo.VersionString;
                GoogleAnalytics.Current.InitTracker();
            }
            catch
            {
                //ignore...
            }
        }

        public void TrackPage(string page)
        {
            try
            {
                GoogleAnalytics.Current.Tracker.SendView(page);
            }
            catch
            {
                //ignore...
            }
        }

        /// <summary>
        /// The TrackEvent overloads differ only in also passing a label, and then an integer value,
        /// to SendEvent.
        /// </summary>
        public void TrackEvent(string category, string action)
        {
            try
            {
                GoogleAnalytics.Current.Tracker.SendEvent(category, action);
            }
            catch
            {
                //ignore...
            }
        }

        public void TrackEvent(string category, string action, string label)
        {
            try
            {
                GoogleAnalytics.Current.Tracker.SendEvent(category, action, label);
            }
            catch
            {
                //ignore...
            }
        }

        public void TrackEvent(string category, string action, string label, int value)
        {
            try
            {
                GoogleAnalytics.Current.Tracker.SendEvent(category, action, label, value);
            }
            catch
            {
                //ignore...
            }
        }
    }
}
