using System;
using System.Collections.Generic;

namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// Interface for reporting exceptions to the error reporting service of choice
    /// </summary>
    public interface IErrorReportingService
    {
        /// <summary>
        /// Logs an exception
        /// </summary>
        /// <param name="exception">exception to log</param>
        void ReportError(Exception exception);

        /// <summary>
        /// Logs an exception with custom properties added to the exception
        /// </summary>
        /// <param name="exception">exception to log</param>
        /// <param name="properties">Additional properties to log to later be used to search for errors</param>
        void ReportError(Exception exception, IDictionary<string, string> properties);
    }
}
