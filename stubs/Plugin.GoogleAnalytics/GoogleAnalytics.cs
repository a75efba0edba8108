// Stand-in for Plugin.GoogleAnalytics (package not served here): nothing is sent anywhere; the
// tracker exists once InitTracker is called and keeps every hit (view or event) in memory, tagged
// with the tracking id configured at that time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.GoogleAnalytics
{
    public class Config
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
    }

    public class Hit
    {
        public string TrackingId { get; set; }
        public string Kind { get; set; } // "view" or "event"
        public string Category { get; set; } // the view name for a view
        public string Action { get; set; }
        public string Label { get; set; }
        public long? Value { get; set; }
        public DateTime TimeUtc { get; set; }
    }

    public class Tracker
    {
        readonly List<Hit> _hits = new List<Hit>();
        readonly string _trackingId;

        internal Tracker(string trackingId) => _trackingId = trackingId;

        public IReadOnlyList<Hit> Hits
        {
            get { lock (_hits) return _hits.ToList(); }
        }

        public void SendView(string view) => Record("view", view, null, null, null);

        public void SendEvent(string category, string action) => Record("event", category, action, null, null);

        public void SendEvent(string category, string action, string label) => Record("event", category, action, label, null);

        public void SendEvent(string category, string action, string label, long value) => Record("event", category, action, label, value);

        void Record(string kind, string category, string action, string label, long? value)
        {
            var hit = new Hit { TrackingId = _trackingId, Kind = kind, Category = category, Action = action, Label = label, Value = value, TimeUtc = DateTime.UtcNow };
            lock (_hits) _hits.Add(hit);
        }
    }

    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public Config Config { get; } = new Config();

        /// <summary>Null until InitTracker is called.</summary>
        public Tracker Tracker { get; private set; }

        public void InitTracker()
        {
            if (string.IsNullOrEmpty(Config.TrackingId))
                throw new InvalidOperationException("Config.TrackingId is not set");
            Tracker = new Tracker(Config.TrackingId);
        }
    }
}
