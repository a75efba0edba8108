using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Orders;
using Talteto.Models.Shared.Products;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    /// <summary>
    /// Per its doc, ConfirmOrder returns the order, not a bool; success is read from the
    /// confirmation and the line version in it. UpdateOrderLine needs both the header version and
    /// the line version, and selects the line kind through the OrderDeliveryStatus enum, while
    /// GetOrderHeader and GetSingleOrder take the order type as a string. AddProductToCustOrder can
    /// be called without a customer order id because custOrdId defaults to null.
    /// AddProductToDistOrder always needs the reference line id. The available-product lookups take
    /// int ids, while most other methods take string ids.
    /// </summary>
    public interface IOrderService
    {
        /// <summary>
        /// Returns all upcoming Orders. Use GetOrderHistory to return a
        /// collection of past (historic) completed orders.
        /// </summary>
        /// <returns>IEnumerable of upcoming Orders.</returns>
        Task<IEnumerable<Order>> GetOrders(bool refreshFromOnline = false);

        /// <summary>
        /// Returns all past, historic, completed Orders.
        /// </summary>
        /// <returns>IEnumerable of past Orders.</returns>
        Task<IEnumerable<Order>> GetOrdersHistory(bool refreshFromOnline = false);
		
		/// <summary>
		/// Get a single order using the given key
		/// ordertype allows all order types to use the same method in a single call
		/// </summary>
		/// <returns>Order detail</returns>
		Task<Order> GetOrderHeader(string orderType, string orderId);

		/// <summary>
		/// Get a single order using the given distribution id and customer order group key
		/// </summary>
		/// <param name="orderType">Order type</param>
		/// <param name="orderId">Distribution or Customer order id</param>
		/// <param name="customerOrderGroupKey">Customer order group key</param>
		/// <returns>Order detail</returns>
		Task<OrderDetail> GetSingleOrder(string orderType, string orderId, string customerOrderGroupKey);

        /// <summary>
        /// confirms an order for a given distId, grpKey and version of a customer order
        /// </summary>
        /// <param name="orderId">Distribution Id of Order</param>
        /// <param name="customerOrderGroupKey">Cust Ord Group key of Order</param>
        /// <param name="customerOrderVersion">Version of Customer Order</param>
        /// <returns>Order object with confirmation and order line version to determine success</returns>
        Task<OrderDetail> ConfirmOrder(string orderId, string customerOrderGroupKey, int customerOrderVersion);

		/// <summary>
		/// Update a distribution line of an order
		/// </summary>
		/// <param name="orderLineType">The type of order line. Typex of the orderline - Customerorder - Distribution</param>
		/// <param name="orderLineId">Id of the line to update</param>
		/// <param name="orderHeaderVersion">Version of the distribution or cutomer order</param>
		/// <param name="orderLineVersion">Version of the distribution or customer order line</param>
		/// <param name="quantity">Quantity of cases to order</param>
		/// <returns>A Task Object of Type OrderDetail</returns>
		Task<OrderDetail> UpdateOrderLine(OrderDeliveryStatus orderLineType, int orderLineId, int orderHeaderVersion, int orderLineVersion, int quantity);

		/// <summary>
		/// Add a Product to a customer order without a distribution in the same delivery date already available
		/// </summary>
		/// <returns>The task Object of the product added.</returns>
		/// <param name="suKey">the logison sku key for this product</param>
        /// <param name="quantity">How many items the user wants to add</param>
        /// <param name="custOrdId">optional id of customer order</param>
        Task<bool> AddProductToCustOrder(string suKey, int quantity, string custOrdId = null);

        /// <summary>
        /// add a product to an available distribution line
        /// </summary>
        /// <param name="suKey">the logisiton id for the product</param>
        /// <param name="quantity">How many items the user wants to add</param>
        /// <param name="refDistOrdLineId">the reference id of the distribution order</param>
        Task<bool> AddProductToDistOrder(string suKey, int quantity, string refDistOrdLineId);

        /// <summary>
        /// Get All available products for distribution order
        /// </summary>
        /// <param name="distOrdId">order id of distribution order</param>
        /// <param name="grpKey">cust ord group key</param>
        /// <returns>A IEnumerable of Products</returns>
        Task<IEnumerable<DistributionOrderLineCandidate>> GetAvailableDistOrdProducts(int distOrdId, string grpKey);

        /// <summary>
        /// Get All Products not in an Orders cal date not in the existing order line
        /// </summary>
        /// <param name="custOrdId">Id of the customer order</param>
        Task<IEnumerable<Product>> GetAvailableCustOrdProducts(int custOrdId);
	}
}
