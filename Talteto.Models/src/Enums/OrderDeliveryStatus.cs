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
        distOrder = CustomerOrder,
        ActualDelivery = CustomerOrder,
        Required = CustomerOrder,
        PUT = CustomerOrder,
        restOrder = DistributionOrder,
        DistributionDelivery = DistributionOrder,
        Planned = DistributionOrder
    }
}
