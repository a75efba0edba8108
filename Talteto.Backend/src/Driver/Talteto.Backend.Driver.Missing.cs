/*
 * Declares Json.NET data classes for the driver side: trip and allocation shapes, delay master
 * data and delay events, trip and stop results with questions, signatures, notes and barcode
 * drops, note images, returnable-asset master data, and two enums. Every property pairs a
 * camelCase JsonProperty name with Required.Default and NullValueHandling.Ignore, so a member may
 * be absent in a reply and null members are left out when a request is written. Results nest from
 * TripResultWrapper or TripStopResult through task results down to questions, signatures, notes
 * and barcodes. TransportClient sends or receives the top-level types, and the JSON names are the
 * contract with the server.
 */
namespace Talteto.Backend.Driver
{
    using System = global::System;

    // Driver DTOs that the Driver API files and Talteto.Shared's mappings use and that the first commit
    // does not hold; members as their readers use them.

    public class TripWithAllocation : Trip
    {
        /// <summary>
        /// Adds allocation data to the inherited Trip members. A reply without it leaves
        /// AllocationInfo null, so readers check it before reaching AllocationInfo.Driver.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("allocationInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AllocationInfo AllocationInfo { get; set; }

        /// <summary>
        /// LoaderType is a plain string, not an enum, so any value the server sends is kept as it
        /// is.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("loaderType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LoaderType { get; set; }
    }

