using Talteto.Models.Restaurant.ShoppingBasket;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    /// <summary>
    /// GetShoppingBasketPlain bypasses caching, per its doc. The overload of GetShoppingBasket
    /// without arguments covers today only, and the aggregate is always computed from today. Adding
    /// a line takes no version, while removing or updating one needs the current basket version.
    /// Quantities are whole packs or cases as int. AddToOrder takes the wrapper and returns it with
    /// a per-line success result.
    /// </summary>
    public interface IShoppingBasketService
    {
        /// <summary>
        /// Gets items in shopping basket without caching
        /// </summary>
        /// <returns></returns>
        Task<List<BasketOrderLineVerbose>> GetShoppingBasketPlain();

        /// <summary>
        /// Get all order lines in the shopping basket for today
        /// </summary>
        /// <returns>A object with order status, version and basket lines</returns>
        Task<BasketOrderDeliveryDatesHeader> GetShoppingBasket();

        /// <summary>
        /// Get all order lines in the shopping basket for the given dates
        /// </summary>
        /// <param name="startDate">Start date of the weeks</param>
        /// <param name="endDate">End date of the weeks</param>
        /// <returns>A object with order status, version and basket lines</returns>
        Task<BasketOrderDeliveryDatesHeader> GetShoppingBasket(System.DateTime startDate, System.DateTime endDate);

        /// <summary>
        /// Gets aggregate amounts by category for all orders, not just the shopping basket.
        /// The effective date for this call is always today (00h00 deliverydate) and so will only show
        /// delivery date data in the future.
        /// </summary>
        /// <returns></returns>
        Task<BasketOrderHeader> GetShoppingBasketAggregate();

        /// <summary>
        /// Adds all items from the shopping basket to a customer order
        /// Modifying lines already in the customer order will change their status to modified
        /// A new customer order if not is there for the day will be made and all lines will be added
        /// </summary>
        /// <returns>The wrapper object to indicate the success for each individual line added to the customer order</returns>
        Task<BasketOrderLinesToCustomerOrderWrapper> AddToOrder(BasketOrderLinesToCustomerOrderWrapper wrapper);

        /// <summary>
        /// Adds one line with quantity to the shopping basket
        /// </summary>
        /// <param name="suId">Sales unit id</param>
        /// <param name="quantity">Quantity in packs/cases</param>
        /// <returns>Object with order version and list of basket lines</returns>
        Task<BasketOrderHeaderWithLine> AddToShoppingBasket(string suId, int quantity);

        /// <summary>
        /// Removes one line of the shopping basket
        /// </summary>
        /// <param name="suId">Sales unit id</param>
        /// <param name="version">Shopping basket version</param>
        /// <returns>Object with order version and list of basket lines</returns>
        Task<BasketOrderHeaderWithLine> RemoveFromShoppingBasket(string suId, int version);

        /// <summary>
        /// Removes all lines of the shopping basket
        /// </summary>
        /// <returns>Boolean task</returns>
        Task<bool> RemoveAllFromShoppingBasket();

        /// <summary>
        /// Updates one line of the shopping basket
        /// </summary>
        /// <param name="suId">Sales unit id</param>
        /// <param name="quantity">Quantity in packs/cases</param>
        /// <param name="version">Shopping basket version</param>
        /// <returns>Object with order version and list of basket lines</returns>
        Task<BasketOrderHeaderWithLine> UpdateShoppingBasket(string suId, int quantity, int version);
    }
}
