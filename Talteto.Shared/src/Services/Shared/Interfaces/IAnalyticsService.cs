using System;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Shared.Interfaces
{
    /// <summary>
    /// Wrapper service for analytics calls
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// A wrapper method for performance and error tracking, for Application Insights analytics it currently wraps
        /// the DependenyTelemetry class, and any code that's inside the given task will call DependencyTelemetry automatically.
        /// </summary>
        /// <param name="action">func task, to break down a large task into smaller functions, the syntax needs to be a c# lamdba</param>
        /// <param name="name">name of the task for the DependenyTelemetry object</param>
        Task TrackMethodAsync(Func<Task> action, string name);
    }
}
