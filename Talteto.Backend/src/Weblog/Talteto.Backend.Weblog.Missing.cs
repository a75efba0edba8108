/*
 * Describes the JSON shapes the backend uses to read and write Weblog payloads with
 * Newtonsoft.Json: trip-stop delay fields, shipping-unit and business-event lists, return-request
 * answers, and the delivery summary tree. DeliverySummaryAggregate is the root of that tree and
 * holds drivers, freight groups, barcode lists, unload and pickup headers with their lines, QIP
 * answers, store feedback and a signature. Note is shared by store feedback and QIP answers. Every
 * member is nullable and bound to an explicit JSON key, so a payload may leave out any key and
 * still deserialize, and serialization skips every null member. None of the types has logic, so
 * callers must null-check each value and collection before use.
 */
namespace Talteto.Backend.Weblog
{
    // Weblog DTOs that Talteto.Shared reads and the first commit does not hold; members as their readers
    // use them.

    /// <summary>The delay fields the Transport API sends with each event of a trip stop.</summary>
    public partial class DelayEvent
    {
        /// <summary>
        /// DelayEvent is partial, so other parts of the same class in this assembly and namespace
        /// add to the same JSON contract. Each nullable type lets a missing key stay null instead
        /// of becoming the type's default value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayLastModifiedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DelayLastModifiedAt { get; set; }

        /// <summary>
        /// When the key is present, Json.NET must parse the text as a GUID. By default, malformed
        /// text makes the whole event fail to deserialize rather than leaving this property null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? DelayRefUuid { get; set; }

        /// <summary>
        /// The property has three states. Both {"delayWasPropagated":null} and {} leave it null,
        /// and {"delayWasPropagated":false} gives false, so readers must not treat null as false
        /// without choosing to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayWasPropagated", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DelayWasPropagated { get; set; }
    }

    /// <summary>The shipping units a customer may order.</summary>
    public class ActiveSUList
    {
        /// <summary>
        /// With Required.Default and NullValueHandling.Ignore, a missing or null key leaves
        /// ActiveSUs null, while an empty JSON array gives an empty collection. Enumerating
        /// therefore needs a null check. ObservableCollection raises CollectionChanged on later
        /// adds and removes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("activeSUs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<ActiveShippingUnit> ActiveSUs { get; set; }

        /// <summary>
        /// Json.NET's default RoundtripKind handling keeps the parsed kind. A value ending in Z
        /// comes back as UTC, and a value with an offset is converted to local time, so comparisons
        /// against the current time should use matching kinds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nextRefreshTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? NextRefreshTime { get; set; }
    }

    /// <summary>The business events of the trading calendar, with the return info.</summary>
    public class BusinessEventListResult
    {
        /// <summary>
        /// ApiReturnInfo and BusinessEventList are set independently, so a result with return info
        /// but a null list is a valid shape and must be handled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("businessEventList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BusinessEventList BusinessEventList { get; set; }
    }

    /// <summary>The customer return requests of a list, create or delete call.</summary>
    public class ReturnRequestDetailsWrapper
    {
        /// <summary>
        /// The same wrapper carries list, create and delete answers. An answer without the key
        /// leaves CustReturnRequests null, while an empty array gives an empty collection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("custReturnRequests", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<ReturnRequestDetails> CustReturnRequests { get; set; }
    }

    /// <summary>Everything about one finished delivery: times, drivers, freight, returnables, QIP, feedback, signature.</summary>
    public class DeliverySummaryAggregate
    {
        /// <summary>
        /// Identifiers here are long?. A JSON number outside the long range makes deserialization
        /// fail instead of producing null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("suppDCClaimId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? SuppDCClaimId { get; set; }

        /// <summary>
        /// Keys are plain strings with no format check, so any text, including an empty string,
        /// passes through unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeliKey { get; set; }

