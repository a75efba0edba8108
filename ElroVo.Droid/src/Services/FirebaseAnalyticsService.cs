/*
 * Records analytics calls in memory. Every LogEvent overload ends in the dictionary form, which
 * stores the event id with its own copy of the parameters under a lock on the list. The user id
 * and the two user properties are simply overwritten on each set.
 */
using System.Collections.Generic;
using System.Linq;
using Talteto.Shared.Services.Shared.Interfaces;

namespace ElroVo.Droid.Services
{
    /// <summary>
    /// Analytics on the headless host: there is no Firebase, so the events and user properties are
    /// kept in memory (Events, UserId, UserProperties) instead of being sent.
    /// </summary>
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        private readonly List<KeyValuePair<string, IDictionary<string, string>>> _events = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public IReadOnlyList<KeyValuePair<string, IDictionary<string, string>>> Events
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // keep logging.
            get { lock (_events) return _events.ToList(); }
        }

        public string UserId { get; private set; }

        public IDictionary<string, string> UserProperties { get; } = new Dictionary<string, string>();

        public void LogEvent(string eventId) => LogEvent(eventId, new Dictionary<string, string>());

        /// <summary>
        /// paramName must not be null, because a null key makes the dictionary initializer throw.
        /// </summary>
        public void LogEvent(string eventId, string paramName, string value) =>
            LogEvent(eventId, new Dictionary<string, string> { [paramName] = value });

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            // A null parameter set is stored as an empty dictionary. The copy means later changes
            // to the caller's dictionary do not alter the recorded event.
            lock (_events) _events.Add(new KeyValuePair<string, IDictionary<string, string>>(eventId, new Dictionary<string, string>(parameters ?? new Dictionary<string, string>())));
        }

        public void SetUserId(string userId) => UserId = userId;

        public void SetUserProperties(string busp, string country)
        {
            // Repeated calls overwrite these two keys rather than adding entries.
            UserProperties["busp"] = busp;
            UserProperties["country"] = country;
        }
    }
}
