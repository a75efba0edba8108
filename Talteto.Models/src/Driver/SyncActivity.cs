/*
 * Tracks one sync task: an arbitrary payload object, its state, retry count and next retry time,
 * and the activities it depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talteto.Models.Driver
{
    public class SyncActivity
    {
        public string TaskName { get; set; }
        public Object SyncItem { get; set; } //Could be trx item, DistTripStop, etc.
        public DateTime SyncingDate { get; set; }
        public SyncActivityState SyncActivityState { get; set; }
        public IList<SyncActivity> DependentSyncActivities { get; set; } = new List<SyncActivity>();
        public bool IsInitialSync { get; set; }
        public int RetryAttempts { get; set; }
        public DateTime NextRetryAttempt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// True when the dependency list is empty or every entry is Complete; one entry in any
        /// other state makes it false.
        /// </summary>
        public bool DependenciesSatisfied
        {
            get
            {
                if (DependentSyncActivities.Count > 0)
                    return DependentSyncActivities.All(x => x.SyncActivityState == SyncActivityState.Complete);
                else
                    return true;
            }
        }
        /// <summary>
        /// Compared against local DateTime.Now, so the default MinValue lets a new activity go at
        /// once, while a retry set 30 seconds ahead gives +30s and stays false until that time
        /// passes.
        /// </summary>
        public bool CanBeSent
        {
            get
            {
                return (NextRetryAttempt - DateTime.Now <= TimeSpan.Zero);
            }
        }
    }
}
