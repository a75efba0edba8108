namespace Talteto.Models.Enums
{
    public enum OrderDeliveryStatus
    {
        /// <summary>
        /// None is 0.
        /// </summary>
        None,
        CustomerOrder,
        DistributionOrder
    }
}
