/*
 * Queues a driver's delay create, update and delete requests for background sending through the
 * sync service, each labelled with a translated task name. It also fetches a trip's delay events
 * and caches delay master data in the MonkeyCache file store under a user-specific key. The three
 * queueing methods share CombineTaskName and differ in the translation keys they pass and in the
 * mapped request object they enqueue. They catch any failure, report it and return false. Reads
 * and refreshes of delay events and master data go straight to TransportClient and return null
 * when no result comes back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using DelayRequest = Talteto.Models.Driver.DelayRequest;
using TripDelayEventWrapper = Talteto.Models.Driver.TripDelayEventWrapper;

namespace Talteto.Shared.Services.Driver
{
    public class DelayService : IDelayService
    {
        private readonly IErrorReportingService _errorReportingService;
        private readonly TransportClient _transportClient;
        private readonly IAnalyticsService _analyticsService;
        private readonly ISyncService _syncService;
        private readonly ITranslationService _translationService;
        private readonly IConnectivityService _connectivityService;

        /// <summary>
        /// Per-user key; read on each access, so it follows the current Settings.UserId.
        /// </summary>
        private string delayMasterDataKey => Settings.UserId + "-delay-master";

        public DelayService(
            IErrorReportingService errorReportingService,
            TransportClient transportClient,
            IAnalyticsService analyticsService,
            ISyncService syncService,
            ITranslationService translationService,
            IConnectivityService connectivityService)
        {
            _errorReportingService = errorReportingService;
            _transportClient = transportClient;
            _analyticsService = analyticsService;
            _syncService = syncService;
            _translationService = translationService;
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Returns true once the item is handed to the sync queue, not when the server has accepted
        /// it.
        /// </summary>
        public bool CreateTripDelayEvent(DelayRequest delayRequest)
        {
            try
            {
                // A null DelayRequest, stop or DelayEvent throws inside CombineTaskName and is
                // reported here, giving false.
                var taskName = CombineTaskName(delayRequest, "activitiessync.postdelay.delay.label", "activitiessync.postdelay.delaynoreason.label");

                var sync = new SyncActivity()
                {
                    TaskName = taskName,
                    SyncItem = delayRequest.ToDelayRequest(),
                    SyncingDate = DateTime.Now
                };

                _syncService.AddNewSyncItem(sync);
                return true;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return false;
            }
        }

        /// <summary>
        /// Queues an update request marked for deletion rather than a separate delete request.
        /// </summary>
        public bool DeleteTripDelayEvent(DelayRequest delayRequest)
        {
            try
            {
                var taskName = CombineTaskName(delayRequest, "activitiessync.deletedelay.delay.label", "activitiessync.deletedelay.delaynoreason.label");

                var delayUpdate = delayRequest.ToDelayUpdateRequest();
                // This flag is what separates a delete from the update queued by
                // UpdateTripDelayEvent, which maps the same request without setting it.
                delayUpdate.DistTripStop.DelayEvent.IsDeleting = true;

                var sync = new SyncActivity()
                {
                    TaskName = taskName,
                    SyncItem = delayUpdate,
                    SyncingDate = DateTime.Now
                };

                _syncService.AddNewSyncItem(sync);
                return true;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return false;
            }
        }

        /// <summary>
        /// Picks the format string by whether a reason text is present and fills it from the
        /// request. Placeholder {0} gets the delay minutes and {1} the DistBuspKey, and only the
        /// with-reason format gets {2}, the reason text. For example, 15 minutes at key "B1" with
        /// no reason uses keyNoReason with arguments 15 and "B1".
        /// </summary>
        private string CombineTaskName(DelayRequest delayRequest, string key, string keyNoReason)
        {
            string taskName;

            // A null DelayReason gives a null text through the null-conditional operator, so it
            // takes the no-reason branch just like an empty text.
            if(string.IsNullOrEmpty(delayRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayReason?.DelayReasonText))
            {
                taskName = string.Format(_translationService.GetTranslationForKey(keyNoReason, Settings.CurrentCulture), delayRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayMinutes,
                    delayRequest.DistTripStopIdWithDelayEvent.DistBuspKey);
            }
            else
            {
                taskName = string.Format(_translationService.GetTranslationForKey(key, Settings.CurrentCulture), delayRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayMinutes,
                    delayRequest.DistTripStopIdWithDelayEvent.DistBuspKey, delayRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayReason.DelayReasonText);
            }

            return taskName;
        }

        /// <summary>
        /// Returns null when the response or its Result is null; client exceptions propagate.
        /// </summary>
        public async Task<IList<TripDelayEventWrapper>> GetTripDelayEvents(string distTripKey)
        {
            var retVal = await _transportClient.Delays_GetTripDelayEventsAsync(distTripKey);

            if (retVal?.Result != null)
            {
                return retVal.Result.DistTripStop.ToTripDelayEventWrapper();
            }

            return null;
        }

        /// <summary>
        /// Enqueues the mapped update request unchanged; failures are reported and give false.
        /// </summary>
        public bool UpdateTripDelayEvent(DelayRequest delayRequest)
        {
            try
            {
                var taskName = CombineTaskName(delayRequest, "activitiessync.updatedelay.delay.label", "activitiessync.updatedelay.delaynoreason.label");

                var sync = new SyncActivity()
                {
                    TaskName = taskName,
                    SyncItem = delayRequest.ToDelayUpdateRequest(),
                    SyncingDate = DateTime.Now
                };

                _syncService.AddNewSyncItem(sync);

                return true;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return false;
            }
        }

        /// <summary>
        /// Fetches master data with an empty-string argument and caches it before returning it. A
        /// missing result returns null and leaves the cache as it was.
        /// </summary>
        public async Task<DelayMasterData> UpdateDelayMasterData()
        {
            var retVal = await _transportClient.Delays_GetDelayMasterdataAsync(string.Empty);

            if (retVal?.Result != null)
            {
                var result = retVal.Result.ToDelayMasterData();
                SetDelayMasterData(result);

                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns null when nothing is cached for the current user.
        /// </summary>
        public DelayMasterData GetDelayMasterData()
        {
            if (Barrel.Current.Exists(delayMasterDataKey))
            {
                return Barrel.Current.Get<DelayMasterData>(delayMasterDataKey);
            }

            return null;
        }

        public void ClearDelayMasterData()
        {
            if (Barrel.Current.Exists(delayMasterDataKey))
            {
                Barrel.Current.Empty(delayMasterDataKey);
            }
        }

        /// <summary>
        /// Empties the existing entry before adding, so the new data replaces it with a 90-day
        /// expiry; null is reported instead of cached.
        /// </summary>
        public void SetDelayMasterData(DelayMasterData delayMaster)
        {
            if (delayMaster != null)
            {
                if (Barrel.Current.Exists(delayMasterDataKey))
                {
                    Barrel.Current.Empty(delayMasterDataKey);
                }

                Barrel.Current.Add(delayMasterDataKey, delayMaster, TimeSpan.FromDays(90));
            }
            else
            {
                _errorReportingService.ReportError(new Exception("Cannot cache delay masterdata."));
            }
        }
    }
}
