/*
 * Event arguments carrying a sync activity's task name, date and state. The second constructor
 * copies these three values from a SyncActivity.
 */
using Talteto.Models.Driver;
using System;

namespace Talteto.Shared.Arguments
{
    public class ActivitySyncEventArgs : EventArgs
    {
        public ActivitySyncEventArgs() { }
        /// <summary>
        /// A null activity throws NullReferenceException, since it is dereferenced without a check.
        /// </summary>
        public ActivitySyncEventArgs(SyncActivity activity)
        {
            TaskName = activity.TaskName;
            Date = activity.SyncingDate;
            State = activity.SyncActivityState;
        }
        public string TaskName { get; set; }
        public DateTime Date { get; set; }
        public SyncActivityState State { get; set; }
    }
}
