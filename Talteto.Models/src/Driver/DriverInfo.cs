/*
 * Wraps a single Driver object and has no other fields.
 */
using Talteto.Models.Driver;

namespace Talteto.Models.Driver
{
    public class DriverInfo
    {
        public Driver Driver { get; set; }
    }
}
