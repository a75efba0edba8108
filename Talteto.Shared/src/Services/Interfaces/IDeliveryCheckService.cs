using Talteto.Models.Restaurant.Deliveries;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// Check state is stored per delivery key: the scanned lines through SaveDeliveryCheck and
    /// GetDeliveryLinesCache, and the checked flag through the Save, Get and Remove
    /// IsDeliveryChecked methods. All of these calls have to use the same key.
    /// </summary>
    public interface IDeliveryCheckService
    {
        Task<CheckAndSwipeData> GetCheckAndSwipeDataAsync(DateTime date);

        Task<bool> CompleteCheckAndSwipe(CheckAndSwipeData data);

        void SaveDeliveryCheck(List<DeliveryCheckLocalStorageItem> deliveryLines, string key);

        /// <summary>
        /// Gets the list of delivery check lines for given delivery
        /// </summary>
        /// <param name="key">Key of the delivery</param>
        /// <returns>List of delivery check lines, where each item is a scanned tag label from delivery</returns>
        List<DeliveryCheckLocalStorageItem> GetDeliveryLinesCache(string key);

        void SaveIsDeliveryChecked(string key);

        bool GetIsDeliveryChecked(string key);

        /// <summary>
        /// Triggers check for current delivery completion status if the key, equal to given Delivery Date is scanned already
        /// </summary>
        /// <param name="deliveryDate">Delivery Date</param>
        /// <returns></returns>
        Task<bool> IsDeliveryAlreadyCompleted(DateTime deliveryDate);

        void RemoveIsDeliveryChecked(string key);
    }
}
