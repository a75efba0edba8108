namespace Talteto.Backend.Weblog {

	using System = global::System;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DeliveryNoteNew {

		[Newtonsoft.Json.JsonProperty("distDeliOrdGrps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<DistDeliOrdGrp> DistDeliOrdGrps { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliId { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliKey { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliExtKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliExtKey { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliStateKey { get; set; }

		[Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<System.DateTime> DeliDate { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliOrds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliOrds { get; set; }

		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> Version { get; set; }

		[Newtonsoft.Json.JsonProperty("foodAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> FoodAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("paperAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> PaperAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("opsAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OpsAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("otherAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OtherAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("totalAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> TotalAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("salseOrders", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SalseOrders { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCount { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCountWithQty { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCountWithQtyDevNoClaim", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCountWithQtyDevNoClaim { get; set; }

		[Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumPrice { get; set; }

		[Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumSU { get; set; }

		[Newtonsoft.Json.JsonProperty("isLateSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<bool> IsLateSW { get; set; }

		[Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CurrencyKey { get; set; }

		[Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SumWeight { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeliOrdGrp {

		[Newtonsoft.Json.JsonProperty("distDeliOrdGrpHeader", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DistDeliOrdGrpHeader DistDeliOrdGrpHeader { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<DistDeliLine> DistDeliLines { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeliOrdGrpHeader {

		[Newtonsoft.Json.JsonProperty("distDeliId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliId { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliOrdGrpId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliOrdGrpId { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliOrdGrpKey { get; set; }

		[Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustOrdGrpKey { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCount { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCountWithQty { get; set; }

		[Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumPrice { get; set; }

		[Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumSU { get; set; }

		[Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CurrencyKey { get; set; }

		[Newtonsoft.Json.JsonProperty("blockedLineCountInDelivery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> BlockedLineCountInDelivery { get; set; }

		[Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SumWeight { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeliLine {

		[Newtonsoft.Json.JsonProperty("distDeliLineId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliLineId { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliLineStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliLineStateKey { get; set; }

		[Newtonsoft.Json.JsonProperty("lineNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineNumber { get; set; }

		[Newtonsoft.Json.JsonProperty("su", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ShippingUnit Su { get; set; }

		[Newtonsoft.Json.JsonProperty("orderedCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OrderedCases { get; set; }

		[Newtonsoft.Json.JsonProperty("orderedUnits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OrderedUnits { get; set; }

		[Newtonsoft.Json.JsonProperty("deliveredCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> DeliveredCases { get; set; }

		[Newtonsoft.Json.JsonProperty("deliveredUnits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> DeliveredUnits { get; set; }

		[Newtonsoft.Json.JsonProperty("invoicedCases", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> InvoicedCases { get; set; }

		[Newtonsoft.Json.JsonProperty("invoicedUnits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> InvoicedUnits { get; set; }

		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> Version { get; set; }

		[Newtonsoft.Json.JsonProperty("hasClaims", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<bool> HasClaims { get; set; }

		[Newtonsoft.Json.JsonProperty("missingClaimSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<bool> MissingClaimSw { get; set; }

		[Newtonsoft.Json.JsonProperty("fixByClaimSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<bool> FixByClaimSw { get; set; }

		[Newtonsoft.Json.JsonProperty("custClaimStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustClaimStateKey { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class ApiResponseOfDistDeliLine {

		[Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ApiReturnInfo ApiReturnInfo { get; set; }

		[Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DistDeliLine ApiReturnObject { get; set; }

		[Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class ApiResponseOfDistDeli {

		[Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ApiReturnInfo ApiReturnInfo { get; set; }

		[Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DistDeli ApiReturnObject { get; set; }

		[Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeli {

		[Newtonsoft.Json.JsonProperty("distDeliHeader", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DistDeliHeaderNew DistDeliHeader { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<DistDeliLine> DistDeliLines { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeliHeaderNew {

		[Newtonsoft.Json.JsonProperty("distDeliId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliId { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> DistDeliKey { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliStateKey { get; set; }

		[Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<System.DateTime> DeliDate { get; set; }

		[Newtonsoft.Json.JsonProperty("distDeliOrds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistDeliOrds { get; set; }

		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> Version { get; set; }

		[Newtonsoft.Json.JsonProperty("foodAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> FoodAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("paperAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> PaperAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("opsAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OpsAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("otherAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> OtherAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("totalAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> TotalAmount { get; set; }

		[Newtonsoft.Json.JsonProperty("salseOrders", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SalseOrders { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCount { get; set; }

		[Newtonsoft.Json.JsonProperty("lineCountWithQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> LineCountWithQty { get; set; }

		[Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumPrice { get; set; }

		[Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> SumSU { get; set; }

		[Newtonsoft.Json.JsonProperty("sumWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SumWeight { get; set; }

		[Newtonsoft.Json.JsonProperty("isLateSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<bool> IsLateSW { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class ChangeLogList {

		[Newtonsoft.Json.JsonProperty("changeLogs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<ChangeLog> ChangeLogs { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class ChangeLog {

		[Newtonsoft.Json.JsonProperty("action", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Action { get; set; }

		[Newtonsoft.Json.JsonProperty("qty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> Qty { get; set; }

		[Newtonsoft.Json.JsonProperty("qtyPre", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> QtyPre { get; set; }

		[Newtonsoft.Json.JsonProperty("qtyPost", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<int> QtyPost { get; set; }

		[Newtonsoft.Json.JsonProperty("logDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<System.DateTime> LogDate { get; set; }

		[Newtonsoft.Json.JsonProperty("user", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string User { get; set; }

		[Newtonsoft.Json.JsonProperty("process", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Process { get; set; }
	
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public partial class DistDeliBlockLine {

		[Newtonsoft.Json.JsonProperty("blockType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string BlockType { get; set; }

		[Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SuKey { get; set; }

		[Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DisplaySuKey { get; set; }

		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }

		[Newtonsoft.Json.JsonProperty("qtyOrd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> QtyOrd { get; set; }

		[Newtonsoft.Json.JsonProperty("qtyDeli", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> QtyDeli { get; set; }

		[Newtonsoft.Json.JsonProperty("qtyInvo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<double> QtyInvo { get; set; }

		[Newtonsoft.Json.JsonProperty("uomKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UomKey { get; set; }

		[Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Nullable<System.DateTime> DeliDate { get; set; }
	
	}
}
