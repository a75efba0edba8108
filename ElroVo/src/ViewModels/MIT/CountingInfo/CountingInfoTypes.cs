namespace ElroVo.ViewModels.MIT.CountingInfo
{
    /// <summary>
    /// Marks the items of a count list: the list, its locations and their products.
    /// </summary>
    public interface ICountingInfo
    {
    }

    /// <summary>
    /// Which count of a product a quantity holds: cases (Vp), slave units (Zvp) or units
    /// (Generic).
    /// </summary>
    public enum QuantityType
    {
        Generic,
        Vp,
        Zvp
    }
}
