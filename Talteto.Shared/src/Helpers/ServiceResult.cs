/*
 * Carries an operation's status and error message; the generic form also carries a result value.
 */
using Talteto.Models.Enums;

namespace Talteto.Shared.Helpers
{
    public class ServiceResult<T>
    {
        public SynchronizationTaskStatus Status { get; set; }

        public T Result { get; set; }

        public string ErrorMessage { get; set; }
    }

    public class ServiceResult
    {
        public SynchronizationTaskStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }
}
