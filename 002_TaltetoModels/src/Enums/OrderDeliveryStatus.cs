namespace Talteto.Models.Enums
{
    public enum OrderDeliveryStatus
    {
        /// <summary>
        /// None is 0.
        /// </summary>
        None,
        CustomerOrder,
        DistributionOrder,
        // Other names the callers use for the same kinds of order line.
        restOrder = CustomerOrder,
        ActualDelivery = CustomerOrder,
        Required = CustomerOrder,
        PUT = CustomerOrder,
        distOrder = DistributionOrder,
        DistributionDelivery = DistributionOrder,
        Planned = DistributionOrder
    }
}
