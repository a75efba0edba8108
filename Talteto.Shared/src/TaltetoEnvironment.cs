using System.Collections.Generic;
using Talteto.Shared.Interfaces;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace Talteto.Shared
{
    /// <summary>
    /// Preserve keeps every member through linking, because these properties are only reached by
    /// reflection during JSON deserialization.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TaltetoEnvironment : ITaltetoEnvironment
    {
        /// <summary>
        /// Each JsonProperty pins the JSON key to its current name, so renaming a property does not
        /// change the configuration key it reads.
        /// </summary>
        [JsonProperty("ClientId")]
        public string ClientId { get; set; }

        // The redirect URI of the application in the AAD tenant.
        [JsonProperty("ReturnUri")]
        public string ReturnUri { get; set; }

        // The key to translate the environment
        [JsonProperty("TaltetoEnvironmentKey")]
        public string TaltetoEnvironmentKey { get; set; }

        // App ID URI of the Web API
        [JsonProperty("ContextServiceResourceId")]
        public string ContextServiceResourceId { get; set; }

        // Base address of the Admin API
        [JsonProperty("AdminApiBaseAddress")]
        public string AdminApiBaseAddress { get; set; }

        // Base address of the Context API
        [JsonProperty("ContextApiBaseAddress")]
        public string ContextApiBaseAddress { get; set; }

        // The base address of the Tranlsation API
        [JsonProperty("TranslationApiBaseAddress")]
        public string TranslationApiBaseAddress { get; set; }

        // Base address of the transport API
        [JsonProperty("TransportApiBaseAddress")]
        public string TransportApiBaseAddress { get; set; }

        // The base address of the Driver Empties API
        [JsonProperty("DriverEmptiesApiBaseAddress")]
        public string DriverEmptiesApiBaseAddress { get; set; }

        // The token of the Driver Empties API
        [JsonProperty("DriverEmptiesToken")]
        public string DriverEmptiesToken { get; set; }

        // The UserAgent of the Driver Empties API
        [JsonProperty("DriverEmptiesUserAgent")]
        public string DriverEmptiesUserAgent { get; set; }

        // App ID URI of the Web API
        [JsonProperty("TaltetoServiceResourceId")]
        public string TaltetoServiceResourceId { get; set; }

        // Base address of the Talteto API
        [JsonProperty("TaltetoApiBaseAddress")]
        public string TaltetoApiBaseAddress { get; set; }

        // The Google Tracking Id
        [JsonProperty("GoogleTrackingId")]
        public string GoogleTrackingId { get; set; }

        // The APIM Subscription Key
        [JsonProperty("OcpApimSubscriptionKey")]
        public string OcpApimSubscriptionKey { get; set; }

        [JsonProperty("Authority")]
        public string Authority { get; set; }

        // The Storage Account Base URL
        [JsonProperty("BlobBaseAddress")]
        public string BlobBaseAddress { get; set; }
        [JsonProperty("ContactUsUrl")]
        public string ContactUsUrl { get; set; }
        [JsonProperty("TransportClientId")]
        public string TransportClientId { get; set; }
        [JsonProperty("TransportServiceResourceId")]
        public string TransportServiceResourceId { get; set; }

        [JsonProperty("PrivacyStatementAddress")]
        public string PrivacyStatementAddress { get; set; }

        [JsonProperty("AppCenterKeys")]
        public string AppCenterKeys { get; set; }

        [JsonProperty("ContextNativeAppIdentifier")]
        public string ContextNativeAppIdentifier { get; set; }

        /// <summary>
        /// Read as a list of Key/Value objects rather than a dictionary, so duplicate names are
        /// kept and a lookup must choose one. Like every property here, it stays null when its key
        /// is absent from the JSON.
        /// </summary>
        [JsonProperty("FeatureToggles")]
        public IList<KeyValuePair<string, bool>> FeatureToggles { get; set; }
        [JsonProperty("AppInsightsKey")]
        public string AppInsightsKey { get; set; }
    }
}
