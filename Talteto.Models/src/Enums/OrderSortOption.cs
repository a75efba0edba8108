/*
 * Six sort values, 0 to 5, each reached through one or more alias names.
 */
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
        Quantity,
        OpeningTime = Default,
        SortKey = Default,
        ProductIdentifier = ProductId,
        Suky = ProductId,
        Description = ProductName,
        LongDescription = ProductName,
        Temperature = TemperatureZone,
        TemperatureControl = TemperatureZone,
        /// <summary>
        /// OrderedAmount is Quantity (5) and CurrentAmount is Price (4), so a check for Quantity
        /// also matches OrderedAmount.
        /// </summary>
        OrderedAmount = Quantity,
        CurrentAmount = Price
    }
}
