namespace ElroVo.ViewModels
{
    /// <summary>
    /// What a logistics row of a product points at: an order, a delivery, a delivery without a
    /// date, or a delivery found by its barcode.
    /// </summary>
    public enum LogisticsKeyType
    {
        Order,
        Delivery,
        SpecialDelivery,
        DeliveryBarcode
    }
}
