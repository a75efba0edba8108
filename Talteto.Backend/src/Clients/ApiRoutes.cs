namespace Talteto.Backend
{
    /// <summary>
    /// Every route of the four API clients, relative to the client's base address, and nothing else
    /// holds them: the backend stand-in server serves these same constants.
    /// A client method {Tag}_{Operation}Async calls the route "{Tag}/{Operation}".
    /// Query: the scalar arguments, named as listed, in the query string (an argument that is null
    /// is left out); DateTime as ISO 8601 round-trip text ("o"), numbers invariant, enums by name.
    /// Body: the one DTO argument, if any, as JSON (Newtonsoft, as the DTOs are annotated).
    /// Verb: MethodOf(route), from the operation's first word: Get/Load/List → GET, Put → PUT,
    /// Patch → PATCH, Delete → DELETE, anything else → POST.
    /// Answer: JSON of the result type named after "→". Headers come from the auth handlers:
    /// Authorization "Bearer &lt;token&gt;", TaltetoContext (base64 JSON of the current context),
    /// Ocp-Apim-Subscription-Key when configured.
    /// </summary>
    public static class ApiRoutes
    {
        public static string MethodOf(string route)
        {
            var operation = route.Substring(route.IndexOf('/') + 1);
            if (operation.StartsWith("Get") || operation.StartsWith("Load") || operation.StartsWith("List"))
                return "GET";
            if (operation.StartsWith("Put"))
                return "PUT";
            if (operation.StartsWith("Patch"))
                return "PATCH";
            if (operation.StartsWith("Delete"))
                return "DELETE";
            return "POST";
        }

        /// <summary>Talteto.Backend.Weblog.WeblogClient (types in Talteto.Backend.Weblog).</summary>
        public static class Weblog
        {
            /// <summary>query: clocKey → ActiveSUList</summary>
            public const string ConnectActiveMaterial_GetActiveMaterialList = "ConnectActiveMaterial/GetActiveMaterialList";
            /// <summary>→ BasketOrdHeader</summary>
            public const string ConnectBasketOrdLine_BasketOrdAggregate = "ConnectBasketOrdLine/BasketOrdAggregate";
            /// <summary>query: copyKey (int) → CustOrdTempl</summary>
            public const string ConnectBasketOrdLine_CopyLinesFromCustTemplateToBasketLines = "ConnectBasketOrdLine/CopyLinesFromCustTemplateToBasketLines";
            /// <summary>query: suId, quantity (int) → ApiResponseOfBasketOrdHeaderWithLine</summary>
            public const string ConnectBasketOrdLine_CreateBasketOrdLine = "ConnectBasketOrdLine/CreateBasketOrdLine";
            /// <summary>query: suId, version (int) → ApiResponseOfBasketOrdHeaderWithLine</summary>
            public const string ConnectBasketOrdLine_DeleteBasketOrdLine = "ConnectBasketOrdLine/DeleteBasketOrdLine";
            /// <summary>→ ApiResponseOfObject</summary>
            public const string ConnectBasketOrdLine_DeleteBasketOrder = "ConnectBasketOrdLine/DeleteBasketOrder";
            /// <summary>→ ShoppingBasketPlain</summary>
            public const string ConnectBasketOrdLine_GetBasketOrdPlain = "ConnectBasketOrdLine/GetBasketOrdPlain";
            /// <summary>query: startDate?, endDate? (DateTime) → BasketOrdDeliDatesHeader</summary>
            public const string ConnectBasketOrdLine_GetBasketOrder = "ConnectBasketOrdLine/GetBasketOrder";
            /// <summary>body: BasketOrderLinesToCutomerOrderWrapper → ApiResponseOfUpdateCustomerOrderWithBasketLinesResult</summary>
            public const string ConnectBasketOrdLine_PostBasketOrder = "ConnectBasketOrdLine/PostBasketOrder";
            /// <summary>query: suId, quantity (int), version (int) → ApiResponseOfBasketOrdHeaderWithLine</summary>
            public const string ConnectBasketOrdLine_UpdateBasketOrdLine = "ConnectBasketOrdLine/UpdateBasketOrdLine";
            /// <summary>query: busiObjId, busiObjType → ObservableCollection&lt;BusinessChangeLog&gt;</summary>
            public const string ConnectBusinessChangeLog_GetBusinessChangeLogByBusiObjId = "ConnectBusinessChangeLog/GetBusinessChangeLogByBusiObjId";
            /// <summary>body: CheckAndSwipeDataWrapper → ApiResponseOfObject</summary>
            public const string ConnectCheckAndSwipe_ConnectCheckAndSwipe = "ConnectCheckAndSwipe/ConnectCheckAndSwipe";
            /// <summary>query: date (DateTime) → CheckAndSwipe</summary>
            public const string ConnectCheckAndSwipe_GetConnectCheckAndSwipe = "ConnectCheckAndSwipe/GetConnectCheckAndSwipe";
            /// <summary>query: date (DateTime) → CheckAndSwipeHeader</summary>
            public const string ConnectCheckAndSwipe_GetConnectCheckAndSwipeHeader = "ConnectCheckAndSwipe/GetConnectCheckAndSwipeHeader";
            /// <summary>query: distDeliLineId → ApiResponseOfObject</summary>
            public const string ConnectCustClaim_CreateCancelCustClaimDeliLine = "ConnectCustClaim/CreateCancelCustClaimDeliLine";
            /// <summary>body: CustClaimCreate → ApiResponseOfCustClaim</summary>
            public const string ConnectCustClaim_CreateCustClaimStateDraft = "ConnectCustClaim/CreateCustClaimStateDraft";
            /// <summary>body: CustClaimCreate → ApiResponseOfCustClaim</summary>
            public const string ConnectCustClaim_CreateCustClaimStateOpen = "ConnectCustClaim/CreateCustClaimStateOpen";
            /// <summary>query: custClaimId (int), version (int) → ApiResponseOfObject</summary>
            public const string ConnectCustClaim_DeleteDraftCustClaim = "ConnectCustClaim/DeleteDraftCustClaim";
            /// <summary>query: size, custClaimId (int) → ObservableCollection&lt;Blob&gt; (SasUrl read)</summary>
            public const string ConnectCustClaim_GetCustClaimImageURLs = "ConnectCustClaim/GetCustClaimImageURLs";
            /// <summary>→ CustClaimMasterData</summary>
            public const string ConnectCustClaim_GetCustClaimMasterData = "ConnectCustClaim/GetCustClaimMasterData";
            /// <summary>query: custClaimId (int) → CustClaim</summary>
            public const string ConnectCustClaim_GetCustClaimWithDetailsById = "ConnectCustClaim/GetCustClaimWithDetailsById";
            /// <summary>→ CustClaimList</summary>
            public const string ConnectCustClaim_GetOpenCustClaimList = "ConnectCustClaim/GetOpenCustClaimList";
            /// <summary>query: suKey → CustClaimSUDeliList</summary>
            public const string ConnectCustClaim_GetSUDeliList = "ConnectCustClaim/GetSUDeliList";
            /// <summary>body: CustClaimUpdate; query: transfer ("NO_TRANSFER" / "DIRECT_TRANSFER") → ApiResponseOfCustClaim</summary>
            public const string ConnectCustClaim_UpdateCustClaim = "ConnectCustClaim/UpdateCustClaim";
            /// <summary>body: ImageData; query: custClaimId (int) → ApiResponseOfObject (the caller checks status 200)</summary>
            public const string ConnectCustClaim_UploadCustClaimImageBase64 = "ConnectCustClaim/UploadCustClaimImageBase64";
            /// <summary>query: custOrdTemplId (int) → CustOrdTempl</summary>
            public const string ConnectCustOrdTempl_GetCustOrdTempl = "ConnectCustOrdTempl/GetCustOrdTempl";
            /// <summary>→ CustOrdTemplList</summary>
            public const string ConnectCustOrdTempl_GetCustOrdTemplHeaderList = "ConnectCustOrdTempl/GetCustOrdTemplHeaderList";
            /// <summary>query: suKey, quantity (int), custOrdId → ApiResponseOfCustOrdLine</summary>
            public const string ConnectCustomerOrder_PostAddCustOrdLine = "ConnectCustomerOrder/PostAddCustOrdLine";
            /// <summary>query: deliId, deliLineId → ObservableCollection&lt;DeliViewSingleOrdGrp&gt;</summary>
            public const string ConnectDeliView_ConnectOrdGrpDeliView = "ConnectDeliView/ConnectOrdGrpDeliView";
            /// <summary>query: deliId (int) → ObservableCollection&lt;DeliViewBlockLine&gt;</summary>
            public const string ConnectDeliView_GetBlockedListByDeli = "ConnectDeliView/GetBlockedListByDeli";
            /// <summary>query: deliType ("ACTUAL" / "HISTORY"), deliId? → DeliViewDeliList</summary>
            public const string ConnectDeliView_GetListOrdView = "ConnectDeliView/GetListOrdView";
            /// <summary>query: deliId, custOrdGrpKey, deliLineId → DeliViewSingleOrdGrp</summary>
            public const string ConnectDeliView_GetSingleOrdView = "ConnectDeliView/GetSingleOrdView";
            /// <summary>query: deliId, version (int) → ApiResponseOfObject</summary>
            public const string ConnectDeliView_PostConfirmDeli = "ConnectDeliView/PostConfirmDeli";
            /// <summary>query: deliLineId (int), version (int), lineVersion (int), quantity (int) → ApiResponseOfDeliViewSingleOrdGrp</summary>
            public const string ConnectDeliView_PostUpdateOrdLine = "ConnectDeliView/PostUpdateOrdLine";
            /// <summary>query: deliId (long) → DeliverySummaryAggregate</summary>
            public const string ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregate = "ConnectDeliverySummary/ConnectLoadDeliverySummaryAggregate";
            /// <summary>query: suKey, quantity (int), refDistOrdLineId → ApiResponseOfDistOrdLine</summary>
            public const string ConnectDistOrd_PostAddDistOrdLine = "ConnectDistOrd/PostAddDistOrdLine";
            /// <summary>→ GDPRAckRetReq</summary>
            public const string ConnectGDPRAck_GetGDPRAckList = "ConnectGDPRAck/GetGDPRAckList";
            /// <summary>query: deployKey, releaseKey → ApiResponseOfGDPRAckRetObj</summary>
            public const string ConnectGDPRAck_PostGDPRAckRetReq = "ConnectGDPRAck/PostGDPRAckRetReq";
            /// <summary>body: LocalEventView → ApiResponseOfLocalEventView</summary>
            public const string ConnectLocalEvent_DeleteLocalEvent = "ConnectLocalEvent/DeleteLocalEvent";
            /// <summary>query: localEventId (int) → LocalEventView</summary>
            public const string ConnectLocalEvent_GetLocalEvent = "ConnectLocalEvent/GetLocalEvent";
            /// <summary>body: LocalEventView → ApiResponseOfLocalEventView</summary>
            public const string ConnectLocalEvent_PatchLocalEvent = "ConnectLocalEvent/PatchLocalEvent";
            /// <summary>body: LocalEventView → ApiResponseOfLocalEventView</summary>
            public const string ConnectLocalEvent_PostLocalEvent = "ConnectLocalEvent/PostLocalEvent";
            /// <summary>→ LookupList</summary>
            public const string ConnectLookup_GetLookupList = "ConnectLookup/GetLookupList";
            /// <summary>query: distOrdId (int), grpKey → DistOrdLineCandidateList</summary>
            public const string ConnectOrdView_AddDistOrdLineCandidateList = "ConnectOrdView/AddDistOrdLineCandidateList";
            /// <summary>query: custOrdId (int), custOrdGrpKey, version (int) → ApiResponseOfOrdViewSingleOrd</summary>
            public const string ConnectOrdView_ConfirmCustOrd = "ConnectOrdView/ConfirmCustOrd";
            /// <summary>query: orderType ("ACTUAL" / "HISTORY" / an order type), orderId? → OrdViewDeliList</summary>
            public const string ConnectOrdView_GetListOrdView = "ConnectOrdView/GetListOrdView";
            /// <summary>query: orderType, orderId, custOrdGrpKey → OrdViewSingleOrd</summary>
            public const string ConnectOrdView_GetSingleOrdView = "ConnectOrdView/GetSingleOrdView";
            /// <summary>query: custOrdId (int) → ActiveSUList</summary>
            public const string ConnectOrdView_LoadCustOrdActiveMaterialList = "ConnectOrdView/LoadCustOrdActiveMaterialList";
            /// <summary>query: objectType, ordLineId (int), version (int), lineVersion (int), quantity (int) → ApiResponseOfOrdViewSingleOrd</summary>
            public const string ConnectOrdView_PostUpdateOrdLine = "ConnectOrdView/PostUpdateOrdLine";
            /// <summary>query: suKey → CustOrdTripInfoList</summary>
            public const string ConnectProduct_GetGetDeliveriesForProduct = "ConnectProduct/GetGetDeliveriesForProduct";
            /// <summary>query: suKey, fromDate? (DateTime), days (int) → ActiveSUWithLogisticsInfo</summary>
            public const string ConnectProduct_GetProductBySuKey = "ConnectProduct/GetProductBySuKey";
            /// <summary>query: startDate, endDate (DateTime), transportGroupKey → ObservableCollection&lt;DateTime&gt;</summary>
            public const string ConnectPromoQuest_ConnectGetAvailablePickupDate = "ConnectPromoQuest/ConnectGetAvailablePickupDate";
            /// <summary>query: promoQuestClocId (long) → PromoQuestDetList</summary>
            public const string ConnectPromoQuest_GetPromoQuestDetListCloud = "ConnectPromoQuest/GetPromoQuestDetListCloud";
            /// <summary>query: listType ("ACTUAL"), promoQuestType ("PROMORETQUEST") → PromoQuestPromoList</summary>
            public const string ConnectPromoQuest_GetPromoQuestListCloud = "ConnectPromoQuest/GetPromoQuestListCloud";
            /// <summary>query: promoQuestClocId (long), version (int) → ApiResponseOfPromoQuestCloc</summary>
            public const string ConnectPromoQuest_PutConfirmPromoQuestCloud = "ConnectPromoQuest/PutConfirmPromoQuestCloud";
            /// <summary>query: promoQuestClocId (long), version (int), comment?, pickupDate? (DateTime) → ApiResponseOfPromoQuestCloc</summary>
            public const string ConnectPromoQuest_PutPromoQuestClocCloud = "ConnectPromoQuest/PutPromoQuestClocCloud";
            /// <summary>query: promoQuestDetId (long), version (int), quantity (double), qtyUomKey → ApiResponseOfPromoQuestDet</summary>
            public const string ConnectPromoQuest_PutUpdatePromoQuestDetCloud = "ConnectPromoQuest/PutUpdatePromoQuestDetCloud";
            /// <summary>query: statContGroupKey ("MOTD"), ackType ("READ") → ApiResponseOfListOfStatContAck</summary>
            public const string ConnectStaticContent_AllStatContAck = "ConnectStaticContent/AllStatContAck";
            /// <summary>query: startDate, endDate (DateTime), sort → Dictionary&lt;string, ObservableCollection&lt;StaticContentOverview&gt;&gt;</summary>
            public const string ConnectStaticContent_ConnectStaticContentOverview = "ConnectStaticContent/ConnectStaticContentOverview";
            /// <summary>query: statContGroupKey ("DOC" / "DRIVERHANDBOOK") → ObservableCollection&lt;StaticContent&gt;</summary>
            public const string ConnectStaticContent_GetStaticContent = "ConnectStaticContent/GetStaticContent";
            /// <summary>query: statContId (long), ackType → ApiResponseOfStatContAck</summary>
            public const string ConnectStaticContent_PostStatContAck = "ConnectStaticContent/PostStatContAck";
            /// <summary>query: startDate, endDate (DateTime) → BusinessEventListResult</summary>
            public const string ConnectTradingCalendar_GetBusinessEventList = "ConnectTradingCalendar/GetBusinessEventList";
            /// <summary>body: RetrunRequestCreationModel → ReturnRequestDetailsWrapper</summary>
            public const string CustomerReturnRequest_ConnectCreateCustReturnRequest = "CustomerReturnRequest/ConnectCreateCustReturnRequest";
            /// <summary>query: custRetReqId (long), custRetReqType → ReturnRequestDetailsWrapper</summary>
            public const string CustomerReturnRequest_ConnectDeleteCustReturnRequest = "CustomerReturnRequest/ConnectDeleteCustReturnRequest";
            /// <summary>query: listType ("ACTUAL"), custRetReqType → ReturnRequestDetailsWrapper</summary>
            public const string CustomerReturnRequest_ConnectListCustReturnRequest = "CustomerReturnRequest/ConnectListCustReturnRequest";
        }

        /// <summary>Talteto.Backend.Context.ContextClient (types in Talteto.Backend.Context).</summary>
        public static class Context
        {
            /// <summary>→ AuthCtx</summary>
            public const string Authorization_GetAuthCtx = "Authorization/GetAuthCtx";
            /// <summary>query: displayId, applKey, envKey → ObservableCollection&lt;TaltetoContext&gt;</summary>
            public const string Context_GetContext = "Context/GetContext";
            /// <summary>query: applKey, deployKey, appState → ObservableCollection&lt;ReleasedObject&gt;</summary>
            public const string ReleasedObject_GetContext = "ReleasedObject/GetContext";
        }

        /// <summary>Talteto.Backend.Admin.AdminClient (types in Talteto.Backend.Admin).</summary>
        public static class Admin
        {
            /// <summary>query: context (base64 JSON of the provider credentials) → UserProfileResult</summary>
            public const string UserProfile_GetUserActiveDirectoryProfile = "UserProfile/GetUserActiveDirectoryProfile";
            /// <summary>body: the photo bytes (byte[], as a JSON base64 string); query: context → UserProfileResult</summary>
            public const string UserProfile_SetUserThumbnailPhoto = "UserProfile/SetUserThumbnailPhoto";
            /// <summary>body: UserProfileDataForUpdate; query: context → UserProfileResult</summary>
            public const string UserProfile_UpdateUserProfile = "UserProfile/UpdateUserProfile";
        }

        /// <summary>Talteto.Backend.Driver.TransportClient (types in Talteto.Backend.Driver).</summary>
        public static class Transport
        {
            /// <summary>body: DelayUpdateRequestWrapper; query: eventId (long) → ReturnObject&lt;DelayResponse&gt;</summary>
            public const string Delays_DeleteDelayEvent = "Delays/DeleteDelayEvent";
            /// <summary>query: authkey → DelayMasterdata</summary>
            public const string Delays_GetDelayMasterdata = "Delays/GetDelayMasterdata";
            /// <summary>query: distTripKey → TripDelayEventsResponse</summary>
            public const string Delays_GetTripDelayEvents = "Delays/GetTripDelayEvents";
            /// <summary>body: DelayRequest → ReturnObject&lt;DelayResponse&gt;</summary>
            public const string Delays_PostDelayEvent = "Delays/PostDelayEvent";
            /// <summary>body: DelayUpdateRequestWrapper; query: eventId (long) → ReturnObject&lt;DelayResponse&gt;</summary>
            public const string Delays_PutDelayEvent = "Delays/PutDelayEvent";
            /// <summary>body: DistTripExeAllocationBody → TripAllocationResponseDto</summary>
            public const string DistTripAllocation_Allocate = "DistTripAllocation/Allocate";
            /// <summary>query: fromDate, toDate (DateTime) → AllocationListResultDto</summary>
            public const string DistTripAllocation_GetAllocationList = "DistTripAllocation/GetAllocationList";
            /// <summary>body: UnallocateTripWrapper → ReturnObject&lt;object&gt;</summary>
            public const string DistTripAllocation_Unallocate = "DistTripAllocation/Unallocate";
            /// <summary>query: distTripKey → ReturnObject&lt;object&gt;</summary>
            public const string DistTripAssign_Assign = "DistTripAssign/Assign";
            /// <summary>query: distTripKey → DistTripInfo</summary>
            public const string DistTripAssign_GetDistTripInfo = "DistTripAssign/GetDistTripInfo";
            /// <summary>query: distTripKey, authkey → ReturnObject&lt;object&gt;</summary>
            public const string DistTripAssign_UnAssign = "DistTripAssign/UnAssign";
            /// <summary>query: fromDate, toDate (DateTime), authkey → TripPlanOverviewList</summary>
            public const string DistTripPlanOverview_DistTripPlanOverviewList = "DistTripPlanOverview/DistTripPlanOverviewList";
            /// <summary>query: tripDate (DateTime), authkey → DayTripPlan</summary>
            public const string DistTripPlanOverview_GetDistTripPlan = "DistTripPlanOverview/GetDistTripPlan";
            /// <summary>query: fromDate, toDate (DateTime), authkey, dckey? → ObservableCollection&lt;Trip&gt;</summary>
            public const string DistTripPool_GetPool = "DistTripPool/GetPool";
            /// <summary>query: authkey → DistributionCenterList</summary>
            public const string DistTripPool_GetTripDistribtionCenters = "DistTripPool/GetTripDistribtionCenters";
            /// <summary>query: authkey → Driver</summary>
            public const string Driver_Get = "Driver/Get";
            /// <summary>body: NoteImageData; query: objType (ObjType name), objId (int) → ReturnObject&lt;object&gt;</summary>
            public const string NoteImage_TrxNoteImage = "NoteImage/TrxNoteImage";
            /// <summary>query: authkey → ReturnableAssetMasterData</summary>
            public const string ReturnableAssets_GetMasterData = "ReturnableAssets/GetMasterData";
            /// <summary>body: TripResultWrapper → ReturnObject&lt;object&gt;</summary>
            public const string TripResults_PostDistTripTask_1 = "TripResults/PostDistTripTask_1";
            /// <summary>body: TripStopResult → ReturnObject&lt;object&gt;</summary>
            public const string TripResults_PostDistTripTask_2 = "TripResults/PostDistTripTask_2";
            /// <summary>query: authkey, dcKey? → DistTruckTrailerListResponse</summary>
            public const string TruckTrailer_GetDistTruckTrailerList = "TruckTrailer/GetDistTruckTrailerList";
        }
    }
}
