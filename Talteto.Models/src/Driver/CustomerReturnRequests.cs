/*
 * Wraps a list of CustomerReturnRequest that is created empty, so a new instance never starts with
 * a null list.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class CustomerReturnRequests
    {
        public IList<CustomerReturnRequest> ChiledAidBags { get; set; } = new List<CustomerReturnRequest>();
    }
}
