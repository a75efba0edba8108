/*
 * Maps one basket line to a customer order line. It carries its shipping unit, quantity and
 * version, plus an error flag and error text.
 */
using System;
namespace Talteto.Models.Restaurant.ShoppingBasket
{
    public class BasketOrderLineToCustomerOrderLine
    {
        public double? QtyOrd { get; set; }
        public int? Version { get; set; }
        public BasketOrderBasicShippingUnit Su { get; set; }
        public BasketOrderBasicCustomerOrderLine CustOrdLine { get; set; }
        public bool HasErrors { get; set; }
        public string ErrorText { get; set; }
    }
}
