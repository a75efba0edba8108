namespace Talteto.Models.Enums
{
    public enum ProductCatalogSortOption
    {
        /// <summary>
        /// Default is 0.
        /// </summary>
        Default,
        ProductId,
        ProductName,
        TempZone,
        MaterialGroup,
        Unit,
        // Sort fields of the product catalog filter.
        ShelfPosition,
        ProductDescription,
        Conversion,
        DisplayCategory,
    }
}
