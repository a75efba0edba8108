/*
 * Distribution-order part of OrderHeader; Ponor drives its lock, countdown and timer.
 */
using System;

namespace Talteto.Models.Restaurant.Orders
{
    public class DistributionOrderHeader
    {
        public DateTime? Ponor { get; set; }
    }
}
