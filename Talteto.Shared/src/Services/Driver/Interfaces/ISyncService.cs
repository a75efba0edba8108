/*
 * Declares a queue of SyncActivity items exposed as a settable observable collection, with Start,
 * Stop and Restart control and an event carrying ActivitySyncEventArgs when a syncing activity
 * updates; resetAttempts defaults to true.
 */
using Talteto.Models.Driver;
using Talteto.Shared.Arguments;
using System;
using System.Collections.ObjectModel;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface ISyncService
    {
        ObservableCollection<SyncActivity> SyncQueue { get; set; }

        void AddNewSyncItem(SyncActivity activity);

        event EventHandler<ActivitySyncEventArgs> OnSyncingActivityUpdated;

        void Start();

        void Stop();

        void Restart(bool resetAttempts = true);
    }
}
