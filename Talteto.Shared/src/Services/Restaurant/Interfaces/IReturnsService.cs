/*
 * Declares async promo return operations: list returns, read details, update a return, change a
 * line quantity, submit, and list possible pickup dates for a transport group.
 */
using Talteto.Models.Restaurant.Returns;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IReturnsService
    {
        Task<List<PromoReturn>> GetAllReturns();

        Task<PromoReturnDetail> GetReturnDetails(long id);

        /// <summary>
        /// Takes the return's version alongside its id; comment and pickup are optional and default
        /// to null.
        /// </summary>
        Task<PromoReturn> UpdateReturn(long id, int version, string comment = null, DateTime? pickup = null);

        /// <summary>
        /// The quantity is a double paired with a unit key string.
        /// </summary>
        Task<PromoReturnLine> UpdateReturnQuantity(long id, int version, double quantity, string quantityUomKey);

        Task<PromoReturn> SubmitReturn(long id, int version);

		/// <summary>
		/// Gets possible pickup dates
		/// </summary>
		/// <param name="startDate">pickup starting date</param>
		/// <param name="endDate">pickup ending date</param>
		/// <param name="transportGroupKey">transport group</param>
		/// <returns></returns>
		Task<IEnumerable<DateTime>> GetPickupDates(DateTime startDate, DateTime endDate, string transportGroupKey);
    }
}
