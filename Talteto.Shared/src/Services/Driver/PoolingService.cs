/*
 * Wraps the driver trip-pool calls on the transport client: fetching pooled trips and the
 * distribution centres that hold them, checking whether one trip can be taken, and assigning a
 * trip. Each method checks connectivity first and returns false or null when offline, so null can
 * mean either offline or no usable response. Backend models are mapped to the local DistTrip and
 * DC models before they are returned. Only GetTripInfo catches exceptions; the other methods let
 * transport failures reach the caller.
 */
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DistTrip = Talteto.Models.Driver.DistTrip;

namespace Talteto.Shared.Services.Driver
{
    public class PoolingService : IPoolingService
    {
        readonly IErrorReportingService _errorReportingService;
        readonly TransportClient _transportClient;
        readonly IConnectivityService _connectivityService;
        readonly IAnalyticsService _analyticsService;

        public PoolingService(IErrorReportingService errorReportingService,
                              TransportClient transportClient,
                              IConnectivityService connectivityService,
                              IAnalyticsService analyticsService)
        {
            _errorReportingService = errorReportingService;
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Returns false without calling the backend when offline; otherwise true only when
        /// ReturnClass, upper-cased, equals "SUCCESS", so "Success" also counts, and a missing
        /// ReturnInfo or ReturnClass gives false.
        /// </summary>
        public async Task<bool> AssignTrip(string key)
        {
            if (!_connectivityService.IsConnected) return false;

            var response = await _transportClient.DistTripAssign_AssignAsync(key);

            return response?.Result.ApiReturnInfo?.ReturnClass?.ToUpper() == "SUCCESS";
        }

        public async Task<List<DistTrip>> GetTripPoolFromRemote(string dckey = null)
        {
            if (!_connectivityService.IsConnected) return null;

            // The window runs from 12 hours before now to one day after, each converted from local
            // time to UTC; at 15:00 local that is 03:00 today to 15:00 tomorrow, sent as UTC.
            var trips = new List<DistTrip>();

            //In case they don't have the date set due to API bug, get the trips that have been assigned within last 12 hours
            var response = await _transportClient.DistTripPool_GetPoolAsync(fromDate: DateTime.Now.AddHours(-12).ToUniversalTime(),
                                                                            toDate: DateTime.Now.AddDays(1).ToUniversalTime(),
                                                                            authkey: string.Empty,
                                                                            dckey: dckey);

            // A missing response or result gives null, while an empty result gives an empty list,
            // so callers can tell no reply from no trips.
            if (response?.Result is null) return null;

            foreach (var trip in response.Result)
                trips.Add(TripMappingExtensions.ToDistTrip(trip));

            return trips;
        }

        public async Task<PoolTripInfo> GetTripInfo(string distTripKey)
        {
            try
            {
                if (!_connectivityService.IsConnected) return null;

                var response = await _transportClient.DistTripAssign_GetDistTripInfoAsync(distTripKey);
                // Assignable is true and AssignableInfoKey is OK only for key _1; every other key
                // is reported as ALREADY_ASSIGNED. The DistTrip carries only the requested key,
                // the current time and a fixed DC key, none of it taken from the response.
                var tripInfo = new PoolTripInfo
                {
                    Assignable = response.Result.Assignable.AssignableInfoKey == TripAssignableInfoAssignableInfoKey._1 ? true : false,
                    AssignableInfoKey = response.Result.Assignable.AssignableInfoKey == TripAssignableInfoAssignableInfoKey._1 ? Talteto.Models.Enums.AssignableInfo.OK : Talteto.Models.Enums.AssignableInfo.ALREADY_ASSIGNED,
                    DistTrip = new DistTrip
                    {
                        DistTripKey = distTripKey,
                        PlannedDepartDate = DateTime.Now,
                        StartDC = new DC
                        {
                            DCKey = "------"
                        },
                    },

                };

                return tripInfo;
            }
            catch (Exception ex)
            {
                // Any failure, including a null link in the response chain, is reported and
                // becomes null, the same value as the offline case.
                _errorReportingService.ReportError(ex);
                return null;
            }
        }

        public async Task<List<DC>> GetTripPoolDCsFromRemote()
        {
            if (!_connectivityService.IsConnected) return null;

            var dcs = new List<DC>();

            var response = await _transportClient.DistTripPool_GetTripDistribtionCentersAsync(string.Empty);
            // Null when offline or when no DC list came back; an empty list from the backend gives
            // an empty list here.
            if (response?.Result.Dcs != null)
            {
                foreach (var dc in response?.Result.Dcs)
                {
                    dcs.Add(dc.ToDC());
                }
                return dcs;
            }
            return null;
        }
    }
}
