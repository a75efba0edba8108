/*
 * Six sort values, 0 to 5; the aliases only rename them.
 */
namespace Talteto.Models.Enums
{
	public enum DeliverySortOption
	{
		/// <summary>
		/// Default is 0.
		/// </summary>
		Default,
		TemperatureZone,
		ProductId,
		ProductName,
        Ordered,
        Received,
        /// <summary>
        /// ProductCode equals ProductId (2) and InvoicedQuantity equals Ordered (4), so comparisons
        /// cannot tell these names apart.
        /// </summary>
        ProductStorageGroup = Default,
        ProductCode = ProductId,
        ProductShortDescription = ProductName,
        InvoicedQuantity = Ordered,
        DeliveredQuantity = Received
    }
}
