/*
 * Keeps the driver's allocated trip and truck/trailer list in the MonkeyCache file store, and
 * calls TransportClient to allocate, unallocate and refresh them. AllocateTrip sends the trip key
 * with app and device details, maps the reply and caches it through SetAllocatedTrip.
 * UnallocateTrip reads that cached trip, informs the server, then clears it. Cache keys start with
 * Settings.UserId, so each user id has its own entries. Each write empties an existing key before
 * adding the new value with a 90-day expiry, and only the allocated-trip cache methods take the
 * lock.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using MonkeyCache.FileStore;
using TripStop = Talteto.Models.Driver.TripStop;

namespace Talteto.Shared.Services.Driver
{
    public class AllocationTripService : IAllocationTripService
    {
        private readonly IErrorReportingService _errorReportingService;
        private readonly TransportClient _transportClient;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Evaluated on every access, so a change to Settings.UserId switches to another entry; a
        /// user id of "42" reads and writes "42-allocated-trip".
        /// </summary>
        private string allocatedKey => Settings.UserId + "-allocated-trip";

        private string truckTrailerKey => Settings.UserId + "-truck-trailers";

        /// <summary>
        /// Serialises the exists/empty/add and exists/get sequences on the allocated-trip key
        /// within this instance.
        /// </summary>
        private object _lockObj = new object();

        public AllocationTripService(IErrorReportingService errorReportingService, TransportClient transportClient, IAnalyticsService analyticsService)
        {
            _errorReportingService = errorReportingService;
            _transportClient = transportClient;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// A null trip is not cached; it is reported as an error and any previously cached trip
        /// stays in place.
        /// </summary>
        public void SetAllocatedTrip(DistTripExeAllocate trip)
        {
            lock (_lockObj)
            {
                if (trip != null)
                {
                    // The old entry is emptied first so the Add below replaces it under the same
                    // key.
                    if (Barrel.Current.Exists(allocatedKey))
                    {
                        Barrel.Current.Empty(allocatedKey);
                    }

                    Barrel.Current.Add(allocatedKey, trip, TimeSpan.FromDays(90));
                }
                else
                {
                    _errorReportingService.ReportError(new Exception("Cannot cache allocated trip."));
                }
            }
        }

        public void ClearAllocatedTrip()
        {
            lock (_lockObj)
            {
                if (Barrel.Current.Exists(allocatedKey))
                {
                    Barrel.Current.Empty(allocatedKey);
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is cached for the current user id.
        /// </summary>
        public DistTripExeAllocate GetAllocatedTrip()
        {
            lock (_lockObj)
            {
                if (Barrel.Current.Exists(allocatedKey))
                {
                    return Barrel.Current.Get<DistTripExeAllocate>(allocatedKey);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns false both when no trip is cached and when any step throws.
        /// </summary>
        public async Task<bool> UnallocateTrip()
        {
            try
            {
                var trip = GetAllocatedTrip();

                if (trip != null)
                {
                    var unAllocate = trip.ToUnAllocateTripWrapper();
                    // The cache is cleared only after the server call completes; if the call
                    // throws, the catch reports it and the cached trip is kept.
                    await _transportClient.DistTripAllocation_UnallocateAsync(unAllocate);
                    ClearAllocatedTrip();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                return false;
            }
        }

        /// <summary>
        /// The first argument is always an empty string and dcKey is passed through unchanged.
        /// Exceptions from the client are not caught here and reach the caller; a missing Result
        /// only yields false.
        /// </summary>
        public async Task<bool> UpdateTruckTrailerList(string dcKey = null)
        {
            var truckTrailerResult = await _transportClient.TruckTrailer_GetDistTruckTrailerListAsync(string.Empty, dcKey);

            if (truckTrailerResult?.Result != null)
            {
                var truckTrailerList = truckTrailerResult.Result.ToTruckTrailerList();
                SetTruckTrailerList(truckTrailerList);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same replace-or-report pattern as SetAllocatedTrip, but without taking the lock.
        /// </summary>
        public void SetTruckTrailerList(TruckTrailerList truckTrailer)
        {
            if (truckTrailer != null)
            {
                if (Barrel.Current.Exists(truckTrailerKey))
                {
                    Barrel.Current.Empty(truckTrailerKey);
                }

                Barrel.Current.Add(truckTrailerKey, truckTrailer, TimeSpan.FromDays(90));
            }
            else
            {
                _errorReportingService.ReportError(new Exception("Cannot cache truck trailer data."));
            }
        }

        public void ClearTruckTrailerList()
        {
            if (Barrel.Current.Exists(truckTrailerKey))
            {
                Barrel.Current.Empty(truckTrailerKey);
            }
        }

        /// <summary>
        /// Returns null when no list is cached for the current user id.
        /// </summary>
        public TruckTrailerList GetTruckTrailerList()
        {
            if (Barrel.Current.Exists(truckTrailerKey))
            {
                return Barrel.Current.Get<TruckTrailerList>(truckTrailerKey);
            }

            return null;
        }

        /// <summary>
        /// The request carries the trip key plus app build, name, package and version and device
        /// model, idiom, manufacturer, name, platform, type and version, all read from
        /// Xamarin.Essentials at call time.
        /// </summary>
        public async Task<DistTripExeAllocate> AllocateTrip(string tripKey)
        {
            var body = new DistTripExeAllocationBody()
            {
                DistTripKey = tripKey,
                AppInfo = new Talteto.Backend.Driver.AppInfo()
                {
                    AppBuildNumber = Xamarin.Essentials.AppInfo.BuildString,
                    AppName = Xamarin.Essentials.AppInfo.Name,
                    AppPackageName = Xamarin.Essentials.AppInfo.PackageName,
                    AppVersion = Xamarin.Essentials.AppInfo.VersionString
                },
                DeviceInfo = new Talteto.Backend.Driver.DeviceInfo()
                {
                    DeviceModel = Xamarin.Essentials.DeviceInfo.Model,
                    DeviceIdiom = Xamarin.Essentials.DeviceInfo.Idiom.ToString(),
                    DeviceManufacturer = Xamarin.Essentials.DeviceInfo.Manufacturer,
                    DeviceName = Xamarin.Essentials.DeviceInfo.Name,
                    DevicePlatform = Xamarin.Essentials.DeviceInfo.Platform.ToString(),
                    DeviceType = Xamarin.Essentials.DeviceInfo.DeviceType.ToString(),
                    DeviceVersion = Xamarin.Essentials.DeviceInfo.VersionString
                }
            };

            var retVal = await _transportClient.DistTripAllocation_AllocateAsync(body);

            // Only a non-null Result is mapped and cached; otherwise null is returned and the
            // cache is untouched. Client exceptions propagate.
            if (retVal?.Result != null)
            {
                var result = retVal.Result.ToDistTripExeAllocate();
                SetAllocatedTrip(result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Requires a cached allocation: with none cached, GetAllocatedTrip returns null and the
        /// member access throws. Returns null when no stop has a matching id, including a null
        /// stopId compared with non-null ids.
        /// </summary>
        public TripStop GetTripStopFromAllocation(long? stopId)
        {
            return GetAllocatedTrip().Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == stopId);
        }

        public async Task<string> GetAllocatedTripsOnOtherDevices()
        {
            try
            {
                // Asks for allocations in a window from one day before to one day after the
                // current UTC time.
                var retVal = await _transportClient.DistTripAllocation_GetAllocationListAsync(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(1));
                // Picks the allocation with the earliest planned departure; a null response or
                // list throws and ends in the catch.
                var trip = retVal.Result.AllocatedTrips
                                        .OrderBy(t => t.DistTrip.PlannedDepartDate)
                                        .FirstOrDefault();
                if (trip != null)
                {
                    return trip.DistTrip.DistTripKey;
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }

            // An empty string means either no allocation was found or the request failed.
            return string.Empty;
        }
    }
}
