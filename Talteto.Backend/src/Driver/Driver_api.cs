namespace Talteto.Backend.Driver {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DriverEmployee {
        
        [Newtonsoft.Json.JsonPropertyAttribute("distEmplId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistEmplId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distEmplKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistEmplKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("firstName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lastName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("telephone", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Telephone { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("driver", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DriverSimpleInfo Driver { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Truck {
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTruckId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTruckId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTruckKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTruckKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("licensePlate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LicensePlate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTruckType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTruckType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxCubic", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxCubic { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxUnits", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxUnits { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxWeight { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Trailer {
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTrailerId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTrailerId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTrailerKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTrailerKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("licensePlate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LicensePlate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTrailerType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTrailerType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxCubic", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxCubic { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxUnits", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxUnits { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxWeight", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MaxWeight { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TripStop {
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTripStopId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripStopKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopSeq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistTripStopSeq { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distBusp", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Busp DistBusp { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("plannedArrivDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedArrivDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("plannedDepartDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedDepartDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopKm", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistTripStopKm { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopText", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripStopText { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isDcmfSw", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDcmfSw { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisedPlannedArrivDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? RevisedPlannedArrivDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisedPlannedArrivValidDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? RevisedPlannedArrivValidDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxQuestDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxQuestId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxQuestId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgQuestKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgQuestKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerSet", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgAnswerSet { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("answerType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AnswerType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("seq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerConstraints", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxCfgAnswerConstraintDto> TrxCfgAnswerConstraints { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerSetVals", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxCfgAnswerSetValDto> TrxCfgAnswerSetVals { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("answerUom", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AnswerUom { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TripStopWithQipDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopSSCCTempGrps", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistTripStopSsccTempGrpDto> DistTripStopSSCCTempGrps { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopRas", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistTripStopReturnableAssetDto> DistTripStopRas { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopQips", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<DistTripStopQipDto> DistTripStopQips { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopGoods", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripStopGoodDto DistTripStopGoods { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopRegisteredBarcodes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripStopRegisteredBarcodes DistTripStopRegisteredBarcodes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("custRetReqs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustomerReturnRequestDto CustRetReqs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("delayEvents", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<Weblog.DelayEvent> DelayEvents { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("punctualityRange", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Weblog.PunctualityRange PunctualityRange { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTripStopId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripStopKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopSeq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistTripStopSeq { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distBusp", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Busp DistBusp { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("plannedArrivDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedArrivDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("plannedDepartDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedDepartDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopKm", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistTripStopKm { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopText", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripStopText { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isDcmfSw", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDcmfSw { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisedPlannedArrivDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? RevisedPlannedArrivDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("revisedPlannedArrivValidDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? RevisedPlannedArrivValidDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxStopDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxStopId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxStopId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxStopTaskDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxStopTaskId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxStopTaskId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgTaskKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgTaskType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("seq", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("mandatory", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Mandatory { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Address {
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("street", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Street { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("street2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Street2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("zipCode", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ZipCode { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("postBox", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PostBox { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("city", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string City { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("country", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Country Country { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("telephone", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Telephone { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fax", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Fax { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("email", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Email { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DriverSimpleInfo {
        
        [Newtonsoft.Json.JsonPropertyAttribute("driverId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DriverId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("firstName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lastName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("intOrExt", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IntOrExt { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("userKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("userId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UserId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxCfgAnswerConstraintDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerConstraintId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxCfgAnswerConstraintId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerConstraintKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgAnswerConstraintKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("valType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ValType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lowerNumVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? LowerNumVal { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("upperNumVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? UpperNumVal { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("charVal", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CharVal { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("severityLevel", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SeverityLevel { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("constraintMessage", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConstraintMessage { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("positivResultSw", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PositivResultSw { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxCfgAnswerSetValDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerSetValId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxCfgAnswerSetValId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgAnswerSetValKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgAnswerSetValKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shortDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripStopSsccTempGrpDto {
        
        [Newtonsoft.Json.JsonPropertyAttribute("tempGrpKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TempGrpKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ssccs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<SsccDto> Ssccs { get; set; }
    }
}
