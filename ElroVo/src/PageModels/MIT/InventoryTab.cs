namespace ElroVo.PageModels.MIT
{
    /// <summary>
    /// The inventory page's tabs, in their order on the page (InventoryPage casts the tab index).
    /// </summary>
    public enum InventoryTab
    {
        Working,
        History
    }
}