    /// <summary>
    /// Holds only the allocated Driver; reaching it from a trip passes through two links that can
    /// each be null.
    /// </summary>
    public class AllocationInfo
    {
        [Newtonsoft.Json.JsonProperty("driver", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Driver Driver { get; set; }
    }

    /// <summary>
    /// Groups ids, a description, a type key, optional coordinates, a Bc and an AddressWithGln into
    /// one JSON object.
    /// </summary>
    public class Busp
    {
        [Newtonsoft.Json.JsonProperty("distBuspId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistBuspId { get; set; }

        [Newtonsoft.Json.JsonProperty("distBuspKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBuspKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("distBuspTypeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBuspTypeKey { get; set; }

        /// <summary>
        /// Latitude and longitude are separate nullable doubles, so one can arrive without the
        /// other; code that places a point checks both.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("geoPosLatitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? GeoPosLatitude { get; set; }

        [Newtonsoft.Json.JsonProperty("geoPosLongitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? GeoPosLongitude { get; set; }

        /// <summary>
        /// The property is named DistBc but its type is Bc, not the DistBc class declared further
        /// down. The two have the same three members but are distinct types and cannot be assigned
        /// to each other.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distBc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Bc DistBc { get; set; }

        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AddressWithGln Address { get; set; }
    }

    /// <summary>
    /// Holds a nullable long id, a string key and a long description.
    /// </summary>
    public class Bc
    {
        [Newtonsoft.Json.JsonProperty("distBcId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistBcId { get; set; }

        [Newtonsoft.Json.JsonProperty("distBcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBcKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>
    /// Adds gln to the inherited Address members; Json.NET reads and writes base and derived
    /// properties as one flat JSON object.
    /// </summary>
    public class AddressWithGln : Address
    {
        [Newtonsoft.Json.JsonProperty("gln", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Gln { get; set; }
    }

    /// <summary>
    /// CountryKey is a nullable long while IsoCodeKey is a string, so a lookup by key and a lookup
    /// by ISO code use different types.
    /// </summary>
    public class Country
    {
        [Newtonsoft.Json.JsonProperty("countryKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CountryKey { get; set; }

        [Newtonsoft.Json.JsonProperty("isoCodeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsoCodeKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>
    /// Holds one answer to a question: NumVal, CharVal and DateVal are separate nullable slots, the
    /// sender decides which to fill, and null slots are left out when written.
    /// </summary>
    public class TrxQuestResponse
    {
        [Newtonsoft.Json.JsonProperty("trxQuestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxQuestId { get; set; }

        [Newtonsoft.Json.JsonProperty("trxCfgQuestKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgQuestKey { get; set; }

        /// <summary>
        /// Being a double, NumVal carries integer answers as floating point as well.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NumVal { get; set; }

        [Newtonsoft.Json.JsonProperty("charVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CharVal { get; set; }

        [Newtonsoft.Json.JsonProperty("dateVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateVal { get; set; }
    }

    /// <summary>
    /// The signature image travels as Base64 text with its MIME type alongside; both are needed to
    /// turn the text back into an image.
    /// </summary>
    public class TrxSignature
    {
        [Newtonsoft.Json.JsonProperty("signedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignedBy { get; set; }

        [Newtonsoft.Json.JsonProperty("signatureBase64", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignatureBase64 { get; set; }

        [Newtonsoft.Json.JsonProperty("signatureMimeType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignatureMimeType { get; set; }

        [Newtonsoft.Json.JsonProperty("signatureComment", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignatureComment { get; set; }

        /// <summary>
        /// SignDate is nullable and, like the other members, is left out when null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("signDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? SignDate { get; set; }
    }

    /// <summary>
    /// NoteRefUuid links a note to the NoteImageData objects that carry the same Guid.
    /// </summary>
    public class TrxNote
    {
        [Newtonsoft.Json.JsonProperty("noteText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NoteText { get; set; }

        [Newtonsoft.Json.JsonProperty("noteRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? NoteRefUuid { get; set; }
    }

    /// <summary>
    /// Only the PromoReturns collection is declared; a null list is left out when written.
    /// </summary>
    public class TrxReturnableGoods
    {
        [Newtonsoft.Json.JsonProperty("promoReturns", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<PromoReturn> PromoReturns { get; set; }
    }

    /// <summary>
    /// Wraps one stop inside TripDelayEventsResponse.DistTripStop.
    /// </summary>
    public class TripDelayEventWrapper
    {
        [Newtonsoft.Json.JsonProperty("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripStopWithDelays DistTripStop { get; set; }
    }

    /// <summary>
    /// Adds no members, so it reads and writes exactly like TripStopWithQipDto.
    /// </summary>
    public class TripStopWithDelays : TripStopWithQipDto
    {
    }

    /// <summary>
    ///     _0: ALLOCATED, _1: NOT_ALLOCATED.
    /// </summary>
    public enum TripAssignableInfoAssignableInfoKey
    {
        /// <summary>
        /// The integer values 0 and 1 stay fixed. EnumMember supplies ALLOCATED and NOT_ALLOCATED
        /// as wire strings, which Json.NET uses only when a string enum converter applies;
        /// otherwise the numbers are written.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "ALLOCATED")]
        _0 = 0,

        [System.Runtime.Serialization.EnumMember(Value = "NOT_ALLOCATED")]
        _1 = 1,
    }

    /// <summary>A distribution centre as the Transport API names it in delay master data.</summary>
    public class DistBc
    {
        /// <summary>
        /// Has the same members as Bc but is a separate class; DelayPunctualityRangeDto.DistBc uses
        /// this type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distBcId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistBcId { get; set; }

        [Newtonsoft.Json.JsonProperty("distBcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBcKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    /// <summary>The proposals, stop reasons and punctuality ranges offered when a delay is entered.</summary>
    public class DelayMasterdata
    {
        /// <summary>
        /// The JSON name delayPropoals is spelled exactly as it stands; any other spelling here
        /// would leave DelayPropoals null after reading.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayPropoals", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DelayProposalDto> DelayPropoals { get; set; }

        /// <summary>
        /// The element type comes from the Weblog namespace, so the Transport delay master data
        /// shares Weblog's DelayReason.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayStopReasons", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<Weblog.DelayReason> DelayStopReasons { get; set; }

        /// <summary>
        /// Each range carries its own DistBc, so one reply can hold ranges for several centres.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("punctualityRanges", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DelayPunctualityRangeDto> PunctualityRanges { get; set; }
    }

    /// <summary>
    /// DelayMinutes is a nullable int, so a proposal without a length reads as null rather than 0.
    /// </summary>
    public class DelayProposalDto
    {
        [Newtonsoft.Json.JsonProperty("delayProposalId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DelayProposalId { get; set; }

        [Newtonsoft.Json.JsonProperty("delayProposalKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DelayProposalKey { get; set; }

        [Newtonsoft.Json.JsonProperty("delayMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DelayMinutes { get; set; }
    }

    /// <summary>
    /// Either bound can be null, and this class does not check that LowerRangeMinutes is below
    /// UpperRangeMinutes.
    /// </summary>
    public class DelayPunctualityRangeDto
    {
        [Newtonsoft.Json.JsonProperty("punctualityRangeId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? PunctualityRangeId { get; set; }

        [Newtonsoft.Json.JsonProperty("punctualityRangeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PunctualityRangeKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distBc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistBc DistBc { get; set; }

        [Newtonsoft.Json.JsonProperty("lowerRangeMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LowerRangeMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("upperRangeMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpperRangeMinutes { get; set; }
    }

    /// <summary>The delay events of every stop of a trip.</summary>
    public class TripDelayEventsResponse
    {
        /// <summary>
        /// Despite the singular JSON name, this holds one TripDelayEventWrapper for each stop.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TripDelayEventWrapper> DistTripStop { get; set; }
    }

    /// <summary>A change (or, with IsDeleting, a removal) of a delay event already sent.</summary>
    public class DelayUpdateRequestWrapper
    {
        /// <summary>
        /// Uses the same JSON name distTripStop as TripDelayEventsResponse but holds a single
        /// DelayUpdateRequest instead of a collection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DelayUpdateRequest DistTripStop { get; set; }
    }

    /// <summary>
    /// Id and DelayEvent are both optional on the wire because of NullValueHandling.Ignore.
    /// </summary>
    public class DelayUpdateRequest
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [Newtonsoft.Json.JsonProperty("delayEvent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DelayEventUpdate DelayEvent { get; set; }
    }

    /// <summary>
    /// EventId, DelayMinutes and DelayLastModifiedAt are nullable, while IsDeleting is not.
    /// </summary>
    public class DelayEventUpdate
    {
        [Newtonsoft.Json.JsonProperty("eventId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? EventId { get; set; }

        [Newtonsoft.Json.JsonProperty("delayMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DelayMinutes { get; set; }

        /// <summary>
        /// DelayLastModifiedAt is a nullable DateTime and is left out when null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayLastModifiedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DelayLastModifiedAt { get; set; }

        /// <summary>
        /// As a non-nullable bool it is never skipped by NullValueHandling: false is always
        /// written, and a reply without the member reads as false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isDeleting", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsDeleting { get; set; }
    }

    /// <summary>The driver's trip dates between two dates: all trips and the ones still allocatable.</summary>
    public class TripPlanOverviewList
    {
        /// <summary>
        /// Driver holds a DriverSimpleInfo, not the full Driver type that
        /// TransportClient.Driver_GetAsync returns.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("driver", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DriverSimpleInfo Driver { get; set; }

        /// <summary>
        /// Both lists hold dates only, not trip objects.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("trips", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<System.DateTime> Trips { get; set; }

        [Newtonsoft.Json.JsonProperty("allocatableTrips", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<System.DateTime> AllocatableTrips { get; set; }
    }

    /// <summary>
    /// Days holds one DailyTripPlanSummary per day.
    /// </summary>
    public class TripPlanOverview
    {
        [Newtonsoft.Json.JsonProperty("days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DailyTripPlanSummary> Days { get; set; }
    }

    /// <summary>
    /// AllocatableTrips is a nullable int count here, while the same JSON name in
    /// TripPlanOverviewList holds a list of dates.
    /// </summary>
    public class DailyTripPlanSummary
    {
        [Newtonsoft.Json.JsonProperty("dayKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DayKey { get; set; }

        [Newtonsoft.Json.JsonProperty("totalNumberOfTrips", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TotalNumberOfTrips { get; set; }

        [Newtonsoft.Json.JsonProperty("allocatableTrips", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AllocatableTrips { get; set; }
    }

    /// <summary>The results of a trip's own tasks, sent at start and end of DC.</summary>
    public class TripResultWrapper
    {
        /// <summary>
        /// Trip holds the TripResult that TransportClient.TripResults_PostDistTripTask_1Async
        /// sends.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("trip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripResult Trip { get; set; }
    }

    /// <summary>
    /// Combines the ids of the trip with its list of task results.
    /// </summary>
    public class TripResult
    {
        [Newtonsoft.Json.JsonProperty("distTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripId DistTrip { get; set; }

        [Newtonsoft.Json.JsonProperty("trxTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxTripId TrxTrip { get; set; }

        [Newtonsoft.Json.JsonProperty("trxTripTasks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxTripTaskResult> TrxTripTasks { get; set; }
    }

    /// <summary>The results of a stop's tasks.</summary>
    public class TripStopResult
    {
        /// <summary>
        /// Identifies the trip and the stop separately, then carries the stop-level record and its
        /// task results.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripId DistTrip { get; set; }

        [Newtonsoft.Json.JsonProperty("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripStopId DistTripStop { get; set; }

        [Newtonsoft.Json.JsonProperty("trxStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxStop TrxStop { get; set; }

        [Newtonsoft.Json.JsonProperty("trxStopTasks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxStopTaskResult> TrxStopTasks { get; set; }
    }

    /// <summary>
    /// TrxCfgTaskType is a plain string that names the configured task the response belongs to.
    /// </summary>
    public class TrxTripTaskResult
    {
        [Newtonsoft.Json.JsonProperty("trxTripTaskId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxTripTaskId { get; set; }

        [Newtonsoft.Json.JsonProperty("trxCfgTaskType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskType { get; set; }

        [Newtonsoft.Json.JsonProperty("response", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxTripTaskResponse Response { get; set; }
    }

    /// <summary>
    /// Every member is optional, so one response class serves task types that fill different parts.
    /// </summary>
    public class TrxTripTaskResponse
    {
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        /// <summary>
        /// ActDepartDate and ActReturnDate are independent nullable values; either can be sent
        /// without the other.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("actDepartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActDepartDate { get; set; }

        [Newtonsoft.Json.JsonProperty("actReturnDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActReturnDate { get; set; }

        [Newtonsoft.Json.JsonProperty("trxQuests", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxQuestResponse> TrxQuests { get; set; }

        [Newtonsoft.Json.JsonProperty("trxSignatures", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxSignature> TrxSignatures { get; set; }

        [Newtonsoft.Json.JsonProperty("trxNotes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxNote> TrxNotes { get; set; }

        /// <summary>
        /// Barcodes are grouped under the drop location they were dropped at.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("barcodeDrops", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<BarcodeDropLocation> BarcodeDrops { get; set; }
    }

    /// <summary>
    /// One DropLocationKey with all barcodes dropped there.
    /// </summary>
    public class BarcodeDropLocation
    {
        [Newtonsoft.Json.JsonProperty("dropLocationKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DropLocationKey { get; set; }

        [Newtonsoft.Json.JsonProperty("barcodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<BarcodeDrop> Barcodes { get; set; }
    }

    /// <summary>
    /// DropDate is nullable, so a barcode can be sent without a time.
    /// </summary>
    public class BarcodeDrop
    {
        [Newtonsoft.Json.JsonProperty("barcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Barcode { get; set; }

        [Newtonsoft.Json.JsonProperty("dropDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DropDate { get; set; }
    }

    /// <summary>One image of a note, sent on its own after the note.</summary>
    public class NoteImageData
    {
        /// <summary>
        /// This Guid matches TrxNote.NoteRefUuid; without it the image cannot be tied to its note.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("noteRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? NoteRefUuid { get; set; }

        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Extension is held separately because Base64Image carries only the encoded image data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("extension", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Extension { get; set; }

        /// <summary>
        /// The whole image is one Base64 string, so large images make large request bodies.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("base64Image", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Base64Image { get; set; }
    }

    /// <summary>The returnable assets (empties) a driver may collect.</summary>
    public class ReturnableAssetMasterData
    {
        /// <summary>
        /// The reply holds a single collection of ReturnableAsset under the JSON name distRas.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<ReturnableAsset> DistRas { get; set; }
    }

    /// <summary>
    /// Each asset carries its own visual variants, sub-assets and per-centre entries as nested
    /// lists.
    /// </summary>
    public class ReturnableAsset
    {
        [Newtonsoft.Json.JsonProperty("distRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistRaId { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaLongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaPicturePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaPicturePath { get; set; }

        /// <summary>
        /// VisualRa and SubRas are separate lists of VisualReturnableAsset and SubReturnableAsset.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("visualRa", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<VisualReturnableAsset> VisualRa { get; set; }

        [Newtonsoft.Json.JsonProperty("subRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<SubReturnableAsset> SubRas { get; set; }

        /// <summary>
        /// DistBcs uses DistBc2, whose members differ from both Bc and DistBc.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distBcs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistBc2> DistBcs { get; set; }
    }

    public class VisualReturnableAsset
    {
        [Newtonsoft.Json.JsonProperty("visualRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? VisualRaId { get; set; }

        [Newtonsoft.Json.JsonProperty("visualRaKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VisualRaKey { get; set; }

        [Newtonsoft.Json.JsonProperty("visualRaLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VisualRaLongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("picturePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PicturePath { get; set; }
    }

    public class SubReturnableAsset
    {
        [Newtonsoft.Json.JsonProperty("subRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SubRaId { get; set; }

        [Newtonsoft.Json.JsonProperty("subRaKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubRaKey { get; set; }

        [Newtonsoft.Json.JsonProperty("subRaLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubRaLongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("subRaPicturePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SubRaPicturePath { get; set; }
    }

    /// <summary>
    /// FavLevel is a nullable int, and Deliverable and Returnable are nullable bools, so a missing
    /// flag reads as null, not false.
    /// </summary>
    public class DistBc2
    {
        [Newtonsoft.Json.JsonProperty("distBcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBcKey { get; set; }

        [Newtonsoft.Json.JsonProperty("favLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FavLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("deliverable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Deliverable { get; set; }

        [Newtonsoft.Json.JsonProperty("returnable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Returnable { get; set; }
    }

    /// <summary>The distribution centres that have trips in the pool.</summary>
    public class DistributionCenterList
    {
        /// <summary>
        /// Dcs is the only member, a collection of DistributionCenter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dcs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistributionCenter> Dcs { get; set; }
    }

    /// <summary>The object a note image belongs to.</summary>
    public enum ObjType
    {
        /// <summary>
        /// The explicit values 0 to 5 carry no EnumMember attributes.
        /// TransportClient.NoteImage_TrxNoteImageAsync passes one of them as the objType query
        /// entry.
        /// </summary>
        TrxStop = 0,
        LocationEquipment = 1,
        LocationEquipmentModel = 2,
        Promotion = 3,
        PromotionDetail = 4,
        RetReq = 5,
    }
}
