namespace Talteto.Backend.Driver
{
    #pragma warning disable // Disable all warnings

    using System = global::System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ResponseInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("returnClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnClass { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnCode { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnContext", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnContext { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnDgen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnDgen { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("returnText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReturnText { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DelayResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("tripStops", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TripDelayEventWrapper> TripStops { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayEvent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Weblog.DelayEvent DelayEvent { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DelayRequest
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripId DistTrip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistTripStopIdWithDelayEvent DistTripStop { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripId
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTripId1 { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripKey { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripStopIdWithDelayEvent
    {
        [Newtonsoft.Json.JsonPropertyAttribute("delayEvent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DelayEventRequest DelayEvent { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTripStopId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStopKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripStopKey { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DelayEventRequest
    {
        [Newtonsoft.Json.JsonPropertyAttribute("delayMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DelayMinutes { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayCreatedByUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DelayCreatedByUser { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayLastModifiedAt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DelayLastModifiedAt { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayEnteredInApp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DelayEnteredInApp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("propagateDelayToFollowingStops", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PropagateDelayToFollowingStops { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayReason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DelayReasonId DelayReason { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("delayRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? DelayRefUuid { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DelayReasonId
    {
        [Newtonsoft.Json.JsonPropertyAttribute("delayReasonId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DelayReasonId1 { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripExeAllocationBody
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DeviceInfo DeviceInfo { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("appInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AppInfo AppInfo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeviceInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("deviceModel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceModel { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceManufacturer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceManufacturer { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceVersion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("devicePlatform", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DevicePlatform { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceIdiom", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceIdiom { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("deviceType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceType { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AppInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("appName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("appPackageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppPackageName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("appVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppVersion { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("appBuildNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppBuildNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TripAllocationResponseDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("trip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AllocatedTripDto Trip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driver", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Driver Driver { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AllocatedTripDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Trip DistTrip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxTripDto TrxTrip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxTripTasks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TraTrxTripTaskDto> TrxTripTasks { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("tripStops", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<AllocatedTripStopDto> TripStops { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Driver
    {
        [Newtonsoft.Json.JsonPropertyAttribute("forwDistBusp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Busp ForwDistBusp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("dc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistributionCenter Dc { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distEmpl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistEmpl DistEmpl { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driverId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DriverId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("firstName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("lastName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("intOrExt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IntOrExt { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("userKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("userId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UserId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Trip
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistTripId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripErpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripErpKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("routeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RouteKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripLongDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripLongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripShortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("plannedDepartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedDepartDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("plannedLoadDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedLoadDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("plannedReturnDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PlannedReturnDate { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTripText { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("loadNextDrivSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? LoadNextDrivSw { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("loadedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? LoadedSw { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("closedSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ClosedSw { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("startDc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistributionCenter StartDc { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("endDc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DistributionCenter EndDc { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driverDistEmpl1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DriverEmployee DriverDistEmpl1 { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("driverDistEmpl2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DriverEmployee DriverDistEmpl2 { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTruck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Truck DistTruck { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTrailer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Trailer DistTrailer { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("forwDistBusp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Busp ForwDistBusp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStops", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TripStop> DistTripStops { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distLoaderTypeDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistLoaderTypeDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTruckRamp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTruckRamp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distTrailerRamp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistTrailerRamp { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TrxTripDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("trxTripId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxTripId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("allocationTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? AllocationTime { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("driverId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DriverId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TraTrxTripTaskDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("trxTripTaskId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TrxTripTaskId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgTaskKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxCfgTaskType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TrxCfgTaskType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("seq", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("mandatory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Mandatory { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxQuests", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxQuestDto> TrxQuests { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AllocatedTripStopDto
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distTripStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TripStopWithQipDto DistTripStop { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxStop", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TrxStopDto TrxStop { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("trxStopTasks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TrxStopTaskDto> TrxStopTasks { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistributionCenter
    {
        [Newtonsoft.Json.JsonPropertyAttribute("dcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("geoPosLatitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GeoPosLatitude { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("geoPosLongitude", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GeoPosLongitude { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Address Address { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("seq", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistEmpl
    {
        [Newtonsoft.Json.JsonPropertyAttribute("distEmplId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DistEmplId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("distEmplKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DistEmplKey { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("firstName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("lastName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("telephone", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Telephone { get; set; }
    }
}
