namespace Talteto.Models.Enums
{
    public enum OrderSortOption
    {
        /// <summary>
        /// Default is 0.
        /// </summary>
        Default,
        TemperatureZone,
        ProductId,
        ProductName,
        Price,
        Quantity
    }
}
