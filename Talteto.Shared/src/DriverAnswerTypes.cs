/*
 * Holds the answer type code used for numeric driver answers.
 */
namespace Talteto.Shared
{
    public static class DriverAnswerTypes
    {
        public const string Numeric = "NUMERIC";
    }
}
