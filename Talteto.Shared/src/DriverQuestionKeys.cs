/*
 * Keys for the two driver questions that ask for the trailer and truck numbers.
 */
namespace Talteto.Shared
{
    public static class DriverQuestionKeys
    {
        public const string TrailerNr = "TRAILERNR";
        public const string TruckNr = "TRUCKNR";
    }
}
