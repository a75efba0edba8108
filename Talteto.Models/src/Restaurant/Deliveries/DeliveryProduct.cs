/*
 * Describes a delivered product's keys, units, pricing and display data, and derives two strings
 * from them.
 */
namespace Talteto.Models.Restaurant.Deliveries
{
    public class DeliveryProduct
	{
		public string SuKey { get; set; }

		public string LongDescr { get; set; }

		public string SuUOMKey { get; set; }

		public string IndUOMKey { get; set; }

		public double? Ind2SUConv { get; set; }

		public string DistTempGrpKey { get; set; }

		public double? PricePerSU { get; set; }

		public string CurrencyKey { get; set; }

		public int? RemainBBDDays { get; set; }

		public string AdditionalProductInfo { get; set; }

		public string SortKey { get; set; }

		public double? WeightPerSU { get; set; }

		public string DisplaySuKey { get; set; }

		/// <summary>
		/// Uses DisplaySuKey when it is present and SuKey otherwise.
		/// </summary>
		public string ConsolidatedSuKey => string.IsNullOrEmpty(DisplaySuKey) ? SuKey : DisplaySuKey;

		/// <summary>
		/// Built from SuKey only, not from the consolidated key. For example, "A12" gives
		/// "/products/images/s/A12.jpg", and a null SuKey gives "/products/images/s/.jpg".
		/// </summary>
		public string ImageUrl => "/products/images/s/" + SuKey + ".jpg";
	}
}
