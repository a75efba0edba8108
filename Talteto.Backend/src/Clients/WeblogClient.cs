/*
 * Wraps the Weblog API in the same way TransportClient wraps Transport. Each public method picks a
 * route from ApiRoutes.Weblog, passes either a request object as the body or null, and adds its
 * arguments as query entries. Everything then goes through CallAsync, which awaits
 * ApiClientBase.SendAsync and rewraps the result as the Weblog SwaggerResponse. Change operations
 * mostly return ApiResponseOf… wrapper types, while reads return the bare DTO or an
 * ObservableCollection. The client keeps no state between calls, so any call can be made on its
 * own.
 */
namespace Talteto.Backend.Weblog
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>The answer of a Weblog API call (see Talteto.Backend.SwaggerResponse).</summary>
    public class SwaggerResponse<TResult> : Talteto.Backend.SwaggerResponse<TResult>
    {
        /// <summary>
        /// Forwards status code, headers and result to the shared base unchanged. Declaring the
        /// subclass here keeps Weblog results a distinct type from the Driver SwaggerResponse of
        /// the same name.
        /// </summary>
        public SwaggerResponse(int statusCode, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result)
            : base(statusCode, headers, result)
        {
        }
    }

    /// <summary>
    /// Client of the Weblog API (restaurant orders, basket, deliveries, claims, returns, events,
    /// news and documents). Routes, query names and bodies: ApiRoutes.Weblog.
    /// </summary>
    public class WeblogClient : ApiClientBase
    {
        /// <summary>
        /// Hands the base address, timeout and DelegatingHandler to ApiClientBase; the class stores
        /// nothing itself.
        /// </summary>
        public WeblogClient(Uri baseAddress, TimeSpan timeout, DelegatingHandler handler)
            : base(baseAddress, timeout, handler)
        {
        }

        /// <summary>
        /// This is the single path for every Weblog call. A null body means the call sends only
        /// query entries, and an empty query array means the route and body alone define the
        /// request.
        /// </summary>
        private async Task<SwaggerResponse<T>> CallAsync<T>(string route, object body, params KeyValuePair<string, object>[] query)
        {
            // ConfigureAwait(false) lets the continuation run off the caller's synchronization
            // context, so code that blocks on the task from a UI thread does not deadlock here.
            var response = await SendAsync<T>(route, body, query).ConfigureAwait(false);
            // Copies status code, headers and result into the Weblog wrapper without looking at
            // the status, so error handling stays with the caller or the base class.
            return new SwaggerResponse<T>(response.StatusCode, response.Headers, response.Result);
        }

        /// <summary>
        /// clocKey is passed as the only query entry, and the reply is the same ActiveSUList type
        /// that ConnectOrdView_LoadCustOrdActiveMaterialListAsync returns.
        /// </summary>
        public Task<SwaggerResponse<ActiveSUList>> ConnectActiveMaterial_GetActiveMaterialListAsync(string clocKey) =>
            CallAsync<ActiveSUList>(ApiRoutes.Weblog.ConnectActiveMaterial_GetActiveMaterialList, null, Q("clocKey", clocKey));

        /// <summary>
        /// Takes no arguments: the body is null and the query array is empty, so the route alone
        /// decides the result.
        /// </summary>
        public Task<SwaggerResponse<BasketOrdHeader>> ConnectBasketOrdLine_BasketOrdAggregateAsync() =>
            CallAsync<BasketOrdHeader>(ApiRoutes.Weblog.ConnectBasketOrdLine_BasketOrdAggregate, null);

        /// <summary>
        /// copyKey is an int query entry, and the answer is a CustOrdTempl rather than the basket,
        /// even though the route belongs to the basket group.
        /// </summary>
        public Task<SwaggerResponse<CustOrdTempl>> ConnectBasketOrdLine_CopyLinesFromCustTemplateToBasketLinesAsync(int copyKey) =>
            CallAsync<CustOrdTempl>(ApiRoutes.Weblog.ConnectBasketOrdLine_CopyLinesFromCustTemplateToBasketLines, null, Q("copyKey", copyKey));

        /// <summary>
        /// Sends suId and quantity as query entries with no body. Create, delete and update of a
        /// basket line all return ApiResponseOfBasketOrdHeaderWithLine, so one handler can process
        /// all three answers.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfBasketOrdHeaderWithLine>> ConnectBasketOrdLine_CreateBasketOrdLineAsync(string suId, int quantity) =>
            CallAsync<ApiResponseOfBasketOrdHeaderWithLine>(ApiRoutes.Weblog.ConnectBasketOrdLine_CreateBasketOrdLine, null, Q("suId", suId), Q("quantity", quantity));

        /// <summary>
        /// Deleting a line sends suId together with a version value; the quantity is not needed.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfBasketOrdHeaderWithLine>> ConnectBasketOrdLine_DeleteBasketOrdLineAsync(string suId, int version) =>
            CallAsync<ApiResponseOfBasketOrdHeaderWithLine>(ApiRoutes.Weblog.ConnectBasketOrdLine_DeleteBasketOrdLine, null, Q("suId", suId), Q("version", version));

        /// <summary>
        /// Deletes the whole basket order with neither body nor query; the ApiResponseOfObject
        /// reply carries no typed payload.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectBasketOrdLine_DeleteBasketOrderAsync() =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectBasketOrdLine_DeleteBasketOrder, null);

        public Task<SwaggerResponse<ShoppingBasketPlain>> ConnectBasketOrdLine_GetBasketOrdPlainAsync() =>
            CallAsync<ShoppingBasketPlain>(ApiRoutes.Weblog.ConnectBasketOrdLine_GetBasketOrdPlain, null);

        /// <summary>
        /// Both dates default to null, but they are still passed on as query entries. Whether a
        /// null entry is dropped or sent is decided outside this class.
        /// </summary>
        public Task<SwaggerResponse<BasketOrdDeliDatesHeader>> ConnectBasketOrdLine_GetBasketOrderAsync(System.DateTime? startDate = null, System.DateTime? endDate = null) =>
            CallAsync<BasketOrdDeliDatesHeader>(ApiRoutes.Weblog.ConnectBasketOrdLine_GetBasketOrder, null, Q("startDate", startDate), Q("endDate", endDate));

        /// <summary>
        /// The wrapper object is the only thing sent; the class does not add a query entry here.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfUpdateCustomerOrderWithBasketLinesResult>> ConnectBasketOrdLine_PostBasketOrderAsync(BasketOrderLinesToCutomerOrderWrapper wrapper) =>
            CallAsync<ApiResponseOfUpdateCustomerOrderWithBasketLinesResult>(ApiRoutes.Weblog.ConnectBasketOrdLine_PostBasketOrder, wrapper);

        /// <summary>
        /// Update needs suId, the new quantity and version, and all three go in the query, not in a
        /// body.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfBasketOrdHeaderWithLine>> ConnectBasketOrdLine_UpdateBasketOrdLineAsync(string suId, int quantity, int version) =>
            CallAsync<ApiResponseOfBasketOrdHeaderWithLine>(ApiRoutes.Weblog.ConnectBasketOrdLine_UpdateBasketOrdLine, null, Q("suId", suId), Q("quantity", quantity), Q("version", version));

        /// <summary>
        /// The reply is a bare collection of BusinessChangeLog. busiObjId and busiObjType together
        /// select the object whose log is read.
        /// </summary>
        public Task<SwaggerResponse<ObservableCollection<BusinessChangeLog>>> ConnectBusinessChangeLog_GetBusinessChangeLogByBusiObjIdAsync(string busiObjId, string busiObjType) =>
            CallAsync<ObservableCollection<BusinessChangeLog>>(ApiRoutes.Weblog.ConnectBusinessChangeLog_GetBusinessChangeLogByBusiObjId, null, Q("busiObjId", busiObjId), Q("busiObjType", busiObjType));

        /// <summary>
        /// CheckAndSwipeDataWrapper is sent as the body, and the answer is an untyped
        /// ApiResponseOfObject.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectCheckAndSwipe_ConnectCheckAndSwipeAsync(CheckAndSwipeDataWrapper data) =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectCheckAndSwipe_ConnectCheckAndSwipe, data);

        /// <summary>
        /// The same date query serves this call and the header call below; the two routes return
        /// CheckAndSwipe and CheckAndSwipeHeader.
        /// </summary>
        public Task<SwaggerResponse<CheckAndSwipe>> ConnectCheckAndSwipe_GetConnectCheckAndSwipeAsync(System.DateTime date) =>
            CallAsync<CheckAndSwipe>(ApiRoutes.Weblog.ConnectCheckAndSwipe_GetConnectCheckAndSwipe, null, Q("date", date));

        public Task<SwaggerResponse<CheckAndSwipeHeader>> ConnectCheckAndSwipe_GetConnectCheckAndSwipeHeaderAsync(System.DateTime date) =>
            CallAsync<CheckAndSwipeHeader>(ApiRoutes.Weblog.ConnectCheckAndSwipe_GetConnectCheckAndSwipeHeader, null, Q("date", date));

        /// <summary>
        /// Takes a single distDeliLineId string and no body, unlike the two create calls that
        /// follow, which send a CustClaimCreate.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectCustClaim_CreateCancelCustClaimDeliLineAsync(string distDeliLineId) =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectCustClaim_CreateCancelCustClaimDeliLine, null, Q("distDeliLineId", distDeliLineId));

        /// <summary>
        /// The draft and open variants send the same CustClaimCreate body and return the same
        /// ApiResponseOfCustClaim; only the route sets the state the claim starts in.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfCustClaim>> ConnectCustClaim_CreateCustClaimStateDraftAsync(CustClaimCreate claim) =>
            CallAsync<ApiResponseOfCustClaim>(ApiRoutes.Weblog.ConnectCustClaim_CreateCustClaimStateDraft, claim);

        public Task<SwaggerResponse<ApiResponseOfCustClaim>> ConnectCustClaim_CreateCustClaimStateOpenAsync(CustClaimCreate claim) =>
            CallAsync<ApiResponseOfCustClaim>(ApiRoutes.Weblog.ConnectCustClaim_CreateCustClaimStateOpen, claim);

        /// <summary>
        /// Deleting a draft claim needs its int id together with a version value.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectCustClaim_DeleteDraftCustClaimAsync(int custClaimId, int version) =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectCustClaim_DeleteDraftCustClaim, null, Q("custClaimId", custClaimId), Q("version", version));

        /// <summary>
        /// size is a string query entry passed before custClaimId, and the reply is a bare
        /// collection of Blob.
        /// </summary>
        public Task<SwaggerResponse<ObservableCollection<Blob>>> ConnectCustClaim_GetCustClaimImageURLsAsync(string size, int custClaimId) =>
            CallAsync<ObservableCollection<Blob>>(ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimImageURLs, null, Q("size", size), Q("custClaimId", custClaimId));

        public Task<SwaggerResponse<CustClaimMasterData>> ConnectCustClaim_GetCustClaimMasterDataAsync() =>
            CallAsync<CustClaimMasterData>(ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimMasterData, null);

        /// <summary>
        /// Returns the claim itself, without the ApiResponseOf wrapper that the create and update
        /// calls use.
        /// </summary>
        public Task<SwaggerResponse<CustClaim>> ConnectCustClaim_GetCustClaimWithDetailsByIdAsync(int custClaimId) =>
            CallAsync<CustClaim>(ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimWithDetailsById, null, Q("custClaimId", custClaimId));

        public Task<SwaggerResponse<CustClaimList>> ConnectCustClaim_GetOpenCustClaimListAsync() =>
            CallAsync<CustClaimList>(ApiRoutes.Weblog.ConnectCustClaim_GetOpenCustClaimList, null);

        public Task<SwaggerResponse<CustClaimSUDeliList>> ConnectCustClaim_GetSUDeliListAsync(string suKey) =>
            CallAsync<CustClaimSUDeliList>(ApiRoutes.Weblog.ConnectCustClaim_GetSUDeliList, null, Q("suKey", suKey));

        /// <summary>
        /// Sends the CustClaimUpdate as body and transfer as a string query entry.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfCustClaim>> ConnectCustClaim_UpdateCustClaimAsync(CustClaimUpdate claim, string transfer) =>
            CallAsync<ApiResponseOfCustClaim>(ApiRoutes.Weblog.ConnectCustClaim_UpdateCustClaim, claim, Q("transfer", transfer));

        /// <summary>
        /// imageData goes in the body and custClaimId in the query; the parameter order of the
        /// method is the reverse of that.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectCustClaim_UploadCustClaimImageBase64Async(int custClaimId, ImageData imageData) =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectCustClaim_UploadCustClaimImageBase64, imageData, Q("custClaimId", custClaimId));

        public Task<SwaggerResponse<CustOrdTempl>> ConnectCustOrdTempl_GetCustOrdTemplAsync(int custOrdTemplId) =>
            CallAsync<CustOrdTempl>(ApiRoutes.Weblog.ConnectCustOrdTempl_GetCustOrdTempl, null, Q("custOrdTemplId", custOrdTemplId));

        public Task<SwaggerResponse<CustOrdTemplList>> ConnectCustOrdTempl_GetCustOrdTemplHeaderListAsync() =>
            CallAsync<CustOrdTemplList>(ApiRoutes.Weblog.ConnectCustOrdTempl_GetCustOrdTemplHeaderList, null);

        /// <summary>
        /// custOrdId is a string here, but ConnectOrdView_ConfirmCustOrdAsync and
        /// ConnectOrdView_LoadCustOrdActiveMaterialListAsync take it as an int, so callers convert
        /// between the two.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfCustOrdLine>> ConnectCustomerOrder_PostAddCustOrdLineAsync(string suKey, int quantity, string custOrdId) =>
            CallAsync<ApiResponseOfCustOrdLine>(ApiRoutes.Weblog.ConnectCustomerOrder_PostAddCustOrdLine, null, Q("suKey", suKey), Q("quantity", quantity), Q("custOrdId", custOrdId));

        public Task<SwaggerResponse<ObservableCollection<DeliViewSingleOrdGrp>>> ConnectDeliView_ConnectOrdGrpDeliViewAsync(string deliId, string deliLineId) =>
            CallAsync<ObservableCollection<DeliViewSingleOrdGrp>>(ApiRoutes.Weblog.ConnectDeliView_ConnectOrdGrpDeliView, null, Q("deliId", deliId), Q("deliLineId", deliLineId));

        /// <summary>
        /// deliId is an int here, a string in the other delivery-view calls, and a long in
        /// ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregateAsync.
        /// </summary>
        public Task<SwaggerResponse<ObservableCollection<DeliViewBlockLine>>> ConnectDeliView_GetBlockedListByDeliAsync(int deliId) =>
            CallAsync<ObservableCollection<DeliViewBlockLine>>(ApiRoutes.Weblog.ConnectDeliView_GetBlockedListByDeli, null, Q("deliId", deliId));

        /// <summary>
        /// deliId is optional and defaults to null, while deliType is always required.
        /// </summary>
        public Task<SwaggerResponse<DeliViewDeliList>> ConnectDeliView_GetListOrdViewAsync(string deliType, string deliId = null) =>
            CallAsync<DeliViewDeliList>(ApiRoutes.Weblog.ConnectDeliView_GetListOrdView, null, Q("deliType", deliType), Q("deliId", deliId));

        public Task<SwaggerResponse<DeliViewSingleOrdGrp>> ConnectDeliView_GetSingleOrdViewAsync(string deliId, string custOrdGrpKey, string deliLineId) =>
            CallAsync<DeliViewSingleOrdGrp>(ApiRoutes.Weblog.ConnectDeliView_GetSingleOrdView, null, Q("deliId", deliId), Q("custOrdGrpKey", custOrdGrpKey), Q("deliLineId", deliLineId));

        /// <summary>
        /// Confirming a delivery sends its id and a version value, with no body.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfObject>> ConnectDeliView_PostConfirmDeliAsync(string deliId, int version) =>
            CallAsync<ApiResponseOfObject>(ApiRoutes.Weblog.ConnectDeliView_PostConfirmDeli, null, Q("deliId", deliId), Q("version", version));

        /// <summary>
        /// Carries two separate version values, version and lineVersion, next to the line id and
        /// quantity. Mixing up their order would send each one under the wrong query name.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfDeliViewSingleOrdGrp>> ConnectDeliView_PostUpdateOrdLineAsync(int deliLineId, int version, int lineVersion, int quantity) =>
            CallAsync<ApiResponseOfDeliViewSingleOrdGrp>(ApiRoutes.Weblog.ConnectDeliView_PostUpdateOrdLine, null, Q("deliLineId", deliLineId), Q("version", version), Q("lineVersion", lineVersion), Q("quantity", quantity));

        public Task<SwaggerResponse<DeliverySummaryAggregate>> ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregateAsync(long deliId) =>
            CallAsync<DeliverySummaryAggregate>(ApiRoutes.Weblog.ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregate, null, Q("deliId", deliId));

        /// <summary>
        /// refDistOrdLineId is a string that refers to an existing line, sent together with suKey
        /// and quantity.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfDistOrdLine>> ConnectDistOrd_PostAddDistOrdLineAsync(string suKey, int quantity, string refDistOrdLineId) =>
            CallAsync<ApiResponseOfDistOrdLine>(ApiRoutes.Weblog.ConnectDistOrd_PostAddDistOrdLine, null, Q("suKey", suKey), Q("quantity", quantity), Q("refDistOrdLineId", refDistOrdLineId));

        public Task<SwaggerResponse<GDPRAckRetReq>> ConnectGDPRAck_GetGDPRAckListAsync() =>
            CallAsync<GDPRAckRetReq>(ApiRoutes.Weblog.ConnectGDPRAck_GetGDPRAckList, null);

        /// <summary>
        /// deployKey and releaseKey are both strings passed as query entries, with no body.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfGDPRAckRetObj>> ConnectGDPRAck_PostGDPRAckRetReqAsync(string deployKey, string releaseKey) =>
            CallAsync<ApiResponseOfGDPRAckRetObj>(ApiRoutes.Weblog.ConnectGDPRAck_PostGDPRAckRetReq, null, Q("deployKey", deployKey), Q("releaseKey", releaseKey));

        /// <summary>
        /// Delete, patch and post all send the whole LocalEventView as body and return
        /// ApiResponseOfLocalEventView; only the route differs.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfLocalEventView>> ConnectLocalEvent_DeleteLocalEventAsync(LocalEventView localEventView) =>
            CallAsync<ApiResponseOfLocalEventView>(ApiRoutes.Weblog.ConnectLocalEvent_DeleteLocalEvent, localEventView);

        /// <summary>
        /// Reads one event by its int id and returns the bare LocalEventView.
        /// </summary>
        public Task<SwaggerResponse<LocalEventView>> ConnectLocalEvent_GetLocalEventAsync(int localEventId) =>
            CallAsync<LocalEventView>(ApiRoutes.Weblog.ConnectLocalEvent_GetLocalEvent, null, Q("localEventId", localEventId));

        public Task<SwaggerResponse<ApiResponseOfLocalEventView>> ConnectLocalEvent_PatchLocalEventAsync(LocalEventView localEventView) =>
            CallAsync<ApiResponseOfLocalEventView>(ApiRoutes.Weblog.ConnectLocalEvent_PatchLocalEvent, localEventView);

        public Task<SwaggerResponse<ApiResponseOfLocalEventView>> ConnectLocalEvent_PostLocalEventAsync(LocalEventView localEventView) =>
            CallAsync<ApiResponseOfLocalEventView>(ApiRoutes.Weblog.ConnectLocalEvent_PostLocalEvent, localEventView);

        public Task<SwaggerResponse<LookupList>> ConnectLookup_GetLookupListAsync() =>
            CallAsync<LookupList>(ApiRoutes.Weblog.ConnectLookup_GetLookupList, null);

        /// <summary>
        /// grpKey and distOrdId together select the candidates returned.
        /// </summary>
        public Task<SwaggerResponse<DistOrdLineCandidateList>> ConnectOrdView_AddDistOrdLineCandidateListAsync(int distOrdId, string grpKey) =>
            CallAsync<DistOrdLineCandidateList>(ApiRoutes.Weblog.ConnectOrdView_AddDistOrdLineCandidateList, null, Q("distOrdId", distOrdId), Q("grpKey", grpKey));

        /// <summary>
        /// Confirming sends three query entries: custOrdId as int, custOrdGrpKey and version.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfOrdViewSingleOrd>> ConnectOrdView_ConfirmCustOrdAsync(int custOrdId, string custOrdGrpKey, int version) =>
            CallAsync<ApiResponseOfOrdViewSingleOrd>(ApiRoutes.Weblog.ConnectOrdView_ConfirmCustOrd, null, Q("custOrdId", custOrdId), Q("custOrdGrpKey", custOrdGrpKey), Q("version", version));

        /// <summary>
        /// orderId defaults to null, mirroring ConnectDeliView_GetListOrdViewAsync with deliId.
        /// </summary>
        public Task<SwaggerResponse<OrdViewDeliList>> ConnectOrdView_GetListOrdViewAsync(string orderType, string orderId = null) =>
            CallAsync<OrdViewDeliList>(ApiRoutes.Weblog.ConnectOrdView_GetListOrdView, null, Q("orderType", orderType), Q("orderId", orderId));

        public Task<SwaggerResponse<OrdViewSingleOrd>> ConnectOrdView_GetSingleOrdViewAsync(string orderType, string orderId, string custOrdGrpKey) =>
            CallAsync<OrdViewSingleOrd>(ApiRoutes.Weblog.ConnectOrdView_GetSingleOrdView, null, Q("orderType", orderType), Q("orderId", orderId), Q("custOrdGrpKey", custOrdGrpKey));

        public Task<SwaggerResponse<ActiveSUList>> ConnectOrdView_LoadCustOrdActiveMaterialListAsync(int custOrdId) =>
            CallAsync<ActiveSUList>(ApiRoutes.Weblog.ConnectOrdView_LoadCustOrdActiveMaterialList, null, Q("custOrdId", custOrdId));

        /// <summary>
        /// objectType comes first, ahead of the same line id, two versions and quantity that the
        /// delivery-view update sends.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfOrdViewSingleOrd>> ConnectOrdView_PostUpdateOrdLineAsync(string objectType, int ordLineId, int version, int lineVersion, int quantity) =>
            CallAsync<ApiResponseOfOrdViewSingleOrd>(ApiRoutes.Weblog.ConnectOrdView_PostUpdateOrdLine, null, Q("objectType", objectType), Q("ordLineId", ordLineId), Q("version", version), Q("lineVersion", lineVersion), Q("quantity", quantity));

        public Task<SwaggerResponse<CustOrdTripInfoList>> ConnectProduct_GetGetDeliveriesForProductAsync(string suKey) =>
            CallAsync<CustOrdTripInfoList>(ApiRoutes.Weblog.ConnectProduct_GetGetDeliveriesForProduct, null, Q("suKey", suKey));

        /// <summary>
        /// fromDate is nullable but days is a plain int, so days is always sent with a concrete
        /// value, 0 included.
        /// </summary>
        public Task<SwaggerResponse<ActiveSUWithLogisticsInfo>> ConnectProduct_GetProductBySuKeyAsync(string suKey, System.DateTime? fromDate, int days) =>
            CallAsync<ActiveSUWithLogisticsInfo>(ApiRoutes.Weblog.ConnectProduct_GetProductBySuKey, null, Q("suKey", suKey), Q("fromDate", fromDate), Q("days", days));

        /// <summary>
        /// The reply is a bare collection of dates. transportGroupKey is passed with the date
        /// range.
        /// </summary>
        public Task<SwaggerResponse<ObservableCollection<System.DateTime>>> ConnectPromoQuest_ConnectGetAvailablePickupDateAsync(System.DateTime startDate, System.DateTime endDate, string transportGroupKey) =>
            CallAsync<ObservableCollection<System.DateTime>>(ApiRoutes.Weblog.ConnectPromoQuest_ConnectGetAvailablePickupDate, null, Q("startDate", startDate), Q("endDate", endDate), Q("transportGroupKey", transportGroupKey));

        /// <summary>
        /// promoQuestClocId is a long in this call and in the two put calls below.
        /// </summary>
        public Task<SwaggerResponse<PromoQuestDetList>> ConnectPromoQuest_GetPromoQuestDetListCloudAsync(long promoQuestClocId) =>
            CallAsync<PromoQuestDetList>(ApiRoutes.Weblog.ConnectPromoQuest_GetPromoQuestDetListCloud, null, Q("promoQuestClocId", promoQuestClocId));

        public Task<SwaggerResponse<PromoQuestPromoList>> ConnectPromoQuest_GetPromoQuestListCloudAsync(string listType, string promoQuestType) =>
            CallAsync<PromoQuestPromoList>(ApiRoutes.Weblog.ConnectPromoQuest_GetPromoQuestListCloud, null, Q("listType", listType), Q("promoQuestType", promoQuestType));

        public Task<SwaggerResponse<ApiResponseOfPromoQuestCloc>> ConnectPromoQuest_PutConfirmPromoQuestCloudAsync(long promoQuestClocId, int version) =>
            CallAsync<ApiResponseOfPromoQuestCloc>(ApiRoutes.Weblog.ConnectPromoQuest_PutConfirmPromoQuestCloud, null, Q("promoQuestClocId", promoQuestClocId), Q("version", version));

        /// <summary>
        /// comment and pickupDate are both optional in value but always passed as query entries;
        /// pickupDate is a nullable DateTime.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfPromoQuestCloc>> ConnectPromoQuest_PutPromoQuestClocCloudAsync(long promoQuestClocId, int version, string comment, System.DateTime? pickupDate) =>
            CallAsync<ApiResponseOfPromoQuestCloc>(ApiRoutes.Weblog.ConnectPromoQuest_PutPromoQuestClocCloud, null, Q("promoQuestClocId", promoQuestClocId), Q("version", version), Q("comment", comment), Q("pickupDate", pickupDate));

        /// <summary>
        /// quantity is a double here, unlike the int quantities elsewhere in this client, and it
        /// travels with a qtyUomKey string.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfPromoQuestDet>> ConnectPromoQuest_PutUpdatePromoQuestDetCloudAsync(long promoQuestDetId, int version, double quantity, string qtyUomKey) =>
            CallAsync<ApiResponseOfPromoQuestDet>(ApiRoutes.Weblog.ConnectPromoQuest_PutUpdatePromoQuestDetCloud, null, Q("promoQuestDetId", promoQuestDetId), Q("version", version), Q("quantity", quantity), Q("qtyUomKey", qtyUomKey));

        /// <summary>
        /// Returns ApiResponseOfListOfStatContAck for a group key and ack type, whereas
        /// ConnectStaticContent_PostStatContAckAsync takes a single statContId.
        /// </summary>
        public Task<SwaggerResponse<ApiResponseOfListOfStatContAck>> ConnectStaticContent_AllStatContAckAsync(string statContGroupKey, string ackType) =>
            CallAsync<ApiResponseOfListOfStatContAck>(ApiRoutes.Weblog.ConnectStaticContent_AllStatContAck, null, Q("statContGroupKey", statContGroupKey), Q("ackType", ackType));

        /// <summary>
        /// The reply is a string-keyed Dictionary of StaticContentOverview collections; sort is a
        /// free string query entry.
        /// </summary>
        public Task<SwaggerResponse<Dictionary<string, ObservableCollection<StaticContentOverview>>>> ConnectStaticContent_ConnectStaticContentOverviewAsync(System.DateTime startDate, System.DateTime endDate, string sort) =>
            CallAsync<Dictionary<string, ObservableCollection<StaticContentOverview>>>(ApiRoutes.Weblog.ConnectStaticContent_ConnectStaticContentOverview, null, Q("startDate", startDate), Q("endDate", endDate), Q("sort", sort));

        public Task<SwaggerResponse<ObservableCollection<StaticContent>>> ConnectStaticContent_GetStaticContentAsync(string statContGroupKey) =>
            CallAsync<ObservableCollection<StaticContent>>(ApiRoutes.Weblog.ConnectStaticContent_GetStaticContent, null, Q("statContGroupKey", statContGroupKey));

        public Task<SwaggerResponse<ApiResponseOfStatContAck>> ConnectStaticContent_PostStatContAckAsync(long statContId, string ackType) =>
            CallAsync<ApiResponseOfStatContAck>(ApiRoutes.Weblog.ConnectStaticContent_PostStatContAck, null, Q("statContId", statContId), Q("ackType", ackType));

        public Task<SwaggerResponse<BusinessEventListResult>> ConnectTradingCalendar_GetBusinessEventListAsync(System.DateTime startDate, System.DateTime endDate) =>
            CallAsync<BusinessEventListResult>(ApiRoutes.Weblog.ConnectTradingCalendar_GetBusinessEventList, null, Q("startDate", startDate), Q("endDate", endDate));

        /// <summary>
        /// The body type name RetrunRequestCreationModel is used exactly as declared.
        /// </summary>
        public Task<SwaggerResponse<ReturnRequestDetailsWrapper>> CustomerReturnRequest_ConnectCreateCustReturnRequestAsync(RetrunRequestCreationModel model) =>
            CallAsync<ReturnRequestDetailsWrapper>(ApiRoutes.Weblog.CustomerReturnRequest_ConnectCreateCustReturnRequest, model);

        /// <summary>
        /// Create, delete and list of return requests all return ReturnRequestDetailsWrapper.
        /// Delete needs both the long id and custRetReqType.
        /// </summary>
        public Task<SwaggerResponse<ReturnRequestDetailsWrapper>> CustomerReturnRequest_ConnectDeleteCustReturnRequestAsync(long custRetReqId, string custRetReqType) =>
            CallAsync<ReturnRequestDetailsWrapper>(ApiRoutes.Weblog.CustomerReturnRequest_ConnectDeleteCustReturnRequest, null, Q("custRetReqId", custRetReqId), Q("custRetReqType", custRetReqType));

        public Task<SwaggerResponse<ReturnRequestDetailsWrapper>> CustomerReturnRequest_ConnectListCustReturnRequestAsync(string listType, string custRetReqType) =>
            CallAsync<ReturnRequestDetailsWrapper>(ApiRoutes.Weblog.CustomerReturnRequest_ConnectListCustReturnRequest, null, Q("listType", listType), Q("custRetReqType", custRetReqType));

    }
}
