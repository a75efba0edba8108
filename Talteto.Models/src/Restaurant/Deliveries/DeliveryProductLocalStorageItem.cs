/*
 * Mirrors DeliveryProduct's stored fields except RemainBBDDays and AdditionalProductInfo. It has
 * none of DeliveryProduct's derived keys or its image path.
 */
namespace Talteto.Models.Restaurant.Deliveries
{
	public class DeliveryProductLocalStorageItem
	{
		public string SuKey { get; set; }

		public string SuUOMKey { get; set; }

		public string SortKey { get; set; }

		public double? PricePerSU { get; set; }

		public string LongDescr { get; set; }

		public string IndUOMKey { get; set; }

		public string DistTempGrpKey { get; set; }

		public string DisplaySuKey { get; set; }

		public string CurrencyKey { get; set; }

		public double? Ind2SUConv { get; set; }

		public double? WeightPerSU { get; set; }
	}
}
