/*
 * Keeps a persisted queue of trip results, stop results, note images and delay changes that must
 * reach the backend, and retries failed sends on a growing back-off. The queue is restored from
 * the Barrel file cache at construction and saved after each add and each send attempt.
 * SetNextRetryTimer schedules the earliest due item and BackOffRetry processes it and schedules
 * again, forming a chain, while ProcessAllSyncItems sends every pending item in one pass. A static
 * flag lets only one ProcessSyncItem run at a time, and most state changes go through
 * RaiseSyncEvent, which updates the cached allocated trip before OnSyncingActivityUpdated fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Arguments;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using FormsToolkit;
using MonkeyCache.FileStore;
using DelayRequest = Talteto.Backend.Driver.DelayRequest;

namespace Talteto.Shared.Services.Driver
{
    [Obsolete("Replaced with PeriodicSyncService!")]
    public class SyncService
    {
        readonly TransportClient _transportClient;
        readonly IConnectivityService _connectivityService;
        readonly IErrorReportingService _errorReportingService;
        readonly ILocalOperationsService _localOperationsService;
        readonly IAllocationTripService _allocationTripService;

        /// <summary>
        /// Raised on each state change, including the early return for unmet dependencies, which
        /// skips the cache update that RaiseSyncEvent does.
        /// </summary>
        public event EventHandler<ActivitySyncEventArgs> OnSyncingActivityUpdated;

        /// <summary>
        /// One source for every scheduled retry; once ClearRetryTimer cancels it, it cannot be
        /// reset, so continuations this instance schedules later never run.
        /// </summary>
        private readonly CancellationTokenSource RetryCancelToken = new CancellationTokenSource();

        /// <summary>
        /// Static, so one flag guards ProcessSyncItem across all SyncService instances.
        /// </summary>
        static bool processing = false;
        /// <summary>
        /// Serialises only the cache write in SaveSyncQueue; changes to SyncQueue itself are not
        /// under this lock.
        /// </summary>
        static readonly object syncQueueLock = new object();
        public ObservableCollection<SyncActivity> SyncQueue { get; set; } = new ObservableCollection<SyncActivity>();

        private string activitySyncKey => "activity-sync";

        public SyncService(IErrorReportingService errorReportingService,
            IConnectivityService connectivityService,
            TransportClient transportClient,
            ILocalOperationsService localOperationsService,
            IAllocationTripService allocationTripService)
        {
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;
            _localOperationsService = localOperationsService;
            _allocationTripService = allocationTripService;

            // Items saved while Syncing are turned into Failed because ProcessSyncItem skips any
            // activity already in Syncing, so without this they would never be sent again.
            if (Barrel.Current.Exists(activitySyncKey))
            {
                SyncQueue = Barrel.Current.Get<ObservableCollection<SyncActivity>>(key: activitySyncKey);

                if (SyncQueue == null)
                {
                    SyncQueue = new ObservableCollection<SyncActivity>();
                    errorReportingService.ReportError(new Exception("Sync queue is saving null data"));
                }

                foreach (var item in SyncQueue.Where(x => x.SyncActivityState == SyncActivityState.Syncing))
                {
                    item.SyncActivityState = SyncActivityState.Failed;
                }
            }

            // Scheduling starts after authentication, since ProcessSyncItem sends nothing while
            // AuthToken or ContextToken is null.
            MessagingService.Current.Subscribe("HasBeenAuthenticated", (service) =>
            {
                SetNextRetryTimer();
            });
        }

        /// <summary>
        /// Picks the eligible item with the earliest NextRetryAttempt (not Complete, fewer than 10
        /// attempts, dependencies satisfied) and schedules BackOffRetry for it; an overdue time
        /// gives a zero delay. Each call adds another pending delay without replacing earlier ones.
        /// </summary>
        void SetNextRetryTimer()
        {
            if (SyncQueue.Count == 0) return;

            //Possible bug: if 0 attempts it may occur before timeout, but the timer won't account for failed attempts

            var nextRetry = SyncQueue.OrderBy(d => d.NextRetryAttempt).FirstOrDefault(x => x.SyncActivityState != SyncActivityState.Complete && x.RetryAttempts < 10 && x.DependenciesSatisfied);

            if (nextRetry != null)
            {
                var timespan = nextRetry.NextRetryAttempt - DateTime.Now;
                Task.Delay(timespan <= TimeSpan.Zero ? new TimeSpan(0) : timespan)
                    .ContinueWith(async (t, o) => { BackOffRetry(nextRetry); }, null, RetryCancelToken.Token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Processes one item and schedules the next, so each firing continues the chain while
        /// eligible items remain.
        /// </summary>
        public async Task BackOffRetry(SyncActivity activity)
        {
            await ProcessSyncItem(activity);
            SetNextRetryTimer();
        }

        /// <summary>
        /// The item is saved before scheduling so it survives a restart even if the timer never
        /// fires.
        /// </summary>
        public void AddNewSyncItem(SyncActivity activity)
        {
            SyncQueue.Add(activity);
            SaveSyncQueue();
            SetNextRetryTimer();
        }

        /// <summary>
        /// Works on a snapshot so items added during the awaits do not change the loop. Unlike
        /// SetNextRetryTimer, this pass ignores NextRetryAttempt and sends items whose retry time
        /// has not yet come.
        /// </summary>
        public async Task ProcessAllSyncItems()
        {
            var tasksToSync = SyncQueue.Where(x => x.SyncActivityState != SyncActivityState.Complete && x.RetryAttempts < 10).ToList();

            foreach (var item in tasksToSync)
            {
                await ProcessSyncItem(item);
            }
            SetNextRetryTimer();
        }

        /// <summary>
        /// Returns at once while another call holds the processing flag; the finally block clears
        /// it on every exit path, including the early return below.
        /// </summary>
        public async Task ProcessSyncItem(SyncActivity activity)
        {
            if (processing) return;
            processing = true;

            try
            {
                // Unmet dependencies mark the item Unsynced and stop here without counting an
                // attempt or saving the queue.
                if (!activity.DependenciesSatisfied)
                {
                    activity.SyncActivityState = SyncActivityState.Unsynced;
                    OnSyncingActivityUpdated?.Invoke(this, new ActivitySyncEventArgs(activity));
                    return;
                } //if any parent task hasn't yet synced completely > halt
                else if (!activity.IsInitialSync) // if dependencies have sync'ed then raise a new event informing others to update stuff
                {
                    // Runs once per activity, the first time its dependencies are met, so
                    // listeners and the cached trip see Unsynced before the send starts.
                    activity.SyncActivityState = SyncActivityState.Unsynced;
                    activity.IsInitialSync = true;

                    RaiseSyncEvent(activity);
                }

                bool success = false;
                // Nothing is sent and no attempt is counted when offline, when either token is
                // missing, when no queued item is incomplete, or when this activity is already
                // Syncing.
                if (_connectivityService.IsConnected && Settings.AuthToken != null && Settings.ContextToken != null && SyncQueue.Any(x => x.SyncActivityState != SyncActivityState.Complete) && activity != null && activity.SyncItem != null && activity.SyncActivityState != SyncActivityState.Syncing)
                {
                    try
                    {
                        activity.SyncActivityState = SyncActivityState.Syncing;
                        activity.SyncingDate = DateTime.Now;
                        RaiseSyncEvent(activity);

                        // Stays 0 when the item matches no case below, and 0 counts as failure at
                        // the success check.
                        int status = 0;

                        switch (activity.SyncItem) //SyncTask, add conditional statements for ext. items
                        {
                            case TripResultWrapper task: status = (await _transportClient.TripResults_PostDistTripTask_1Async(task)).StatusCode; break;
                            case TripStopResult stop: status = (await _transportClient.TripResults_PostDistTripTask_2Async(stop)).StatusCode; break;
                            case TripStopNoteImageResult note:
                                var noteData = new NoteImageData { Base64Image = note.Base64Image, Extension = note.Extension, NoteRefUuid = note.NoteRefUuid, Description = note.Description };
                                status = (await _transportClient.NoteImage_TrxNoteImageAsync(noteData, note.ToNotesObjType(), note.ObjId)).StatusCode; break;

                            // The delay cases are tried in order: a positive EventId not being
                            // deleted is sent as an edit, one being deleted as a delete; a SUCCESS
                            // reply refreshes the affected local stops and sends DelayChanged.
                            case DelayUpdateRequestWrapper request when request.DistTripStop.DelayEvent.EventId != null && request.DistTripStop.DelayEvent.EventId.Value > 0 && !request.DistTripStop.DelayEvent.IsDeleting:
                                var editResponse = await _transportClient.Delays_PutDelayEventAsync(request, request.DistTripStop.DelayEvent.EventId.GetValueOrDefault());
                                status = editResponse.StatusCode;
                                if (editResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    //Apply the changes to the matching tripstops.
                                    var stopsAffected = editResponse?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(stopsAffected.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());
                                    MessagingService.Current.SendMessage("DelayChanged");
                                }; break; // edit
                            case DelayUpdateRequestWrapper request when request.DistTripStop.DelayEvent.EventId != null && request.DistTripStop.DelayEvent.EventId.Value > 0 && request.DistTripStop.DelayEvent.IsDeleting:
                                var deleteResponse =  await _transportClient.Delays_DeleteDelayEventAsync(request, request.DistTripStop.DelayEvent.EventId.GetValueOrDefault());
                                status = deleteResponse.StatusCode;
                                if (deleteResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    //Apply the changes to the matching tripstops.
                                    var stopsAffected = deleteResponse?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(stopsAffected.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());
                                    MessagingService.Current.SendMessage("DelayChanged");
                                }; break; //delete
                            // A plain DelayRequest creates a new delay event; on SUCCESS the
                            // returned stops are applied locally as for an edit.
                            case DelayRequest request:
                                var newDelayResponse = await _transportClient.Delays_PostDelayEventAsync(request);
                                status = newDelayResponse.StatusCode;

                                //Note: Sometimes this has already been applied in the delay screen, but it's fine to do it again
                                if (newDelayResponse?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    //Apply the changes to the matching tripstops.
                                    var stopsAffected = newDelayResponse?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(stopsAffected.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());
                                    MessagingService.Current.SendMessage("DelayChanged");
                                }; break;
                        }

                        // Only 2xx counts: 204 succeeds while 0, 302 or 500 fail, and a thrown
                        // exception also leaves the item Failed.
                        success = status >= 200 && status <= 299;
                        activity.SyncActivityState = success ? SyncActivityState.Complete : SyncActivityState.Failed;
                    }
                    catch (Exception ex)
                    {
                        activity.SyncActivityState = SyncActivityState.Failed;
                        _errorReportingService.ReportError(ex);
                    }

                    // Example: a first failure moves the count from 0 to 1, so the item is next
                    // due 30 seconds later; the third failure (2 to 3) waits 5 minutes. Success
                    // resets the count and sets NextRetryAttempt to DateTime.MinValue.
                    activity.RetryAttempts = success ? 0 : activity.RetryAttempts + 1;
                    //Possible bug: if 0 attempts it may occur before timeout, but the timer won't account for failed attempts
                    activity.NextRetryAttempt = success ? DateTime.MinValue : DateTime.Now + GetTimeSpanForRetryAttempt(activity.RetryAttempts);

                    // Saved before the event so the persisted state matches what listeners are
                    // told.
                    SaveSyncQueue();
                    RaiseSyncEvent(activity);
                }
            }
            finally
            {
                processing = false;
            }
        }

        /// <summary>
        /// The entry is emptied first and written again only when the queue has items, so an empty
        /// queue leaves no entry and the constructor then starts empty. A cache failure is
        /// reported, and callers keep the in-memory queue.
        /// </summary>
        void SaveSyncQueue()
        {
            lock (syncQueueLock)
            {
                try
                {
                    if (Barrel.Current.Exists(activitySyncKey))
                    {
                        Barrel.Current.Empty(activitySyncKey);
                    }

                    if (SyncQueue != null && SyncQueue.Any())
                    {
                        //Max 90 days due to iOS limit 
                        Barrel.Current.Add(activitySyncKey, data: SyncQueue, expireIn: TimeSpan.FromDays(90));
                    }
                }
                catch (Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                }
            }
        }

        /// <summary>
        /// Makes every incomplete item eligible again, including ones past the 10-attempt cap, and
        /// publishes each change, but it neither saves the queue nor changes NextRetryAttempt or
        /// schedules a timer.
        /// </summary>
        public void ResetRetryAttempts()
        {
            //Force a re-sync, ignoring errors or failures
            foreach (var item in SyncQueue.Where(x => x.SyncActivityState != SyncActivityState.Complete))
            {
                item.RetryAttempts = 0;
                item.SyncActivityState = SyncActivityState.Unsynced;
                RaiseSyncEvent(item);
            }
        }

        /// <summary>
        /// Gives 10 seconds up to 5 hours for 0 to 9 attempts; any other count, including 10 or
        /// more or a negative value, gives one day.
        /// </summary>
        public TimeSpan GetTimeSpanForRetryAttempt(int retryAttempts)
        {
            switch (retryAttempts)
            {
                case 0: return TimeSpan.FromSeconds(10);
                case 1: return TimeSpan.FromSeconds(30);
                case 2: return TimeSpan.FromMinutes(1);
                case 3: return TimeSpan.FromMinutes(5);
                case 4: return TimeSpan.FromMinutes(10);
                case 5: return TimeSpan.FromMinutes(20);
                case 6: return TimeSpan.FromMinutes(30);
                case 7: return TimeSpan.FromHours(1);
                case 8: return TimeSpan.FromHours(2);
                case 9: return TimeSpan.FromHours(5);
                default: return TimeSpan.FromDays(1); //24 hours
            }
        }

        public void ClearRetryTimer() => RetryCancelToken.Cancel();

        /// <summary>
        /// The cache is updated first so handlers reading the allocated trip see the new state.
        /// </summary>
        void RaiseSyncEvent(SyncActivity activity)
        {
            ValidateAndUpdateCache(activity);
            OnSyncingActivityUpdated?.Invoke(this, new ActivitySyncEventArgs(activity));
        }

        //Makes sure the cached trip allocation is updated with latest sync state
        void ValidateAndUpdateCache(SyncActivity activity)
        {
            try
            {
                // Only stop and trip results are mirrored into the cached allocation; notes and
                // delays leave it as is. Errors are reported here so the event still fires.
                switch (activity.SyncItem) //SyncTask, add conditional statements for ext. items
                {
                    case TripStopResult stop: UpdateTripStop(stop, activity.SyncActivityState); break;
                    case TripResultWrapper trip: UpdateTripResult(trip, activity.SyncActivityState); break;
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        }

        /// <summary>
        /// The trip's state is stored on the allocated trip's start DC, and only when its
        /// DistTripId equals the wrapper's DistTripId1; the whole allocation is then written back.
        /// </summary>
        void UpdateTripResult(TripResultWrapper trip, SyncActivityState syncActivityState)
        {
            var allocatedTrip = _allocationTripService.GetAllocatedTrip();
            var startDc = allocatedTrip?.Trip?.DistTrip?.StartDC;
            if (allocatedTrip?.Trip?.DistTrip?.DistTripId == trip?.Trip?.DistTrip?.DistTripId1)
            {
                allocatedTrip.Trip.DistTrip.StartDC.SyncActivityState = syncActivityState;
                _allocationTripService.SetAllocatedTrip(allocatedTrip);
            }
        }

        /// <summary>
        /// Finds the allocated stop whose DistTripStopId equals the result's DistTripStopId1, sets
        /// its state and writes back the whole allocation; with no match the cache is left as it
        /// was.
        /// </summary>
        void UpdateTripStop(TripStopResult stop, SyncActivityState syncActivityState)
        {
            var stopId = stop.DistTripStop?.DistTripStopId1;
            var allocatedTrip = _allocationTripService.GetAllocatedTrip();
            var matchingStop = allocatedTrip.Trip?.DistTrip?.DistTripStops
                                                           ?.FirstOrDefault(s => s.DistTripStopId == stopId);
            if(matchingStop != null)
            {
                matchingStop.SyncActivityState = syncActivityState;
                _allocationTripService.SetAllocatedTrip(allocatedTrip);
            }
        }
    }
}
