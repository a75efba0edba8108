using System.Collections.Generic;

namespace Talteto.Shared.Services.Shared.Interfaces
{
    /// <summary>
    /// Wrapper service for performing google analytics calls
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        /// <summary>
        /// Log an event on given id
        /// </summary>
        /// <param name="eventId">Event Id as string</param>
        void LogEvent(string eventId);

        /// <summary>
        /// Logs one parameter name and value pair; use the dictionary overload for more than one.
        /// All values are strings, so numbers must be converted first.
        /// </summary>
        void LogEvent(string eventId, string paramName, string value);

        /// <summary>
        /// Log an event on given id with multiple parameters
        /// </summary>
        /// <param name="eventId">Event Id as string</param>
        /// <param name="parameters">List of parameters in key value pairs</param>
        void LogEvent(string eventId, IDictionary<string, string> parameters);

        /// <summary>
        /// Sets user Id
        /// </summary>
        /// <param name="userId">Id</param>
        void SetUserId(string userId);

        /// <summary>
        /// Sets user properties (country & type)
        /// </summary>
        /// <param name="busp">Business Type</param>
        /// <param name="country">Country Id</param>
        void SetUserProperties(string busp, string country);
    }
}
