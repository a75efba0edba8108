/*
 * Holds only two values: Add and Addition equal Increase, and Subtract and Remove equal Decrease.
 */
namespace Talteto.Models.Enums
{
    public enum QuantityChangeType
    {
        Increase,
        Decrease,
        Add = Increase,
        Addition = Increase,
        Subtract = Decrease,
        Remove = Decrease
    }
}
