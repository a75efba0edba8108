/*
 * Holds the basket's summary values, currency key, line count, summed price and SU sum, all
 * nullable.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderHeader
    {
        public string CurrencyKey { get; set; }
        public int? LineCountWithQuantity { get; set; }
        public double? SumPrice { get; set; }
        public int? SumSU { get; set; }
    }
}
