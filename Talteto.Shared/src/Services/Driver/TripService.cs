/*
 * Driver-side trip service that reads trip data from the transport backend and queues trip results
 * for upload. The read methods call TransportClient only while the connectivity service reports a
 * connection; otherwise they return false, null or a plan with zero-count days. The Post methods
 * take the currently allocated trip from the allocation service and map it to result models. Each
 * result is wrapped in a SyncActivity with a translated task name and handed to the sync service
 * instead of being sent directly. Note images are read from disk and queued as one sync item per
 * image.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using Newtonsoft.Json;
using Acr.UserDialogs;
using TripStop = Talteto.Models.Driver.TripStop;
using TrxNote = Talteto.Models.Driver.TrxNote;

namespace Talteto.Shared.Services.Driver
{
    /// <summary>
    /// Service taking care of all the trips actions
    /// </summary>
    public class TripService : ITripService
    {
        private readonly ITranslationService _translationService;
        private readonly IAllocationTripService _allocationTripService;
        private readonly IErrorReportingService _errorReportingService;
        private readonly TransportClient _transportClient;
        private readonly IConnectivityService _connectivityService;
        private readonly ISyncService _activitySyncService;
        private readonly IAnalyticsService _analyticsService;

        #region Constructors

        public TripService(IAllocationTripService allocationTripService,
            IErrorReportingService errorReportingService,
            TransportClient transportClient,
            IConnectivityService connectivityService,
            ISyncService activitySyncService,
            ITranslationService translationService,
            IAnalyticsService analyticsService)
        {
            _allocationTripService = allocationTripService;
            _errorReportingService = errorReportingService;
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _activitySyncService = activitySyncService;
            _translationService = translationService;
            _analyticsService = analyticsService;
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Unassigns driver from a trip
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task<bool> Unassign(string key)
        {
            // Offline, no request is made and the unassignment is reported as failed.
            if (_connectivityService.IsConnected)
            {
                SwaggerResponse<ReturnObject<object>> result = await _transportClient.DistTripAssign_UnAssignAsync(key, string.Empty);
                // Only a return class of SUCCESS, compared case-insensitively through ToUpper,
                // counts as success; any other class, or a null class, yields false.
                string resultClass = result?.Result.ApiReturnInfo.ReturnClass?.ToUpper();

                return resultClass == "SUCCESS";
            }

            return false;
        }

        /// <summary>
        /// Gets all trips from the api
        /// </summary>
        /// <returns></returns>
        public async Task<DistTripPlan> GetTripPlan(DateTime tripDate)
        {
            if (_connectivityService.IsConnected)
            {
                // The request carries the date converted to UTC, while the mapping receives the
                // original local tripDate.
                var result = await _transportClient.DistTripPlanOverview_GetDistTripPlanAsync(tripDate.ToUniversalTime(), string.Empty);
                return result.Result.ToDistTripPlan(tripDate);
            }

            // Offline yields null, so callers must handle a missing plan.
            return null;
        }

        /// <summary>
        /// Gets all trip and all allocatable trip per day
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public async Task<DistTripPlanOverview> GetAmountOfTripPerDays(DateTime startDate, DateTime endDate)
        {
            DistTripPlanOverview tripplan = new DistTripPlanOverview();

            if (_connectivityService.IsConnected)
            {
                // connection is available
                SwaggerResponse<TripPlanOverviewList> tripPlanPerDayResult = await _transportClient.DistTripPlanOverview_DistTripPlanOverviewListAsync(startDate.ToUniversalTime(), endDate.ToUniversalTime(), string.Empty);
                // Days below come from the backend's trip timestamps converted to local dates.
                tripplan.Driver = tripPlanPerDayResult.Result.Driver.ToDriver();
                // Allocatable trips are counted only on days that also have at least one assigned
                // trip, so a day with only allocatable trips gets no entry here and is later
                // padded with zeros.
                IEnumerable<DateTime> allTrips = tripPlanPerDayResult.Result.AllocatableTrips.Select(x => x.ToLocalTime().Date);
                IEnumerable<DateTime> trips = tripPlanPerDayResult.Result.Trips.Select(x => x.ToLocalTime().Date);
                // Distinct dates give one TripDay per day; both lists are re-scanned for each
                // day's counts.
                foreach (DateTime day in trips.Distinct())
                {
                    tripplan.Days.Add(new TripDay()
                    {
                        DayKey = day.Date,
                        AllocatableTrips = allTrips.Count(x => x.Date == day.Date),
                        TotalNumberOfTrips = trips.Count(x => x.Date == day.Date)
                    });
                }
            }

            // Pads the range with zero-count days from startDate's date up to, but not including,
            // endDate's date. These days are appended after the backend days, so Days is not
            // sorted by date. Offline, this loop alone fills the plan. Example: 1 to 4 March with
            // trips only on the 2nd gives the 2nd first, then the 1st and the 3rd.
            while (startDate.Date != endDate.Date)
            {
                if (!tripplan.Days.Any(x => x.DayKey == startDate.Date))
                {
                    tripplan.Days.Add(new TripDay()
                    {
                        DayKey = startDate.Date,
                        AllocatableTrips = 0,
                        TotalNumberOfTrips = 0
                    });
                }
                
                // adding one day to the start date
                startDate = startDate.Date.AddDays(1);
            }

            return tripplan;
        }

        /// <summary>
        /// Posting a trip responses to the back-end after startDc/endDc
        /// asynchronically with the queue system
        /// </summary>
        /// <param name="isStartDc">is this start dc or not</param>
        public void PostTripResult(bool isStartDc)
        {
            // A trip must already be allocated, because every field of the result is read from it
            // at the moment of the call.
            DistTripExeAllocate trip = _allocationTripService.GetAllocatedTrip();

            TripResultWrapper tripResultWrapper = new TripResultWrapper()
            {
                Trip = new TripResult()
                {
                    DistTrip = trip.Trip.DistTrip.ToDistTripId(),
                    TrxTrip = trip.Trip.TrxTrip.ToTrxTripId(),
                    TrxTripTasks = new ObservableCollection<TrxTripTaskResult>(trip.Trip.TrxTripTasks.ToTrxTripTaskResult())
                }
            };

            // On start DC, tasks still in state OPEN are dropped so only answered tasks are sent.
            // ToList copies the matches first, because removing from the collection while
            // enumerating it would throw.
            if (isStartDc)
            {
                // First remove all trip tasks that are still open
                foreach (TrxTripTaskResult tripTask in tripResultWrapper.Trip.TrxTripTasks.Where(x => x.Response.StateKey == "OPEN").ToList())
                {
                    tripResultWrapper.Trip.TrxTripTasks.Remove(tripTask);
                }
            }

            // The translated label is a format string that receives the trip key as its argument;
            // start DC and end DC use different labels.
            string translation = string.Empty;

            if (isStartDc)
            {
                translation = _translationService.GetTranslationForKey("activitiessync.posttrip.startdc.label", Settings.CurrentCulture);
            }
            else
            {
                translation = _translationService.GetTranslationForKey("activitiessync.posttrip.enddc.label", Settings.CurrentCulture);
            }

            SyncActivity syncActivity = new SyncActivity()
            {
                TaskName = string.Format(translation, trip.Trip.DistTrip.DistTripKey),
                SyncItem = tripResultWrapper,
                SyncingDate = DateTime.Now
            };

            // The result is only queued here; sending is left to the sync service.
            _activitySyncService.AddNewSyncItem(syncActivity);
        }

        /// <summary>
        /// Posting a stop result to the back-end after startStop/endStop
        /// asynchronically with the queue system
        /// </summary>
        /// <param name="stopId">Id of the stop</param>
        public void PostTripStopResult(long? stopId)
        {
            DistTripExeAllocate trip = _allocationTripService.GetAllocatedTrip();
            // The stop is looked up by id within the same allocation as the trip.
            TripStop tripStop = _allocationTripService.GetTripStopFromAllocation(stopId);

            TripStopResult tripStopResult = new TripStopResult()
            {
                DistTrip = trip.Trip.DistTrip.ToDistTripId(),
                DistTripStop = tripStop.DistTripStop.ToDistTripStopId(),
                TrxStop = tripStop.TrxStop.ToTrxStop(),
                TrxStopTasks = new ObservableCollection<TrxStopTaskResult>(tripStop.TrxStopTasks.ToTrxStopTaskResult())
            };

            // The null-conditionals turn a missing business partner or address into empty parts of
            // the task name instead of throwing.
            SyncActivity syncActivity = new SyncActivity()
            {
                TaskName = string.Format(_translationService.GetTranslationForKey("activitiessync.posttriptask.posttriptaskid.label", Settings.CurrentCulture), tripStop.DistTripStop?.DistBusp?.DistBuspKey) + " " + tripStop.DistTripStop?.DistBusp?.Address?.StreetCity,
                SyncItem = tripStopResult,
                SyncingDate = DateTime.Now
            };

            _activitySyncService.AddNewSyncItem(syncActivity);
        }

        /// <summary>
        /// Posting a stop notes from the internal or QIP note
        /// uploading all the images attached to those notes
        /// </summary>
        /// <param name="stopId">Id of the stop</param>
        public void PostTripStopNoteImages(long? stopId, string driverTaskKey)
        {
            DistTripExeAllocate trip = _allocationTripService.GetAllocatedTrip();
            TripStop tripStop = _allocationTripService.GetTripStopFromAllocation(stopId);

            // Only the first stop task whose configured key equals driverTaskKey is used; with no
            // match, nothing is queued.
            TrxStopTask trxstopTask = tripStop.TrxStopTasks.FirstOrDefault(tsk => tsk.TrxCfgTaskKey == driverTaskKey);

            int enumeratorCount = 0;
            if (trxstopTask != null)
            {
                // INTERNAL_NOTE selects the stop-note label; QIP_NOTE and any unlisted key keep
                // the QIP label.
                string translation = "activitiessync.posttriptask.qipnoteimageid.label";
                switch (driverTaskKey)
                {
                    case "TRIPSTOP.INTERNAL_NOTE":
                        translation = "activitiessync.posttriptask.stopnoteimageid.label";
                        break;
                    case "TRIPSTOP.QIP_NOTE":
                        translation = "activitiessync.posttriptask.qipnoteimageid.label";
                        break;
                }

                foreach (TrxNote trxNote in trxstopTask.Response.TrxNotes)
                {
                    foreach (string sourceImage in trxNote.Images)
                    {
                        // Each image file is read whole and Base64-encoded, so one sync item
                        // carries exactly one image, tied to the stop task id through
                        // NoteObjectType._5.
                        Talteto.Models.Driver.TripStopNoteImageResult tripStopNoteImageResult = new Talteto.Models.Driver.TripStopNoteImageResult()
                        {
                            Base64Image = Convert.ToBase64String(File.ReadAllBytes(sourceImage)),
                            NoteRefUuid = trxNote.NoteRefUuid,
                            Extension = Path.GetExtension(sourceImage),
                            ObjId = trxstopTask.TrxStopTaskId,
                            ObjType = Talteto.Models.Driver.TripStopNoteImageResult.NoteObjectType._5
                        };

                        // The counter runs across all notes of the task: two notes with two images
                        // each are numbered 1, 2, 3, 4. A note with a single image gets an empty
                        // number, but the counter still advances.
                        SyncActivity syncActivity = new SyncActivity()
                        {
                            TaskName = string.Format(_translationService.GetTranslationForKey(translation, Settings.CurrentCulture),
                            trxNote.Images.Count > 1 ? (enumeratorCount + 1).ToString() : string.Empty, tripStop.DistTripStop?.DistBusp?.DistBuspKey),
                            SyncItem = tripStopNoteImageResult,
                            SyncingDate = DateTime.Now
                        };

                        _activitySyncService.AddNewSyncItem(syncActivity);

                        enumeratorCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Posting a trip notes from the internal or QIP note
        /// uploading all the images attached to those notes
        /// </summary>
        public void PostTripNoteImages()
        {
            DistTripExeAllocate trip = _allocationTripService.GetAllocatedTrip();

            int enumeratorCount = 0;

            // Trip-level images come only from the first trip task keyed TRIP.NOTE; without one,
            // nothing is queued.
            TrxTripTask trxTripTask = trip.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.NOTE");
            if (trxTripTask != null)
            {
                foreach (TrxNote trxNote in trxTripTask.Response.TrxNotes)
                {
                    foreach (string sourceImage in trxNote.Images)
                    {
                        // ObjId is the nullable trip task id's value narrowed to int, and
                        // NoteObjectType._2 is used where stop notes use _5.
                        Talteto.Models.Driver.TripStopNoteImageResult tripStopNoteImageResult = new Talteto.Models.Driver.TripStopNoteImageResult()
                        {
                            Base64Image = Convert.ToBase64String(File.ReadAllBytes(sourceImage)),
                            NoteRefUuid = trxNote.NoteRefUuid,
                            Extension = Path.GetExtension(sourceImage),
                            ObjId = (int)trxTripTask.TrxTripTaskId.Value,
                            ObjType = Talteto.Models.Driver.TripStopNoteImageResult.NoteObjectType._2
                        };

                        // Numbering follows the same rule as for stop note images, with the trip
                        // key as the label's second argument.
                        SyncActivity syncActivity = new SyncActivity()
                        {
                            TaskName = string.Format(_translationService.GetTranslationForKey("activitiessync.posttriptask.tripnoteimageid.label", Settings.CurrentCulture),
                            trxNote.Images.Count > 1 ? (enumeratorCount + 1).ToString() : string.Empty, trip.Trip.DistTrip.DistTripKey),
                            SyncItem = tripStopNoteImageResult,
                            SyncingDate = DateTime.Now
                        };

                        _activitySyncService.AddNewSyncItem(syncActivity);

                        enumeratorCount++;
                    }
                }
            }
        }

        #endregion
    }
}
