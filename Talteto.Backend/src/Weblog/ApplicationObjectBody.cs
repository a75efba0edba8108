using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;

namespace Talteto.Backend.Weblog
{
    /// <summary>Static content blob</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StaticContentBlob
    {
        [Newtonsoft.Json.JsonProperty("statContBlobID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StatContBlobID { get; set; }
    
        [Newtonsoft.Json.JsonProperty("blobType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlobType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("blobPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlobPath { get; set; }
    
        [Newtonsoft.Json.JsonProperty("blobExtension", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlobExtension { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sequence", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Sequence { get; set; }
    
        [Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonProperty("shortContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortContent { get; set; }
    
        [Newtonsoft.Json.JsonProperty("publishStart", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PublishStart { get; set; }
    
        [Newtonsoft.Json.JsonProperty("publishEnd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PublishEnd { get; set; }
    }
    
    /// <summary>React Application - Static Content Overview Body</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StaticContentOverview
    {
        [Newtonsoft.Json.JsonProperty("publishStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PublishStartDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("publishEndDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PublishEndDate { get; set; }
    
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
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfListOfStatContAck
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<StatContAck> ApiReturnObject { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }
    
    /// <summary>React Application - Static Content Acknowledge</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class StatContAck
    {
        [Newtonsoft.Json.JsonProperty("ackDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? AckDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ackType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AckType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("statContAckId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StatContAckId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("statContId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StatContId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("user", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string User { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfStatContAck
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public StatContAck ApiReturnObject { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Tooltip
    {
        [Newtonsoft.Json.JsonProperty("tooltipKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TooltipKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("template", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Template { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserPrefList
    {
        [Newtonsoft.Json.JsonProperty("userKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("localeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocaleKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("blockOrListView", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlockOrListView { get; set; }
    
        [Newtonsoft.Json.JsonProperty("viewWalkThroughSw", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ViewWalkThroughSw { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ApiResponseOfUserPrefList
    {
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public UserPrefList ApiReturnObject { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RetrunRequestCreationModel
    {
        [Newtonsoft.Json.JsonProperty("barcodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> Barcodes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custRetReqType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRetReqType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("inputType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InputType { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReturnRequestDetails
    {
        [Newtonsoft.Json.JsonProperty("returnRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ReturnRequestId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }
    
        [Newtonsoft.Json.JsonProperty("clocId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ClocId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("reqPickupDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ReqPickupDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("registerDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? RegisterDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("registeredByUserKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RegisteredByUserKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("displayStateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayStateKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DisplayCustretReqInputType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayCustretReqInputType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custRetReqType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustRetReqType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }
    
        [Newtonsoft.Json.JsonProperty("longDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
    
        [Newtonsoft.Json.JsonProperty("custRetReqChildAid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustRetReqChildAid CustRetReqChildAid { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CustRetReqChildAid
    {
        [Newtonsoft.Json.JsonProperty("key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Key { get; set; }
    
        [Newtonsoft.Json.JsonProperty("scannedKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScannedKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pictureUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PictureUrl { get; set; }
    }

    /// <summary>Model to create or update an distribution center claim</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.10.19.0 (Newtonsoft.Json v9.0.0.0)")]
    public class SupplierDistributionCenterClaimInput 
    {
        [Newtonsoft.Json.JsonProperty("reception", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Reception { get; set; }
    
        [Newtonsoft.Json.JsonProperty("usercomments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Usercomments { get; set; }
    
        [Newtonsoft.Json.JsonProperty("bbd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Bbd { get; set; }
    
        /// <summary>Total amount of items claimed</summary>
        [Newtonsoft.Json.JsonProperty("claimQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ClaimQty { get; set; }
    
        /// <summary>The Gln27 key of the employee committing the report</summary>
        [Newtonsoft.Json.JsonProperty("emplKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EmplKey { get; set; }
    
        /// <summary>GTIN Number</summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Gtin { get; set; }
    
        /// <summary>The Lot of the article</summary>
        [Newtonsoft.Json.JsonProperty("lot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Lot { get; set; }

        [Newtonsoft.Json.JsonProperty("palletQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PalletQty { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sscc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Sscc { get; set; }
    
        /// <summary>The Gln13 key of the supplier concerned for the claim. Compulsory for the internal reports.</summary>
        [Newtonsoft.Json.JsonProperty("supplierGLN", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplierGLN { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SupplierDistributionCenterClaimInput FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SupplierDistributionCenterClaimInput>(data);
        }
    }



    /// <summary>Result model of a create action 
	/// for an supplier distribution center claim</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.10.19.0 (Newtonsoft.Json v9.0.0.0)")]
    public class ResponseOfSupplierDistributionCenterClaimOutput 
    {
        /// <summary>React Application specific Object List
	/// Convention: elements: property key ("applicationObject..."), property value ({any accepted form}).
	/// Property keys are:
	/// "applicationObject1": {output 1, for example input fields data list with values},
	/// "applicationObject2": {output 2, for example Terminal ID},
	/// "applicationObject3": {output 3, for example Input Masks},
	/// "applicationObject4": {output 4, for example System Params},
	/// applicationObject1: SupplierDistributionCenterClaim when calling the internal report methods</summary>
        [Newtonsoft.Json.JsonProperty("applicationObjectDictionary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApplicationObjectDictionary { get; set; }
    
        /// <summary>Return metadata, general process control fields</summary>
        [Newtonsoft.Json.JsonProperty("responseInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ResponseInfo ResponseInfo { get; set; }
    
        /// <summary>Technical service output data definition</summary>
        [Newtonsoft.Json.JsonProperty("result", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SupplierDistributionCenterClaimOutput Result { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ResponseOfSupplierDistributionCenterClaimOutput FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseOfSupplierDistributionCenterClaimOutput>(data);
        }
    }



    /// <summary>Model of a distribution center claim</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.10.19.0 (Newtonsoft.Json v9.0.0.0)")]
    public class SupplierDistributionCenterClaimOutput 
    {
        [Newtonsoft.Json.JsonProperty("dateGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateGen { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dcKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("attachedImages", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<string> AttachedImages { get; set; }
    
        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }
    
        [Newtonsoft.Json.JsonProperty("suppDCClaimId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SuppDCClaimId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("userGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserGen { get; set; }
    
        [Newtonsoft.Json.JsonProperty("bbd", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Bbd { get; set; }
    
        /// <summary>Total amount of items claimed</summary>
        [Newtonsoft.Json.JsonProperty("claimQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ClaimQty { get; set; }
    
        /// <summary>The Gln27 key of the employee committing the report</summary>
        [Newtonsoft.Json.JsonProperty("emplKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EmplKey { get; set; }
    
        /// <summary>GTIN key</summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Gtin { get; set; }
    
        /// <summary>The Lot of the article</summary>
        [Newtonsoft.Json.JsonProperty("lot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Lot { get; set; }
    
        [Newtonsoft.Json.JsonProperty("palletQty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PalletQty { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sscc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Sscc { get; set; }
    
        /// <summary>The Gln13 key of the supplier concerned for the claim. Compulsory for the internal reports.</summary>
        [Newtonsoft.Json.JsonProperty("supplierGLN", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplierGLN { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SupplierDistributionCenterClaimOutput FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SupplierDistributionCenterClaimOutput>(data);
        }
    }




    /// <summary>Base64 encoded image data</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.10.19.0 (Newtonsoft.Json v9.0.0.0)")]
    public class SupplierDistributionCenterClaimImageData 
    {
        [Newtonsoft.Json.JsonProperty("suppDCClaimId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SuppDCClaimId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("base64Image", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Base64Image { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SupplierDistributionCenterClaimImageData FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SupplierDistributionCenterClaimImageData>(data);
        }
    }
}
