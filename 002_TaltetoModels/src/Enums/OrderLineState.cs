namespace Talteto.Models.Enums
{
    public enum OrderLineState
    {
        /// <summary>
        /// None is 0, meaning an unchanged line.
        /// </summary>
        None,
        Added,
        Increased,
        Decreased
    }
}
