/*
 * Declares async customer return operations; listing, creating from barcodes and removing by id
 * each return a list of CustomerReturn.
 */
using Talteto.Models.Restaurant.Returns;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface ICustomerReturnService
    {
        Task<List<CustomerReturn>> GetAllCustomerReturns();

        Task<List<CustomerReturn>> CreateCustomerReturns(IEnumerable<string> barcodes);

        Task<List<CustomerReturn>> RemoveCustomerReturn(long id);
    }
}
