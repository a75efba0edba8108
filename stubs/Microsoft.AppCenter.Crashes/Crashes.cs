// Stand-in for Microsoft.AppCenter.Crashes (package not served here): the service type handed to
// AppCenter.Start; errors tracked are kept in memory (Errors) with their properties and the user
// id set at the time, instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public class TrackedError
    {
        public Exception Exception { get; set; }
        public IDictionary<string, string> Properties { get; set; }
        public string UserId { get; set; }
        public DateTime TimeUtc { get; set; }
    }

    public static class Crashes
    {
        static readonly List<TrackedError> _errors = new List<TrackedError>();

        public static IReadOnlyList<TrackedError> Errors
        {
            get { lock (_errors) return _errors.ToList(); }
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var error = new TrackedError
            {
                Exception = exception,
                Properties = properties == null ? null : new Dictionary<string, string>(properties),
                UserId = AppCenter.UserId,
                TimeUtc = DateTime.UtcNow
            };
            lock (_errors) _errors.Add(error);
        }
    }
}
