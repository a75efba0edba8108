namespace Talteto.Backend.Driver
{
    using System = global::System;

    // Driver DTOs that the Driver API files and 003's mappings use and that the first commit
    // does not hold; members as their readers use them.

    public class TripWithAllocation : Trip
    {
        [Newtonsoft.Json.JsonProperty("allocationInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AllocationInfo AllocationInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("loaderType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LoaderType { get; set; }
    }

    public class AllocationInfo
    {
        [Newtonsoft.Json.JsonProperty("driver", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Driver Driver { get; set; }
    }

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

        [Newtonsoft.Json.JsonProperty("geoPosLatitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? GeoPosLatitude { get; set; }

        [Newtonsoft.Json.JsonProperty("geoPosLongitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? GeoPosLongitude { get; set; }

        [Newtonsoft.Json.JsonProperty("distBc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Bc DistBc { get; set; }

        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AddressWithGln Address { get; set; }
    }

    public class Bc
    {
        [Newtonsoft.Json.JsonProperty("distBcId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistBcId { get; set; }

        [Newtonsoft.Json.JsonProperty("distBcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistBcKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    public class AddressWithGln : Address
    {
        [Newtonsoft.Json.JsonProperty("gln", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Gln { get; set; }
    }

    public class Country
    {
        [Newtonsoft.Json.JsonProperty("countryKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CountryKey { get; set; }

        [Newtonsoft.Json.JsonProperty("isoCodeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsoCodeKey { get; set; }

        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }

    public class TrxQuestResponse
    {
        [Newtonsoft.Json.JsonProperty("trxQuestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxQuestId { get; set; }

        [Newtonsoft.Json.JsonProperty("trxCfgQuestKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgQuestKey { get; set; }

        [Newtonsoft.Json.JsonProperty("numVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NumVal { get; set; }

        [Newtonsoft.Json.JsonProperty("charVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CharVal { get; set; }

        [Newtonsoft.Json.JsonProperty("dateVal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateVal { get; set; }
    }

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

        [Newtonsoft.Json.JsonProperty("signDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? SignDate { get; set; }
    }

    public class TrxNote
    {
        [Newtonsoft.Json.JsonProperty("noteText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NoteText { get; set; }

        [Newtonsoft.Json.JsonProperty("noteRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? NoteRefUuid { get; set; }
    }

    public class TrxReturnableGoods
    {
        [Newtonsoft.Json.JsonProperty("promoReturns", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<PromoReturn> PromoReturns { get; set; }
    }

    public class TripDelayEventWrapper
    {
        [Newtonsoft.Json.JsonProperty("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripStopWithDelays DistTripStop { get; set; }
    }

    public class TripStopWithDelays : TripStopWithQipDto
    {
    }

    /// <summary>
    ///     _0: ALLOCATED, _1: NOT_ALLOCATED.
    /// </summary>
    public enum TripAssignableInfoAssignableInfoKey
    {
        [System.Runtime.Serialization.EnumMember(Value = "ALLOCATED")]
        _0 = 0,

        [System.Runtime.Serialization.EnumMember(Value = "NOT_ALLOCATED")]
        _1 = 1,
    }
}
