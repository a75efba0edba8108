// Stand-in for Microsoft.AppCenter.Analytics (package not served here): the service type handed
// to AppCenter.Start; events tracked are kept in memory (Events) instead of being sent.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        static readonly List<KeyValuePair<string, IDictionary<string, string>>> _events =
            new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static IReadOnlyList<KeyValuePair<string, IDictionary<string, string>>> Events
        {
            get { lock (_events) return _events.ToList(); }
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (_events) _events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
        }
    }
}
