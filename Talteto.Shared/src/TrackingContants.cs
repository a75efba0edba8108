/*
 * Holds one tracking key constant whose value is the string Method.
 */
namespace Talteto.Shared
{
    public static class TrackingContants
    {
        public const string METHOD = "Method";
    }

}
