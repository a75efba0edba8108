#pragma warning disable // Disable all warnings
namespace Talteto.Backend.Weblog
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestCloc
	{
		[Newtonsoft.Json.JsonProperty("promoQuestClocid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PromoQuestClocid { get; set; }
	
		[Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StateKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("viewName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ViewName { get; set; }
	
		[Newtonsoft.Json.JsonProperty("userComment", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UserComment { get; set; }
	
		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Version { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoQuest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public PromoQuestHead PromoQuest { get; set; }
	
		[Newtonsoft.Json.JsonProperty("reqPickupDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? ReqPickupDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("firstPrintDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? FirstPrintDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("lastPrintDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? LastPrintDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("firstPrintUserKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string FirstPrintUserKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("lastPrintUserKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LastPrintUserKey { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestHead
	{
		[Newtonsoft.Json.JsonProperty("promoQuestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PromoQuestId { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoQuestKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PromoQuestKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ShortDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("startQuestPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? StartQuestPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("endQuestPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? EndQuestPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("startPromoPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? StartPromoPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("endPromoPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? EndPromoPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("startRetPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? StartRetPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("endRetPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? EndRetPeriod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("distTransGrpKeyList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistTransGrpKeyList { get; set; }
	
		[Newtonsoft.Json.JsonProperty("allowPickupDateSelectSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? AllowPickupDateSelectSw { get; set; }
	
		[Newtonsoft.Json.JsonProperty("allowCommentSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? AllowCommentSw { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestDetList
	{
		[Newtonsoft.Json.JsonProperty("promoQuestCloc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public PromoQuestCloc PromoQuestCloc { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoQuestDets", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<PromoQuestDet> PromoQuestDets { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestDet
	{
		[Newtonsoft.Json.JsonProperty("promoQuestDetId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PromoQuestDetId { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoQuestMat", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public PromoQuestMat PromoQuestMat { get; set; }
	
		[Newtonsoft.Json.JsonProperty("fixSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? FixSw { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyOrd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? QtyOrd { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyFcst", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? QtyFcst { get; set; }
	
		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Version { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string QtyUOMKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyExec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? QtyExec { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestMat
	{
		[Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Id { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoQuestMatKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PromoQuestMatKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ShortDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("uomKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UomKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("minQtyOrd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? MinQtyOrd { get; set; }
	
		[Newtonsoft.Json.JsonProperty("maxQtyOrd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? MaxQtyOrd { get; set; }
	
		[Newtonsoft.Json.JsonProperty("promoDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? PromoDays { get; set; }
	
		[Newtonsoft.Json.JsonProperty("ind2SUConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? Ind2SUConv { get; set; }
	
		[Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string IndUOMKey { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class PromoQuestDashboard
	{
		[Newtonsoft.Json.JsonProperty("cntOpenPromoQuest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? CntOpenPromoQuest { get; set; }
	
		[Newtonsoft.Json.JsonProperty("cntClosedPromoQuest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? CntClosedPromoQuest { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ApiResponseOfPromoQuestDet
	{
		[Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ApiReturnInfo ApiReturnInfo { get; set; }
	
		[Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public PromoQuestDet ApiReturnObject { get; set; }
	
		[Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ApiResponseOfPromoQuestCloc
	{
		[Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ApiReturnInfo ApiReturnInfo { get; set; }
	
		[Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public PromoQuestCloc ApiReturnObject { get; set; }
	
		[Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class ShoppingBasket
	{
		[Newtonsoft.Json.JsonProperty("custOrdList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public CustOrdList2 CustOrdList { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdList2
	{
		[Newtonsoft.Json.JsonProperty("cloc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public CustOrdCloc Cloc { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdCloc
	{
        [Newtonsoft.Json.JsonProperty("delis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<CustOrdDeli2> Delis { get; set; }
		[Newtonsoft.Json.JsonProperty("clocKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ClocKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdDeli2
	{
		[Newtonsoft.Json.JsonProperty("deliKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DeliKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("deliDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? DeliDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("sumCustOrdLineCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? SumCustOrdLineCount { get; set; }
	
		[Newtonsoft.Json.JsonProperty("sumSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? SumSU { get; set; }
	
		[Newtonsoft.Json.JsonProperty("sumPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? SumPrice { get; set; }
	
		[Newtonsoft.Json.JsonProperty("custOrds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<CustOrd2> CustOrds { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrd2
	{
		[Newtonsoft.Json.JsonProperty("custOrdKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustOrdKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("ordDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? OrdDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("startOrdDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? StartOrdDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StateKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustOrdGrpKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("ordCycle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string OrdCycle { get; set; }
	
		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Version { get; set; }
	
		[Newtonsoft.Json.JsonProperty("custOrdLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<CustOrdLine2> CustOrdLines { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdLine2
	{
		[Newtonsoft.Json.JsonProperty("custOrdLineKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustOrdLineKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Version { get; set; }
	
		[Newtonsoft.Json.JsonProperty("su", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public CustOrdShippingUnit Su { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyOrd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? QtyOrd { get; set; }
	
		[Newtonsoft.Json.JsonProperty("qtyOrdPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? QtyOrdPrice { get; set; }
	
		[Newtonsoft.Json.JsonProperty("userMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UserMod { get; set; }
	
		[Newtonsoft.Json.JsonProperty("dateMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? DateMod { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class CustOrdShippingUnit
	{
		[Newtonsoft.Json.JsonProperty("suUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SuUOMKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("indUOMKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string IndUOMKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("ind2SUConv", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? Ind2SUConv { get; set; }
	
		[Newtonsoft.Json.JsonProperty("distTempGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DistTempGrpKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("detailSUGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DetailSUGrpKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("pricePerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double? PricePerSU { get; set; }
	
		[Newtonsoft.Json.JsonProperty("currencyKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CurrencyKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("custOrdGrpKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CustOrdGrpKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("sortKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SortKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("weightPerSU", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string WeightPerSU { get; set; }
	
		[Newtonsoft.Json.JsonProperty("suKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SuKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("displaySuKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string DisplaySuKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("suId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SuId { get; set; }
	
		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
	public class StaticContent
	{
        [Newtonsoft.Json.JsonProperty("statContGroupKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StatContGroupKey { get; set; }
	
		[Newtonsoft.Json.JsonProperty("statContID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public long? StatContID { get; set; }
	
		[Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ShortDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LongDescr { get; set; }
	
		[Newtonsoft.Json.JsonProperty("severity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Severity { get; set; }
	
		[Newtonsoft.Json.JsonProperty("postDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTime? PostDate { get; set; }
	
		[Newtonsoft.Json.JsonProperty("listBlob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<StaticContentBlob> ListBlob { get; set; }
	
		[Newtonsoft.Json.JsonProperty("listAck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.ObjectModel.ObservableCollection<string> ListAck { get; set; }
	
		[Newtonsoft.Json.JsonProperty("category", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Category { get; set; }
	}
}
