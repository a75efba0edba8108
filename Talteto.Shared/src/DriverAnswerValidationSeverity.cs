/*
 * String codes for the two severities of driver answer validation: warning and error.
 */
namespace Talteto.Shared
{
    public static class DriverAnswerValidationSeverity
    {
        public const string Warning = "WARNING";
        public const string Error = "ERROR";
    }
}
