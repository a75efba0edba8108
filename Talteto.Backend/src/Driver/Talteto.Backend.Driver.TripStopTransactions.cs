namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// Used to return the outcome of the call to createTask.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class TrxStopTaskResult 
{
	/// <summary>
	/// The primary key.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxStopTaskId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? TrxStopTaskId { get; set; }

	/// <summary>
	/// The config key of the selected task.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxCfgTaskKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string TrxCfgTaskKey { get; set; }

	/// <summary>
	/// The task type of the selected task.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxCfgTaskType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string TrxCfgTaskType { get; set; }


	[Newtonsoft.Json.JsonProperty("response", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public TrxStopTaskResponse Response { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The distribution trip stop object. This object represents a stop on a trip and the multiple ordered activities performed there. This is where the bulk of the user interaction occurs. This particular end-point will return both the PK and the surrogate key of the distTripStop.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class DistTripStopId 
{
	/// <summary>
	/// The primary key.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("distTripStopId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistTripStopId1 { get; set; }


	[Newtonsoft.Json.JsonProperty("distTripStopKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string DistTripStopKey { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The trx stop object will be reconciled additively. That is, instead of deleting trxStops in the collection if they aren't present in the incoming array, all elements are merged via upsert. no records will be destroyed.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class TrxStop 
{
	/// <summary>
	/// A collection of stop interrupts.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxStopInterrupts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<TrxStopInterrupt> TrxStopInterrupts { get; set; }

	/// <summary>
	/// The primary key.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxStopId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? TrxStopId { get; set; }


	[Newtonsoft.Json.JsonProperty("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string DisplayStateKey { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The trx stop task response object. This is an aggregate object that is populated by multiple pieces of the UI.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class TrxStopTaskResponse 
{

	[Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string StateKey { get; set; }


	[Newtonsoft.Json.JsonProperty("actDepartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? ActDepartDate { get; set; }

	/// <summary>
	/// A collection of question responses.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxAnswers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<TrxQuestResponse> TrxAnswers { get; set; }

	/// <summary>
	/// The timestamp representing the start of the stop execution.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("actArrivalDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? ActArrivalDate { get; set; }

	/// <summary>
	/// A collection of SSCCs that were unloaded. This is managed by the system internally.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("unloadSSCCs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<UnloadSSCC> UnloadSSCCs { get; set; }

	/// <summary>
	/// A collection of returnable assets that were picked up.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("pickupRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<PickupRa> PickupRas { get; set; }

	/// <summary>
	/// A collection of Returnable Assets that were unloaded.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("unloadRas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<UnloadRa> UnloadRas { get; set; }

	/// <summary>
	/// A collection of OWSs that were returned by the customer. This is managed by the system internally.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("oneWayEmpties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<OneWayEmpty> OneWayEmpties { get; set; }

	/// <summary>
	/// A collection of CABs that were picked up by the customer. This is managed by the system internally.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("childAidBags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<ChildAidBag> ChildAidBags { get; set; }

	/// <summary>
	/// A collection of signatures. These would generally be signatures of the customer, but they could also be supervisor signatures as well.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxSignatures", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<TrxSignature> TrxSignatures { get; set; }

	/// <summary>
	/// The trx notes object
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxNotes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<TrxNote> TrxNotes { get; set; }

	/// <summary>
	/// Returnable goods.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxReturnableGoods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public TrxReturnableGoods TrxReturnableGoods { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class TrxStopInterrupt 
{

	[Newtonsoft.Json.JsonProperty("startDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? StartDate { get; set; }


	[Newtonsoft.Json.JsonProperty("endDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? EndDate { get; set; }

	/// <summary>
	/// A trx signature object.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("trxSignature", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public TrxSignature TrxSignature { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The unload SSCC object. This is a record that is used by the system to track which SSCCs have been unloaded at the customer.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class UnloadSSCC 
{
	/// <summary>
	/// The SSCC key.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("ssccKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string SsccKey { get; set; }


	[Newtonsoft.Json.JsonProperty("originalSSCCKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string OriginalSSCCKey { get; set; }

	/// <summary>
	/// The date the SSCC was unloaded.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("unloadDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? UnloadDate { get; set; }

	/// <summary>
	/// Whether the SSCC was unloaded or not. This will be false in crash cases.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("wasUnloaded", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public bool? WasUnloaded { get; set; }

	/// <summary>
	/// Whether the ssccKey was entered manually.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("wasEnteredManually", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public bool? WasEnteredManually { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The pickup RA object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class PickupRa 
{
	/// <summary>
	/// The primary distributed key of the returnable asset.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("distRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistRaId { get; set; }

	/// <summary>
	/// The quantity picked up by the driver.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("qtyPickedUp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int? QtyPickedUp { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The unload returnable asset object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class UnloadRa 
{
	/// <summary>
	/// The primary distributed key of the returnable asset.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("distRaId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistRaId { get; set; }

	/// <summary>
	/// The quantity unloaded by the driver.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("qtyUnload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int? QtyUnload { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// One way empty returned by the customer.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class OneWayEmpty 
{
	/// <summary>
	/// The OWS barcode.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("barcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string Barcode { get; set; }

	/// <summary>
	/// The date the OWS was registered on the mobile device.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("registerDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? RegisterDate { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// Child Aid Bags returned by the Customer.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class ChildAidBag 
{
	/// <summary>
	/// The date the CAB was registered on the mobile device.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("registerDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.DateTime? RegisterDate { get; set; }

	/// <summary>
	/// The barcode of the CAB.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("barcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string Barcode { get; set; }

	/// <summary>
	/// The ID of the customer return request that was processed during this stop. This value is optional and may or may not be present if the customer return request was not processed by the driver during the trip stop.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("custRetReqId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? CustRetReqId { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The trx promo return object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class PromoReturn 
{
	/// <summary>
	/// The promo quest det ID.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("promoQuestDetId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? PromoQuestDetId { get; set; }

	/// <summary>
	/// The key of the qty UOM.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("qtyUomKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string QtyUomKey { get; set; }

	/// <summary>
	/// The qty returned.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("qtyReturned", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public double? QtyReturned { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The trx truck and trailer list response object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class DistTruckTrailerListResponse 
{

	[Newtonsoft.Json.JsonProperty("trucks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<Truck2> Trucks { get; set; }


	[Newtonsoft.Json.JsonProperty("trailers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Collections.ObjectModel.ObservableCollection<Trailer2> Trailers { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// A Dist truck object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class Truck2 
{

	[Newtonsoft.Json.JsonProperty("dcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string DcKey { get; set; }


	[Newtonsoft.Json.JsonProperty("ldeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LdeKey { get; set; }


	[Newtonsoft.Json.JsonProperty("distId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistId { get; set; }


	[Newtonsoft.Json.JsonProperty("aKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string AKey { get; set; }


	[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LongDescr { get; set; }


	[Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string ShortDescr { get; set; }


	[Newtonsoft.Json.JsonProperty("licensePlate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LicensePlate { get; set; }


	[Newtonsoft.Json.JsonProperty("distTrailerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistTrailerId { get; set; }


	[Newtonsoft.Json.JsonProperty("forwarderDistBuspId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? ForwarderDistBuspId { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// A Dist trailer object.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class Trailer2 
{

	[Newtonsoft.Json.JsonProperty("dcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string DcKey { get; set; }


	[Newtonsoft.Json.JsonProperty("ldeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LdeKey { get; set; }


	[Newtonsoft.Json.JsonProperty("distId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? DistId { get; set; }


	[Newtonsoft.Json.JsonProperty("aKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string AKey { get; set; }


	[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LongDescr { get; set; }


	[Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string ShortDescr { get; set; }


	[Newtonsoft.Json.JsonProperty("licensePlate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string LicensePlate { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// Used only with the createNote endpoint. This is an all in one object that allows the object to be created and connected to the trip.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class DistCreateNote 
{

	[Newtonsoft.Json.JsonProperty("distTrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public DistTripId DistTrip { get; set; }


	[Newtonsoft.Json.JsonProperty("trxNote", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public DistNoteData TrxNote { get; set; }
	}
}

namespace Talteto.Backend.Driver
{
	using System = global::System;

	/// <summary>
/// The data used to construct a note, minus a few connectors.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
public class DistNoteData 
{
	/// <summary>
	/// Used in conjunction with the objType to create an Id tuple to identify where the note should be placed.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("objId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public long? ObjId { get; set; }

	/// <summary>
	/// Used in conjunction with the objId to identify this note.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("objType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string ObjType { get; set; }


	[Newtonsoft.Json.JsonProperty("trxCfgNoteTypeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string TrxCfgNoteTypeKey { get; set; }


	[Newtonsoft.Json.JsonProperty("noteText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string NoteText { get; set; }


	[Newtonsoft.Json.JsonProperty("noteRefUuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public System.Guid? NoteRefUuid { get; set; }
	}
}
