/*
 * Awaits the supplied action and nothing else, so its completion and exceptions pass straight back
 * to the caller.
 */
using Talteto.Shared.Services.Shared.Interfaces;
using System;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Shared
{
    public class AnalyticsService : IAnalyticsService
    {
        public async Task TrackMethodAsync(Func<Task> action, string name)
        {
            await action();
        }
    }
}
