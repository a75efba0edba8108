/*
 * Wraps the Transport API for the driver side. Each public method names one route from
 * ApiRoutes.Transport, an optional request body and its query entries, and hands them to
 * CallAsync. CallAsync awaits the shared SendAsync of ApiClientBase and rebuilds the outcome as
 * this namespace's SwaggerResponse, so callers of this client only see Driver types. Some answers
 * come inside a ReturnObject envelope, and others come back as the bare DTO. The class adds no
 * fields of its own beyond what ApiClientBase keeps from the constructor.
 */
namespace Talteto.Backend.Driver
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>The answer of a Transport API call (see Talteto.Backend.SwaggerResponse).</summary>
    public class SwaggerResponse<TResult> : Talteto.Backend.SwaggerResponse<TResult>
    {
        /// <summary>
        /// Passes status code, headers and result straight to the shared base type. Because the
        /// subclass is declared here, Transport results get a type from this namespace, distinct
        /// from the Weblog type of the same name.
        /// </summary>
        public SwaggerResponse(int statusCode, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result)
            : base(statusCode, headers, result)
        {
        }
    }

    /// <summary>The Transport API's answer envelope: the return info and the object returned.</summary>
    public class ReturnObject<T>
    {
        /// <summary>
        /// Required.Default lets the member be absent when read, so a reply without return info
        /// still deserializes with ApiReturnInfo left null. NullValueHandling.Ignore leaves null
        /// members out when the envelope is written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ResponseInfo ApiReturnInfo { get; set; }

        /// <summary>
        /// T is chosen per call: DelayResponse for the delay post, put and delete routes, and plain
        /// object where the caller asks for no typed payload.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public T ApiReturnObject { get; set; }
    }

    /// <summary>
    /// Client of the Transport (driver) API: trip pool, allocation, trip plan, delays, trip and
    /// stop results, note images, returnable assets. Routes, query names and bodies:
    /// ApiRoutes.Transport.
    /// </summary>
    public class TransportClient : ApiClientBase
    {
        /// <summary>
        /// Takes the base address, timeout and DelegatingHandler and passes all three to
        /// ApiClientBase unchanged; this class keeps no copy of them.
        /// </summary>
        public TransportClient(Uri baseAddress, TimeSpan timeout, DelegatingHandler handler)
            : base(baseAddress, timeout, handler)
        {
        }

        /// <summary>
        /// Every public method funnels through here. Body is null for routes that take only query
        /// entries, and the query array is empty for calls that send only a body, such as
        /// Delays_PostDelayEventAsync.
        /// </summary>
        private async Task<SwaggerResponse<T>> CallAsync<T>(string route, object body, params KeyValuePair<string, object>[] query)
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context, so a UI thread that blocks on the returned task cannot deadlock on this
            // await.
            var response = await SendAsync<T>(route, body, query).ConfigureAwait(false);
            // Copies only status code, headers and result into the Driver wrapper. This line does
            // not inspect StatusCode, so whatever SendAsync returns is passed on as it is.
            return new SwaggerResponse<T>(response.StatusCode, response.Headers, response.Result);
        }

        /// <summary>
        /// Uses the same DelayUpdateRequestWrapper body and eventId query entry as
        /// Delays_PutDelayEventAsync; here only the route tells a delete apart from an update.
        /// </summary>
        public Task<SwaggerResponse<ReturnObject<DelayResponse>>> Delays_DeleteDelayEventAsync(DelayUpdateRequestWrapper body, long eventId) =>
            CallAsync<ReturnObject<DelayResponse>>(ApiRoutes.Transport.Delays_DeleteDelayEvent, body, Q("eventId", eventId));

        public Task<SwaggerResponse<DelayMasterdata>> Delays_GetDelayMasterdataAsync(string authkey) =>
            CallAsync<DelayMasterdata>(ApiRoutes.Transport.Delays_GetDelayMasterdata, null, Q("authkey", authkey));

        public Task<SwaggerResponse<TripDelayEventsResponse>> Delays_GetTripDelayEventsAsync(string distTripKey) =>
            CallAsync<TripDelayEventsResponse>(ApiRoutes.Transport.Delays_GetTripDelayEvents, null, Q("distTripKey", distTripKey));

        /// <summary>
        /// This is the only delay call that sends a DelayRequest body and no query entries.
        /// </summary>
        public Task<SwaggerResponse<ReturnObject<DelayResponse>>> Delays_PostDelayEventAsync(DelayRequest body) =>
            CallAsync<ReturnObject<DelayResponse>>(ApiRoutes.Transport.Delays_PostDelayEvent, body);

        public Task<SwaggerResponse<ReturnObject<DelayResponse>>> Delays_PutDelayEventAsync(DelayUpdateRequestWrapper body, long eventId) =>
            CallAsync<ReturnObject<DelayResponse>>(ApiRoutes.Transport.Delays_PutDelayEvent, body, Q("eventId", eventId));

        public Task<SwaggerResponse<TripAllocationResponseDto>> DistTripAllocation_AllocateAsync(DistTripExeAllocationBody body) =>
            CallAsync<TripAllocationResponseDto>(ApiRoutes.Transport.DistTripAllocation_Allocate, body);

        /// <summary>
        /// fromDate and toDate are handed on as DateTime values without any conversion here; their
        /// wire format is decided in the base class.
        /// </summary>
        public Task<SwaggerResponse<AllocationListResultDto>> DistTripAllocation_GetAllocationListAsync(System.DateTime fromDate, System.DateTime toDate) =>
            CallAsync<AllocationListResultDto>(ApiRoutes.Transport.DistTripAllocation_GetAllocationList, null, Q("fromDate", fromDate), Q("toDate", toDate));

        public Task<SwaggerResponse<ReturnObject<object>>> DistTripAllocation_UnallocateAsync(UnallocateTripWrapper body) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.DistTripAllocation_Unallocate, body);

        /// <summary>
        /// Assign needs only the trip key and sends no body, whereas DistTripAssign_UnAssignAsync
        /// also sends authkey.
        /// </summary>
        public Task<SwaggerResponse<ReturnObject<object>>> DistTripAssign_AssignAsync(string distTripKey) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.DistTripAssign_Assign, null, Q("distTripKey", distTripKey));

        public Task<SwaggerResponse<DistTripInfo>> DistTripAssign_GetDistTripInfoAsync(string distTripKey) =>
            CallAsync<DistTripInfo>(ApiRoutes.Transport.DistTripAssign_GetDistTripInfo, null, Q("distTripKey", distTripKey));

        public Task<SwaggerResponse<ReturnObject<object>>> DistTripAssign_UnAssignAsync(string distTripKey, string authkey) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.DistTripAssign_UnAssign, null, Q("distTripKey", distTripKey), Q("authkey", authkey));

        public Task<SwaggerResponse<TripPlanOverviewList>> DistTripPlanOverview_DistTripPlanOverviewListAsync(System.DateTime fromDate, System.DateTime toDate, string authkey) =>
            CallAsync<TripPlanOverviewList>(ApiRoutes.Transport.DistTripPlanOverview_DistTripPlanOverviewList, null, Q("fromDate", fromDate), Q("toDate", toDate), Q("authkey", authkey));

        public Task<SwaggerResponse<DayTripPlan>> DistTripPlanOverview_GetDistTripPlanAsync(System.DateTime tripDate, string authkey) =>
            CallAsync<DayTripPlan>(ApiRoutes.Transport.DistTripPlanOverview_GetDistTripPlan, null, Q("tripDate", tripDate), Q("authkey", authkey));

        /// <summary>
        /// Returns a bare ObservableCollection of Trip, not a ReturnObject. The query name dckey is
        /// lowercase here but dcKey in TruckTrailer_GetDistTruckTrailerListAsync, and each spelling
        /// must stay exactly as the server expects it.
        /// </summary>
        public Task<SwaggerResponse<ObservableCollection<Trip>>> DistTripPool_GetPoolAsync(System.DateTime fromDate, System.DateTime toDate, string authkey, string dckey) =>
            CallAsync<ObservableCollection<Trip>>(ApiRoutes.Transport.DistTripPool_GetPool, null, Q("fromDate", fromDate), Q("toDate", toDate), Q("authkey", authkey), Q("dckey", dckey));

        public Task<SwaggerResponse<DistributionCenterList>> DistTripPool_GetTripDistribtionCentersAsync(string authkey) =>
            CallAsync<DistributionCenterList>(ApiRoutes.Transport.DistTripPool_GetTripDistribtionCenters, null, Q("authkey", authkey));

        public Task<SwaggerResponse<Driver>> Driver_GetAsync(string authkey) =>
            CallAsync<Driver>(ApiRoutes.Transport.Driver_Get, null, Q("authkey", authkey));

        /// <summary>
        /// objType, an ObjType enum value, and objId together name the object the NoteImageData
        /// belongs to.
        /// </summary>
        public Task<SwaggerResponse<ReturnObject<object>>> NoteImage_TrxNoteImageAsync(NoteImageData body, ObjType objType, int objId) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.NoteImage_TrxNoteImage, body, Q("objType", objType), Q("objId", objId));

        public Task<SwaggerResponse<ReturnableAssetMasterData>> ReturnableAssets_GetMasterDataAsync(string authkey) =>
            CallAsync<ReturnableAssetMasterData>(ApiRoutes.Transport.ReturnableAssets_GetMasterData, null, Q("authkey", authkey));

        /// <summary>
        /// The _1 and _2 routes differ by body: TripResultWrapper carries trip-level task results,
        /// and TripStopResult carries the results of one stop.
        /// </summary>
        public Task<SwaggerResponse<ReturnObject<object>>> TripResults_PostDistTripTask_1Async(TripResultWrapper body) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.TripResults_PostDistTripTask_1, body);

        public Task<SwaggerResponse<ReturnObject<object>>> TripResults_PostDistTripTask_2Async(TripStopResult body) =>
            CallAsync<ReturnObject<object>>(ApiRoutes.Transport.TripResults_PostDistTripTask_2, body);

        public Task<SwaggerResponse<DistTruckTrailerListResponse>> TruckTrailer_GetDistTruckTrailerListAsync(string authkey, string dcKey) =>
            CallAsync<DistTruckTrailerListResponse>(ApiRoutes.Transport.TruckTrailer_GetDistTruckTrailerList, null, Q("authkey", authkey), Q("dcKey", dcKey));

    }
}
