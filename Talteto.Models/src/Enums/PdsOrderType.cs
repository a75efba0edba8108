/*
 * Order kinds numbered 0 to 6 in declaration order; Normal is the default.
 */
namespace Talteto.Models.Enums
{
	public enum PdsOrderType
	{
        Normal,
        Free,
        Default,
        Manual,
        SuggestedOrder,
        AdditionalOrder,
        TotalOrder,
    }
}
