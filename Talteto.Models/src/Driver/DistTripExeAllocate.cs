/*
 * Pairs a Driver with a Trip, with both types written as fully qualified names.
 */
using Talteto.Models.Driver;

namespace Talteto.Models.Driver
{
    public class DistTripExeAllocate
    {
        public Talteto.Models.Driver.Driver Driver { get; set; }

        public Talteto.Models.Driver.Trip Trip { get; set; }

    }
}