        [Newtonsoft.Json.JsonProperty("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }

        /// <summary>
        /// The three dates are independent and never compared here. Any lateness computed from
        /// PlannedArrivalDate and ActualArrivalDate gives null under lifted nullable arithmetic if
        /// either date is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DeliDate { get; set; }

        [Newtonsoft.Json.JsonProperty("plannedArrivalDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedArrivalDate { get; set; }

        [Newtonsoft.Json.JsonProperty("actualArrivalDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ActualArrivalDate { get; set; }

        /// <summary>
        /// TruckId and TrailerId are separate optional ids. A null value means the key was absent
        /// or null, not an id of zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("truckId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TruckId { get; set; }

        [Newtonsoft.Json.JsonProperty("trailerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrailerId { get; set; }

        /// <summary>
        /// Nothing ties the availability flags to the OneWayEmpties and ChildAidBags lists. A
        /// payload with a flag set to true and the matching list absent deserializes without error.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("availableOneWayEmpties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AvailableOneWayEmpties { get; set; }

        [Newtonsoft.Json.JsonProperty("availableChildAidBags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AvailableChildAidBags { get; set; }

        /// <summary>
        /// Both barcode lists use DeliverySummaryBarcode, so each element must be an object like
        /// {"barcode":"..."}. A bare string array fails to convert to this element type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oneWayEmpties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliverySummaryBarcode> OneWayEmpties { get; set; }

        [Newtonsoft.Json.JsonProperty("childAidBags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliverySummaryBarcode> ChildAidBags { get; set; }

        /// <summary>
        /// Drivers may hold several entries in the order sent. Nothing here removes duplicate
        /// DriverId values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("drivers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DriverInfo> Drivers { get; set; }

        /// <summary>
        /// Each FreightGroup element is kept as sent. Two elements with the same TemperatureZone
        /// are not merged, so readers grouping by zone must do it themselves.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("freight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<FreightGroup> Freight { get; set; }

        /// <summary>
        /// UnloadRaHead and PickupRaHead are single objects rather than lists. Each one wraps its
        /// own line collection and totals.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unloadRaHead", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliverySummaryUnloadRaHead UnloadRaHead { get; set; }

        [Newtonsoft.Json.JsonProperty("pickupRaHead", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliverySummaryPickupRaHead PickupRaHead { get; set; }

        /// <summary>
        /// PromoReturns reuses the DTO from the Driver namespace, so changing that type also
        /// changes the JSON shape of this key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("promoReturns", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<Talteto.Backend.Driver.PromoReturnDto> PromoReturns { get; set; }

        /// <summary>
        /// Serialization writes the key exactly as "qIP". When reading, Json.NET falls back to a
        /// case-insensitive name match, so "qip" binds here as well.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qIP", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<QIPInfo> QIP { get; set; }

        [Newtonsoft.Json.JsonProperty("qIPConfiguration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public QIPConfiguration QIPConfiguration { get; set; }

        /// <summary>
        /// StoreFeedback uses the same Note type as QIPInfo.QipNotes, so a change to Note alters
        /// both parts of the payload.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storeFeedback", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<Note> StoreFeedback { get; set; }

        /// <summary>
        /// Signature is absent until the payload includes one, so readers must null-check it before
        /// reading SignedBy or SignDate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("signature", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeliverySummarySignature Signature { get; set; }
    }

    /// <summary>
    /// Wraps one string so that barcode lists serialize as arrays of objects, leaving room for
    /// fields beside the barcode without changing the list shape.
    /// </summary>
    public class DeliverySummaryBarcode
    {
        [Newtonsoft.Json.JsonProperty("barcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Barcode { get; set; }
    }

    /// <summary>
    /// Holds the signer, signature image text, comment and date. All of them are optional and are
    /// set only from the payload.
    /// </summary>
    public class DeliverySummarySignature
    {
        [Newtonsoft.Json.JsonProperty("signedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignedBy { get; set; }

        /// <summary>
        /// The Base64 text is stored unchanged and never decoded here. Convert.FromBase64String, if
        /// a reader uses it, throws on malformed text.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("signatureBase64", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignatureBase64 { get; set; }

        [Newtonsoft.Json.JsonProperty("signatureComment", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SignatureComment { get; set; }

        /// <summary>
        /// SignDate stays null for an unsigned summary or a payload that omits the key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("signDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? SignDate { get; set; }
    }

    /// <summary>
    /// Sum and CurrencyKey appear on this header and again on each line, and each is read as sent.
    /// Nothing here adds up the lines, so a header sum and its line sums can disagree.
    /// </summary>
    public class DeliverySummaryUnloadRaHead
    {
        [Newtonsoft.Json.JsonProperty("sum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sum { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        /// <summary>
        /// UnloadRas holds the unload lines. A null value and an empty list are distinct cases
        /// after deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unloadRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliverySummaryUnloadRa> UnloadRas { get; set; }
    }

    /// <summary>
    /// An unload line adds PlannedQtyUnload beside QtyUnload, which is the only member the pickup
    /// line type lacks.
    /// </summary>
    public class DeliverySummaryUnloadRa
    {
        [Newtonsoft.Json.JsonProperty("distRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistRaId { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaLongDescr { get; set; }

        /// <summary>
        /// Price, Sum and QtyUnload are not linked here. Price 2.5 and QtyUnload 4 do not make Sum
        /// 10 in this class, because Sum is whatever the payload carried.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("price", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Price { get; set; }

        [Newtonsoft.Json.JsonProperty("sum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sum { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyUnload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyUnload { get; set; }

        /// <summary>
        /// Under lifted nullable arithmetic, QtyUnload 4 minus a null PlannedQtyUnload is null
        /// rather than 4, so a difference needs both values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("plannedQtyUnload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PlannedQtyUnload { get; set; }

        [Newtonsoft.Json.JsonProperty("uomKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UomKey { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("picturePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PicturePath { get; set; }
    }

    /// <summary>
    /// Mirrors the unload header with a pickup line list. Its Sum and CurrencyKey are likewise
    /// stored as sent and never derived.
    /// </summary>
    public class DeliverySummaryPickupRaHead
    {
        [Newtonsoft.Json.JsonProperty("sum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sum { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        [Newtonsoft.Json.JsonProperty("pickupRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DeliverySummaryPickupRa> PickupRas { get; set; }
    }

    /// <summary>
    /// A pickup line has the same keys as an unload line except plannedQtyUnload. Its quantity is
    /// also read from the "qtyUnload" key, so a pickup payload must use that key for QtyUnload to
    /// fill.
    /// </summary>
    public class DeliverySummaryPickupRa
    {
        [Newtonsoft.Json.JsonProperty("distRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistRaId { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaKey { get; set; }

        [Newtonsoft.Json.JsonProperty("distRaLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistRaLongDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("price", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Price { get; set; }

        [Newtonsoft.Json.JsonProperty("sum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Sum { get; set; }

        [Newtonsoft.Json.JsonProperty("qtyUnload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QtyUnload { get; set; }

        [Newtonsoft.Json.JsonProperty("uomKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UomKey { get; set; }

        [Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrencyKey { get; set; }

        /// <summary>
        /// PicturePath is an unvalidated string. Nothing checks that it points anywhere.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("picturePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PicturePath { get; set; }
    }

    /// <summary>The SSCCs of one temperature zone, planned and delivered.</summary>
    public class FreightGroup
    {
        /// <summary>
        /// TemperatureZone is free text rather than an enum, so unknown zone values deserialize
        /// without error and comparisons depend on exact spelling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("temperatureZone", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TemperatureZone { get; set; }

        /// <summary>
        /// PlannedSsccs and Ssccs are separate bare-string lists and are never compared here. With
        /// planned ["A","B"] and delivered ["A"], the missing "B" shows up only if a reader takes
        /// the set difference.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("plannedSsccs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> PlannedSsccs { get; set; }

        [Newtonsoft.Json.JsonProperty("ssccs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> Ssccs { get; set; }
    }

    /// <summary>
    /// Holds one answered QIP question, with its identifiers, text, optional numeric value,
    /// constraint message and attached notes.
    /// </summary>
    public class QIPInfo
    {
        [Newtonsoft.Json.JsonProperty("trxQuestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxQuestId { get; set; }

        [Newtonsoft.Json.JsonProperty("trxCfgQuestKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgQuestKey { get; set; }

        [Newtonsoft.Json.JsonProperty("trxCfgTaskType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskType { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        /// <summary>
        /// NumVal is null whenever the key is absent or null, so readers cannot tell an unanswered
        /// numeric question from a non-numeric one by this value alone.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NumVal { get; set; }

        /// <summary>
        /// QipConstraintMessage is carried as plain text. Nothing here checks NumVal against any
        /// constraint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qipConstraintMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QipConstraintMessage { get; set; }

        [Newtonsoft.Json.JsonProperty("qipNotes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<Note> QipNotes { get; set; }
    }

    /// <summary>
    /// Used both for store feedback and for notes on a QIP answer. It pairs a comment with any
    /// number of image references.
    /// </summary>
    public class Note
    {
        [Newtonsoft.Json.JsonProperty("noteComment", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NoteComment { get; set; }

        [Newtonsoft.Json.JsonProperty("noteImageUrls", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<NoteImageUrl> NoteImageUrls { get; set; }
    }

    /// <summary>
    /// SasUrl and Url are separate strings. Neither is parsed as a URI here, so malformed text
    /// passes deserialization unchanged.
    /// </summary>
    public class NoteImageUrl
    {
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("extension", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Extension { get; set; }

        [Newtonsoft.Json.JsonProperty("sasUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SasUrl { get; set; }

        [Newtonsoft.Json.JsonProperty("url", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Url { get; set; }
    }

    /// <summary>
    /// AvailableQIPTypes is a list of plain strings, so matching against QIPInfo.TrxCfgTaskType or
    /// other values relies on exact text.
    /// </summary>
    public class QIPConfiguration
    {
        [Newtonsoft.Json.JsonProperty("availableQIPTypes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> AvailableQIPTypes { get; set; }
    }

    /// <summary>A driver as the Weblog API names one.</summary>
    public class DriverInfo
    {
        /// <summary>
        /// DriverId and UserId are separate optional ids, and UserKey is a third, text identifier.
        /// Nothing here keeps the three consistent with each other.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("driverId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DriverId { get; set; }

        [Newtonsoft.Json.JsonProperty("firstName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }

        /// <summary>
        /// IntOrExt is free text with no enum or validation, so code that branches on it must
        /// compare against the exact strings the payload uses.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("intOrExt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IntOrExt { get; set; }

        [Newtonsoft.Json.JsonProperty("userId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        /// <summary>
        /// UserKey is kept as sent. Null means the key was absent or null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("userKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserKey { get; set; }
    }
}
