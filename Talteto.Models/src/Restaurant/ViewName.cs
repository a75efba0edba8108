/*
 * Shared view codes; Actual and History match the text in the other view type classes.
 */
namespace Talteto.Models.Restaurant
{
    public static class ViewName
    {
        public const string Actual = "ACTUAL";
        public const string History = "HISTORY";
    }
}
