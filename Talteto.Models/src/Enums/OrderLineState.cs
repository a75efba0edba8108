/*
 * Four line states, 0 to 3. None takes three aliases, so a default line reads as Confirmed or
 * Unchanged.
 */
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
        Decreased,
        New = Added,
        Confirmed = None,
        Unchanged = None,
        Remain = None,
        Modified = Increased,
        Changed = Increased,
        /// <summary>
        /// NotConfirmed and Removed both equal Decreased (3), so comparisons cannot tell them
        /// apart.
        /// </summary>
        NotConfirmed = Decreased,
        Removed = Decreased
    }
}
