/*
 * String codes for the five kinds of driver question input: number, list, temperature, boolean and
 * text.
 */
namespace Talteto.Shared
{
    public static class DriverQuestionTypes
    {
        public const string Number = "NUMBER";
        public const string List = "LIST";
        public const string Temperature = "TEMPERATURE";
        public const string Boolean = "BOOLEAN";
        public const string Text = "TEXT";
    }
}
