/*
 * Sends each reported exception to both App Center Crashes and Application Insights, tagged with
 * the current user's displayable id. The telemetry client is built in the constructor but gets its
 * instrumentation key only on the first report, so the environment's key is read lazily, once.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms.Internals;

namespace Talteto.Shared.Services
{
    public class ErrorReportingService : IErrorReportingService
    {
        private readonly ITaltetoEnvironment _taltetoEnvironment;
        TelemetryClient _telemetryClient;
        /// <summary>
        /// This is set once the instrumentation key has been copied, so later reports skip that
        /// step.
        /// </summary>
        bool _isInit;

        public ErrorReportingService(ITaltetoEnvironment taltetoEnvironment)
        {
            var configuration = TelemetryConfiguration.CreateDefault();
            _telemetryClient = new TelemetryClient(configuration);
            _taltetoEnvironment = taltetoEnvironment;
        }

        public void ReportError(Exception exception)
        {
            ReportError(exception, null);
        }

        public void ReportError(Exception exception, IDictionary<string, string> properties)
        {
            EnsureAppInsightsSetup();

            var userId = Settings.DisplayableId;
            // The App Center user id is refreshed on every report, so a change of signed-in user
            // is picked up on the next error.
            AppCenter.SetUserId(userId);
            Crashes.TrackError(exception, properties);
            SendToAppInsights(exception, properties, userId);
        }

        private void SendToAppInsights(Exception exception, IDictionary<string, string> properties, string user)
        {
            try
            {
                var props = new Dictionary<string, string> { { "user_id", user } };

                // A caller property named "user_id" makes Add throw. The catch below then drops
                // the Application Insights event, though App Center has already recorded it.
                if (properties != null)
                    properties.ForEach(p => { props.Add(p.Key, p.Value); });

                _telemetryClient.TrackException(exception, props);
            }
            catch (Exception e)
            {
                // ignored

            }
        }

        void EnsureAppInsightsSetup()
        {
            if (!_isInit)
            {
                _telemetryClient.InstrumentationKey = _taltetoEnvironment.AppInsightsKey;
                _isInit = true;
            }
        }
    }
}
