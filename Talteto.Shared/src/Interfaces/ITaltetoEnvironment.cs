/*
 * Per-environment settings for the app. They cover the client, authority and return values used
 * for sign-in, base addresses and resource ids for each separate API, keys for tracking and
 * monitoring services, and the feature toggle list.
 */
using System.Collections.Generic;

namespace Talteto.Shared.Interfaces
{
    public interface ITaltetoEnvironment
    {
        string ClientId { get; }
        string ReturnUri { get; }
        string TaltetoEnvironmentKey { get; }

        string ContextServiceResourceId { get; }
        string AdminApiBaseAddress { get; }
        string TransportApiBaseAddress { get; }
        string ContextApiBaseAddress { get; }

        string TranslationApiBaseAddress { get; }

        string DriverEmptiesApiBaseAddress { get; }
        string DriverEmptiesToken { get; }
        string DriverEmptiesUserAgent { get; }

        string TaltetoServiceResourceId { get; }
        string TaltetoApiBaseAddress { get; }
        string GoogleTrackingId { get; }
        string OcpApimSubscriptionKey { get; }
        string Authority { get; }
        string BlobBaseAddress { get; }
        string ContactUsUrl { get;  }
        string TransportClientId { get; }
        string TransportServiceResourceId { get; }
        string PrivacyStatementAddress { get; }

        string AppCenterKeys { get; }

        string ContextNativeAppIdentifier { get; }

        string AppInsightsKey { get; }

        /// <summary>
        /// The only settable member. Toggles are name and enabled-flag pairs in a list rather than
        /// a dictionary, so nothing here prevents two entries with the same name.
        /// </summary>
        IList<KeyValuePair<string,bool>> FeatureToggles { get; set; }
    }
}
