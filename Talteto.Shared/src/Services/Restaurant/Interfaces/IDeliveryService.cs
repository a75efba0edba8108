using Talteto.Models.Restaurant.Deliveries;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    /// <summary>
    /// Upcoming and historical deliveries come from separate calls, and refreshFromOnline defaults
    /// to false on both. UpdateDeliveryLine needs both the delivery version and the line version.
    /// Per its doc, Item1 of its result is the success flag and Item2 the DeliveryDetail.
    /// AcceptDelivery takes the delivery version. GetDeliverySummary takes a long id, while the
    /// other methods take string ids.
    /// </summary>
    public interface IDeliveryService
    {
        /// <summary>
        /// Returns All upcoming Deliveries that Contain some Product. Only See DeliveryLines that contain such product
        /// </summary>
        /// <param name="suKey"></param>
        /// <returns></returns>
        Task<IEnumerable<DeliveryItem>> GetDeliveriesForProductClaim(string suKey);

        /// <summary>
        /// Returns All trips that deliver some product.
        /// </summary>
        /// <param name="suKey"></param>
        /// <returns></returns>
        Task<IEnumerable<TripInfo>> GetDeliveriesForProduct(string suKey);

        /// <summary>
        /// Returns All upcoming Deliveries. Use GetDeliveriesHistory to get All completed (past) deliveries
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Delivery>> GetDeliveries(bool refreshFromOnline = false);

        /// <summary>
        /// Returns All completed previous deliveries
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Delivery>> GetDeliveriesHistory(bool refreshFromOnline = false);

        Task<Delivery> GetDeliveryGroup(string deliveryId);

        /// <summary>
        /// Update a distribution line of a delivery
        /// </summary>
        /// <param name="lineId">id of the line to update</param>
        /// <param name="version">version of the distribution</param>
        /// <param name="lineVersion">version of the distribution line</param>
        /// <param name="quantity">Quantity of cases to deliver</param>
        /// <returns>returns boolean if update was successful</returns>
        Task<Tuple<bool, DeliveryDetail>> UpdateDeliveryLine(int lineId, int version, int lineVersion, int quantity);

        /// <summary>
        /// customerOrderGroupKey is required here but is not a parameter of GetAllDeliveries.
        /// deliLineId can be left out in both.
        /// </summary>
        Task<DeliveryDetail> GetSingleDelivery(string deliId, string customerOrderGroupKey, string deliLineId = null);

        Task<ObservableCollection<DeliveryDetail>> GetAllDeliveries(string deliId, string deliLineId = null);

        /// <summary>
        /// Check and swipe
        /// </summary>
        /// <param name="deliveryId"></param>
        /// <param name="deliveryVersion"></param>
        /// <returns></returns>
        Task<Tuple<bool, string>> AcceptDelivery(string deliveryId, int deliveryVersion);

        /// <summary>
        /// Returns Blocked products of the deliveries
        /// </summary>
        /// <param name="deliveryId"> The current delivery Id (not delilinesId) </param>
        /// <returns></returns>
        Task<IEnumerable<BlockedDeliveryLine>> GetBlockedDeliveryItems(string deliveryId);

        /// <summary>
        /// Returns delivery summary info including monetary summary and datetime of last completed check and swipe
        /// </summary>
        /// <param name="deliId">Delivery ID</param>
        /// <returns></returns>
        Task<DeliverySummary> GetDeliverySummary(long deliId);
    }
}
