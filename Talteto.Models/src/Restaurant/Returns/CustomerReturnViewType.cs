/*
 * Customer return view codes holding the same strings as OrderViewType and ViewName.
 */
namespace Talteto.Models.Restaurant.Returns
{
    public static class CustomerReturnViewType
    {
        public const string History = "HISTORY";
        public const string Actual = "ACTUAL";
    }
}
