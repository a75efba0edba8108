/*
 * Keeps a persisted queue of driver actions (trip results, stop results, note images, and delay
 * create, update or delete requests) and sends them to the backend on a timer, retrying failures
 * with growing delays. The queue lives in SyncQueue. It is loaded from the MonkeyCache barrel at
 * construction and rewritten after each add and each send attempt. AddNewSyncItem enqueues an item
 * and schedules a throttled restart, and the timer calls Run, which sends eligible items through
 * ProcessSyncItem. State changes go through RaiseSyncEvent, which copies the state into the cached
 * allocated trip or local delays and notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FormsToolkit;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Models.Driver.Abstract;
using Talteto.Shared;
using Talteto.Shared.Arguments;
using Talteto.Shared.Extensions;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Utils;
using MonkeyCache.FileStore;
using DelayRequest = Talteto.Backend.Driver.DelayRequest;

namespace Talteto.Shared.Services.Driver
{
    public class PeriodicSyncService : ISyncService
    {
        private readonly TransportClient _transportClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IErrorReportingService _errorReportingService;
        private readonly ILocalOperationsService _localOperationsService;
        private readonly IAllocationTripService _allocationTripService;
        /// <summary>
        /// Static, so this lock guards SyncQueue across every instance; each read or change of the
        /// collection is taken under it.
        /// </summary>
        private static readonly object _syncQueueLock = new object();
        /// <summary>
        /// Drives Run every 5000 ms once Start is called.
        /// </summary>
        PeriodicTimer _timer = new PeriodicTimer();
        /// <summary>
        /// One slot, so only one Run pass executes at a time even if the timer fires again while a
        /// pass is still awaiting network calls.
        /// </summary>
        private SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Makes each AddNewSyncItem call a single unit: cache update, enqueue, save and throttle
        /// swap.
        /// </summary>
        private readonly object _lockAdd = new object();
        /// <summary>
        /// Serializes the read-modify-write of cached trip and delay models in
        /// ValidateAndUpdateCache.
        /// </summary>
        private readonly object _lockUpdateCache = new object();

        /// <summary>
        /// Replaced in the constructor by the persisted copy when one exists.
        /// </summary>
        public ObservableCollection<SyncActivity> SyncQueue { get; set; } = new ObservableCollection<SyncActivity>();

        /// <summary>
        /// Barrel key under which the whole queue is stored.
        /// </summary>
        private string activitySyncKey => "activity-sync";
        public event EventHandler<ActivitySyncEventArgs> OnSyncingActivityUpdated;

        /// <summary>
        /// Token for the pending delayed restart; AddNewSyncItem cancels and replaces it so a burst
        /// of adds yields one restart.
        /// </summary>
        CancellationTokenSource _throttleSource = new CancellationTokenSource();

        public PeriodicSyncService(IErrorReportingService errorReportingService, IConnectivityService connectivityService, TransportClient transportClient, ILocalOperationsService localOperationsService, IAllocationTripService allocationTripService)
        {
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;
            _localOperationsService = localOperationsService;
            _allocationTripService = allocationTripService;
            // Restore the queue saved by SaveSyncQueue, so unsent items survive an app restart.
            if (Barrel.Current.Exists(activitySyncKey))
            {
                SyncQueue = Barrel.Current.Get<ObservableCollection<SyncActivity>>(activitySyncKey);
                if (SyncQueue == null)
                {
                    SyncQueue = new ObservableCollection<SyncActivity>();
                    _errorReportingService.ReportError(new Exception("Sync queue is saving null data"));
                }

                // An item saved as InProgress was interrupted mid-send; marking it Fail lets it be
                // retried, because ProcessSyncItem skips items that are InProgress.
                foreach (var item in SyncQueue.Where(x => x.SyncActivityState == SyncActivityState.InProgress))
                {
                    item.SyncActivityState = SyncActivityState.Fail;
                }
            }

            // On authentication, each queued item's state is first copied back into the cached
            // models, then the timer starts.
            MessagingService.Current.Subscribe("HasBeenAuthenticated", (service) =>
            {
                AssertSentItems();
                Start();
            });
        }

        public void Start()
        {
            _timer?.Start(millisecs: 5000, callback: Run);
        }

        public void Stop()
        {
            _timer?.Stop();
        }

        /// <summary>
        /// With resetAttempts true, every unsent item becomes eligible again, even one that used up
        /// its ten attempts; AddNewSyncItem passes false so existing backoff counts are kept.
        /// </summary>
        public void Restart(bool resetAttempts = true)
        {
            if (resetAttempts)
            {
                ResetRetryAttempts();
            }

            Stop();

            Start();
        }

        public void AddNewSyncItem(SyncActivity activity)
        {
            lock (_lockAdd)
            {
                // Updates the cached trip, stop or delay with the new activity's state before it
                // enters the queue.
                ValidateAndUpdateCache(activity);

                lock (_syncQueueLock)
                {
                    SyncQueue.Add(activity);
                }
                SaveSyncQueue();

                // Cancels the previous token, which aborts any earlier 500 ms delay still waiting.
                // Example: three adds 100 ms apart cancel the first two delays, so only one
                // restart runs, about 500 ms after the last add.
                Interlocked.Exchange(ref _throttleSource, new CancellationTokenSource()).Cancel();

                // Reads the field after the exchange, so this delay uses the new token;
                // OnlyOnRanToCompletion means a cancelled delay never restarts the timer.
                Task.Delay(TimeSpan.FromMilliseconds(500), _throttleSource.Token).ContinueWith((a) =>
                {
                    Restart(false);
                }, TaskContinuationOptions.OnlyOnRanToCompletion).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Takes a snapshot under the queue lock, then updates caches outside it so the cache lock
        /// is never held inside the queue lock.
        /// </summary>
        private void AssertSentItems()
        {
            List<SyncActivity> items;
            lock (_syncQueueLock)
            {
                items = SyncQueue.ToList();
            }
            foreach (var sendItem in items)
            {
                ValidateAndUpdateCache(sendItem);
            }           
        }

        /// <summary>
        /// Returns false when nothing is eligible and otherwise reports whether unsent items with
        /// fewer than ten attempts remain. After a reported non-cancellation exception it returns
        /// true.
        /// </summary>
        private async Task<bool> Run(CancellationToken token)
        {
            try
            {
                await _semaphoreSlim.WaitAsync();

                var items = GetOrderedQueue();

                // An empty queue or one whose items are all Success or exhausted ends the pass
                // here.
                if (!items.Any())
                {
                    return false;
                }

                foreach (var item in items)
                {
                    // Cancellation is checked before each item and the OperationCanceledException
                    // is rethrown below rather than reported.
                    token.ThrowIfCancellationRequested();

                    // Items with CanBeSent false stay queued untouched for a later pass.
                    if (item.CanBeSent)
                    {
                        await ProcessSyncItem(item);
                    }
                }

                return HaveItemsToSent();
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Failures, including those rethrown by ProcessSyncItem, are reported and stop the
                // rest of this pass.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                _semaphoreSlim.Release();
            }

            return true;
        }

        private IEnumerable<SyncActivity> GetOrderedQueue()
        {
            lock (_syncQueueLock)
            {
                // Eligible means not Success and fewer than 10 attempts. The list is ordered by
                // NextRetryAttempt so reset items (default DateTime) go first, and it is
                // materialized inside the lock so sending runs on a snapshot.
                return SyncQueue.Where(item => item.SyncActivityState != SyncActivityState.Success && item.RetryAttempts < 10).OrderBy(item => item.NextRetryAttempt).ToList();
            }
        }

        private bool HaveItemsToSent()
        {
            lock (_syncQueueLock)
            {
                // Same filter as GetOrderedQueue, evaluated after the pass so results from this
                // pass count.
                return SyncQueue.Any(item => item.SyncActivityState != SyncActivityState.Success && item.RetryAttempts < 10);
            }
        }

        private async Task ProcessSyncItem(SyncActivity activity)
        {
            try
            {
                //If the SyncActivity can't be sent because his dependencies (another SyncActivity) are not satisfied, we ignore the activity.
                if (activity.DependenciesSatisfied == false)
                {
                    // Notifies listeners directly instead of through RaiseSyncEvent, so caches are
                    // not touched, and the retry count stays the same.
                    activity.SyncActivityState = SyncActivityState.Pending;

                    OnSyncingActivityUpdated?.Invoke(this, new ActivitySyncEventArgs(activity));

                    return;
                }

                // Runs once per item: marks it Pending and records that the initial event was
                // raised.
                if (activity.IsInitialSync == false)
                {
                    activity.SyncActivityState = SyncActivityState.Pending;
                    activity.IsInitialSync = true;

                    RaiseSyncEvent(activity);
                }

                var success = false;
                // Without connectivity or either token the method returns with state and retry
                // count unchanged, so the item is tried again next pass.
                if (_connectivityService.IsConnected && Settings.AuthToken != null && Settings.ContextToken != null)
                {
                    var dependencyItemsPending = false;
                    lock (_syncQueueLock)
                    {
                        // True whenever any queue item, this one included, is not yet Success.
                        dependencyItemsPending = SyncQueue.Any(x => x.SyncActivityState != SyncActivityState.Success);
                    }

                    //Avoid processing the item if it is already being processed
                    if (dependencyItemsPending && activity?.SyncItem != null && activity.SyncActivityState != SyncActivityState.InProgress)
                    {
                        try
                        {
                            // InProgress is set and announced before the network call, which also
                            // keeps a second pass from sending the same item.
                            activity.SyncActivityState = SyncActivityState.InProgress;
                            activity.SyncingDate = DateTime.Now;
                            RaiseSyncEvent(activity);
                            // Stays 0 if the SyncItem matches no branch, which the range check
                            // below treats as failure.
                            var reponseStatusCode = 0;
                            if (activity.SyncItem is TripResultWrapper tripResultWrapper)
                            {
                                var response = await _transportClient.TripResults_PostDistTripTask_1Async(tripResultWrapper);
                                reponseStatusCode = response.StatusCode;
                            }
                            else if (activity.SyncItem is TripStopResult trip)
                            {
                                var response = await _transportClient.TripResults_PostDistTripTask_2Async(trip);
                                reponseStatusCode = response.StatusCode;
                            }
                            else if (activity.SyncItem is TripStopNoteImageResult trxNoteImage)
                            {
                                // Image fields go in the body; the note object type and object id
                                // are passed as separate arguments.
                                var obj = new NoteImageData()
                                {
                                    Base64Image = trxNoteImage.Base64Image,
                                    Extension = trxNoteImage.Extension,
                                    NoteRefUuid = trxNoteImage.NoteRefUuid,
                                    Description = trxNoteImage.Description,
                                    
                                };

                                var response = await _transportClient
                                    .NoteImage_TrxNoteImageAsync(obj,
                                        trxNoteImage.ToNotesObjType(), trxNoteImage.ObjId);
                                reponseStatusCode = response.StatusCode;
                            }
                            else if (activity.SyncItem is DelayUpdateRequestWrapper delayUpdateRequestWrapper && delayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId is not null && delayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId > 0 && !delayUpdateRequestWrapper.DistTripStop.DelayEvent.IsDeleting)
                            {
                                // The update and delete branches both need an EventId above zero
                                // and are told apart only by IsDeleting.
                                var response =
                                    await _transportClient.Delays_PutDelayEventAsync(delayUpdateRequestWrapper,
                                        delayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId.GetValueOrDefault());
                                reponseStatusCode = response.StatusCode;

                                // ReturnClass is compared upper-cased to "SUCCESS". On a match the
                                // returned stops replace the local delays and "DelayChanged" is
                                // broadcast. The HTTP status alone still decides success below.
                                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    var tripStopsUpdated = response?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(tripStopsUpdated.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());

                                    MessagingService.Current.SendMessage("DelayChanged");
                                }
                            }
                            else if (activity.SyncItem is DelayUpdateRequestWrapper deleteDelayUpdateRequestWrapper && deleteDelayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId is not null && deleteDelayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId > 0 && deleteDelayUpdateRequestWrapper.DistTripStop.DelayEvent.IsDeleting)
                            {
                                var response =
                                    await _transportClient.Delays_DeleteDelayEventAsync(deleteDelayUpdateRequestWrapper,
                                        deleteDelayUpdateRequestWrapper.DistTripStop.DelayEvent.EventId
                                            .GetValueOrDefault());
                                reponseStatusCode = response.StatusCode;

                                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    var tripStopsUpdated = response?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(tripStopsUpdated.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());

                                    MessagingService.Current.SendMessage("DelayChanged");
                                }
                            }
                            else if (activity.SyncItem is DelayRequest delayWrapper)
                            {
                                var response =
                                    await _transportClient.Delays_PostDelayEventAsync(delayWrapper);
                                reponseStatusCode = response.StatusCode;

                                if (response?.Result?.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS")
                                {
                                    var tripStopsUpdated = response?.Result?.ApiReturnObject?.TripStops;
                                    _localOperationsService.UpdateLocalDelaysFromSync(tripStopsUpdated.Select(x => x.DistTripStop.ToTripStopWithDelays()).ToList());

                                    //sends the message to update data on app status.
                                    MessagingService.Current.SendMessage("DelayChanged");
                                }
                            }


                            // Any status from 200 to 299 counts as success.
                            success = reponseStatusCode >= 200 && reponseStatusCode <= 299;
                            activity.SyncActivityState = success ? SyncActivityState.Success : SyncActivityState.Fail;

                        }
                        catch (Exception ex)
                        {
                            // A thrown call marks Fail and still falls through to the retry
                            // bookkeeping.
                            activity.SyncActivityState = SyncActivityState.Fail;
                            _errorReportingService.ReportError(ex);
                        }

                        // Success clears the counter; failure increments it and schedules the next
                        // try from the table. Example: a third failure gives RetryAttempts 3 and a
                        // wait of 5 minutes. A tenth failure gives 10, which drops the item from
                        // GetOrderedQueue until Restart resets it.
                        activity.RetryAttempts = success ? 0 : activity.RetryAttempts + 1;
                        activity.NextRetryAttempt = success ? DateTime.MinValue : DateTime.Now + GetTimeSpanForRetryAttempt(activity.RetryAttempts);
                        // Saving after every attempt keeps state and backoff across restarts.
                        SaveSyncQueue();
                        RaiseSyncEvent(activity);
                    }
                }
            }
            catch (Exception ex)
            {
                // Passes the exception up to Run, which reports it.
                throw ex;
            }
        }

        /// <summary>
        /// Maps the attempt count to a wait: 10 s, 30 s, 1 min, 5, 10, 20, 30 min, 1 h, 2 h, 5 h
        /// for 0 through 9, and one day beyond.
        /// </summary>
        private TimeSpan GetTimeSpanForRetryAttempt(int retryAttempts)
        {
            switch (retryAttempts)
            {
                case 0:
                    return new TimeSpan(0,0,10);
                case 1:
                    return new TimeSpan(0, 0, 30);
                case 2:
                    return new TimeSpan(0, 1, 0);
                case 3:
                    return new TimeSpan(0, 5, 0);
                case 4:
                    return new TimeSpan(0, 10, 0);
                case 5:
                    return new TimeSpan(0, 20, 0);
                case 6:
                    return new TimeSpan(0, 30, 0);
                case 7:
                    return new TimeSpan(1, 0, 0);
                case 8:
                    return new TimeSpan(2, 0, 0);
                case 9:
                    return new TimeSpan(5, 0, 0);
                default:
                    return new TimeSpan(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Removes the stored entry and writes the whole queue back with a 90-day expiry. An empty
        /// queue leaves no entry, so the constructor then keeps a fresh collection.
        /// </summary>
        private void SaveSyncQueue()
        {
            lock (_syncQueueLock)
            {
                try
                {
                    if (Barrel.Current.Exists(activitySyncKey))
                    {
                        Barrel.Current.Empty(key: activitySyncKey);
                    }

                    if (SyncQueue != null && SyncQueue.Any())
                    {
                        Barrel.Current.Add(key: activitySyncKey, data: SyncQueue, expireIn: TimeSpan.FromDays(90));
                    }
                }
                catch (Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                }
            }
        }

        /// <summary>
        /// Success items are left alone. Each other item gets zero attempts, Pending state and a
        /// cleared retry time, and one event per item.
        /// </summary>
        private void ResetRetryAttempts()
        {
            List<SyncActivity> items;
            lock (_syncQueueLock)
            {
                items = SyncQueue.Where(x => x.SyncActivityState != SyncActivityState.Success).ToList();
            }
            foreach (var item in items)
            {
                item.RetryAttempts = 0;
                item.SyncActivityState = SyncActivityState.Pending;
                item.NextRetryAttempt = default(DateTime);
                RaiseSyncEvent(item);
            }
        }

        private void RaiseSyncEvent(SyncActivity activity)
        {
            // The cache is updated before listeners run, so handlers that read the cached trip see
            // the new state.
            ValidateAndUpdateCache(activity);

            OnSyncingActivityUpdated?.Invoke(this, new ActivitySyncEventArgs(activity));
        }

        /// <summary>
        /// Only TripStopResult, TripResultWrapper and DelayRequest are copied into caches; note
        /// images and delay update wrappers only raise events. Errors are reported, not thrown, so
        /// a cache problem never blocks sending.
        /// </summary>
        private void ValidateAndUpdateCache(SyncActivity activity)
        {
            lock (_lockUpdateCache)
            {
                try
                {
                    //Updates models inside of cached models from API.
                    switch (activity.SyncItem)
                    {
                        case TripStopResult trip:
                            UpdateTripStop(trip, activity.SyncActivityState);
                            break;
                        case TripResultWrapper trip:
                            UpdateTripResult(trip, activity.SyncActivityState);
                            break;
                        case DelayRequest delay:
                            UpdateDelay(delay, activity.SyncActivityState);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _errorReportingService.ReportError(ex);
                }
            }
        }

        /// <summary>
        /// Finds the delay event by DelayRefUuid across all local stops and marks it confirmed only
        /// on Success, when it is neither confirmed nor deleting. The whole list is then written
        /// back; any other state leaves the cache as it was.
        /// </summary>
        private void UpdateDelay(DelayRequest delay, SyncActivityState syncActivityState)
        {
            var allocatedDelays = _localOperationsService.GetLocalDelays();

            var delayUuid = delay?.DistTripStop?.DelayEvent?.DelayRefUuid;

            var delayEvent = allocatedDelays?
                .SelectMany(stop => stop.DelayEvents)
                .FirstOrDefault(d => d.DelayRefUuid == delayUuid);

            if (delayEvent != null &&
                delayEvent.IsDelayConfirmed == false &&
                delayEvent.IsDelayDeleting == false &&
                syncActivityState == SyncActivityState.Success)
            {
                delayEvent.IsDelayConfirmed = true;
                _localOperationsService.SetLocalDelays(allocatedDelays);
            }
        }

        /// <summary>
        /// Acts only when the allocated trip's DistTripId equals the trip's DistTripId1. It copies
        /// the state onto the start DC and saves the allocated trip back.
        /// </summary>
        private void UpdateTripResult(TripResultWrapper trip, SyncActivityState syncActivityState)
        {
            DistTripExeAllocate currentAllocatedTrip = _allocationTripService.GetAllocatedTrip();
            DC currentDcModel = currentAllocatedTrip?.Trip?.DistTrip?.StartDC;

            if (currentAllocatedTrip?.Trip?.DistTrip?.DistTripId == trip?.Trip?.DistTrip?.DistTripId1)
            {
                if (currentDcModel != null)
                {
                    currentDcModel.SyncActivityState = syncActivityState;
                }

                _allocationTripService.SetAllocatedTrip(currentAllocatedTrip);
            }
        }

        /// <summary>
        /// Matches the cached stop whose DistTripStopId equals the result's DistTripStopId1. When
        /// none is found, nothing is saved.
        /// </summary>
        private void UpdateTripStop(TripStopResult stop, SyncActivityState syncActivityState)
        {
            //Trip Results to know what was sent, trip Result hold the id and the trip result
            var stopId = stop.DistTripStop?.DistTripStopId1;

            DistTripExeAllocate allocatedTrip = _allocationTripService.GetAllocatedTrip();
            var currentTripStopModel = allocatedTrip?.Trip?.DistTrip?.DistTripStops?.FirstOrDefault(s => s.DistTripStopId == stopId);

            if (currentTripStopModel != null)
            {
                currentTripStopModel.SyncActivityState = syncActivityState;

                _allocationTripService.SetAllocatedTrip(allocatedTrip);
            }
        }
    }
}
