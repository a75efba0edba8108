/*
 * Pairs truck and trailer lists, both of which start empty rather than null.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class TruckTrailerList
    {
        public List<Truck> Trucks { get; set; } = new List<Truck>();
        public List<Trailer> Trailers { get; set; } = new List<Trailer>();
    }
}
