using System;
namespace Talteto.Models.Shared.Products
{
    /// <summary>
    /// One logistics line for a product, tied to a head record and delivery date.
    /// </summary>
    public class ProductLogistics
    {
        public string LineType { get; set; }
        public string HeadType { get; set; }
        public string LineId { get; set; }
        public string HeadId { get; set; }
        public string HeadKey { get; set; }
        public DateTime? DeliDate { get; set; }
        public double? Qty { get; set; }
        /// <summary>
        /// The lower-case name becomes the JSON key as written unless the serializer changes
        /// casing.
        /// </summary>
        public string suUOMKey { get; set; }
        public string CustOrdGrpKey { get; set; }
        /// <summary>
        /// "DELI" for a delivery head (HeadType ending in DELI), "ORD" for an order head.
        /// </summary>
        public string UpStreamType => HeadType == null ? null : HeadType.EndsWith("DELI") ? "DELI" : HeadType.EndsWith("ORD") ? "ORD" : HeadType;
    }
}
