/*
 * Holds the nullable quantity limits and flags for a verbose basket line; this class only stores
 * them and checks nothing.
 */
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderQuantityRuleSet
    {
        public int? MinimumQuantity { get; set; }
        public int? MaximumQuantity { get; set; }
        public int? Factor { get; set; }
        public bool? IsFixed { get; set; }
        public bool? CanBeAdded { get; set; }
        public bool? CanBeCut { get; set; }
    }
}
