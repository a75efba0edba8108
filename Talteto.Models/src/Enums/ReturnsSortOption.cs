/*
 * Sort choices for returns; Default is 0 and so the default value.
 */
namespace Talteto.Models.Enums
{
    public enum ReturnsSortOption
    {
        Default,
        ProductName,
        Quantity        
    }
}
