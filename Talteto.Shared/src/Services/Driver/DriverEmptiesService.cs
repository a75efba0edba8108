/*
 * Caches returnable-asset master data for the current user and counts empties in a photo through a
 * two-step HTTP exchange with an external API. The photo payload is posted to the "images"
 * endpoint, and the id read from that reply is posted to the "countings" endpoint, whose JSON
 * reply becomes a DriverCountedEmpty. The environment supplies the base address, token and user
 * agent, and each request carries the same headers. Failures at any step end with an empty
 * DriverCountedEmpty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Talteto.Shared.Handlers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talteto.Shared.Services.Driver
{
    public class DriverEmptiesService : IDriverEmptiesService
    {
        private readonly ITaltetoEnvironment _environment;
        private readonly TransportClient _transportClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IErrorReportingService _errorReportingService;

        /// <summary>
        /// Per-user cache key, recomputed from Settings.UserId on each access.
        /// </summary>
        private string raTag => Settings.UserId + "-ra-masterdata";

        /// <summary>
        /// Default serializer settings, built on first use by the image upload.
        /// </summary>
        private Lazy<JsonSerializerSettings> _settings;

        public DriverEmptiesService(ITaltetoEnvironment environment, TransportClient transportClient, IConnectivityService connectivityService,
            IErrorReportingService errorReportingService)
        {
            _environment = environment;
            _transportClient = transportClient;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;

            _settings = new Lazy<JsonSerializerSettings>(() =>
            {
                var settings = new JsonSerializerSettings();
                return settings;
            });
        }

        public void ClearEmptyReturnTypes()
        {
            if (Barrel.Current.Exists(raTag))
            {
                Barrel.Current.Empty(raTag);
            }
        }

        /// <summary>
        /// Returns false without a call when offline. When online, the old entry is emptied before
        /// the reply is mapped, so an exception while mapping leaves nothing cached. Exceptions
        /// reach the caller.
        /// </summary>
        public async Task<bool> UpdateEmptyReturnTypes()
        {
            if (_connectivityService.IsConnected)
            {
                var raResult = await _transportClient.ReturnableAssets_GetMasterDataAsync(string.Empty);

                if (Barrel.Current.Exists(raTag))
                {
                    Barrel.Current.Empty(raTag);
                }

                var retAssets = raResult.Result.DistRas.ToList().ToDistRa();
                Barrel.Current.Add(raTag, retAssets, TimeSpan.FromDays(90));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty list rather than null when nothing is cached, so callers can enumerate
        /// without a null check.
        /// </summary>
        public IList<DistRa> GetCollectedEmptyReturnsTypes()
        {
            if (Barrel.Current.Exists(raTag))
            {
                return Barrel.Current.Get<List<DistRa>>(raTag);
            }

            return new List<DistRa>();
        }

        public async Task<DriverCountedEmpty> GetEmptyReturnsCounts(DriverEmptyImageData imageData)
        {
            try
            {
                // The client and its handlers are disposed when the block ends, so both requests
                // must run inside it.
                using (var client = new HttpClient(new RetryHandler(new HttpClientHandler(), _errorReportingService)))
                {
                    //Post the image
                    var phase_one = _environment.DriverEmptiesApiBaseAddress;
                    // The base address is used as a format string; its first placeholder receives
                    // the endpoint name.
                    var request = new Uri(string.Format(phase_one, "images"));

                    HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, request);
                    httpRequestMessage.Headers.Add("Token", _environment.DriverEmptiesToken);
                    httpRequestMessage.Headers.Add("User-Agent", _environment.DriverEmptiesUserAgent);

                    string sContentType = "application/json";
                    // The image payload is serialised to JSON with the lazily created settings and
                    // sent as UTF-8.
                    httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(imageData, _settings.Value), Encoding.UTF8, sContentType);

                    var result = await client.SendAsync(httpRequestMessage);

                    if (result.IsSuccessStatusCode)
                    {
                        var response = JObject.Parse(await result.Content.ReadAsStringAsync());

                        // Takes the value of the first property of the reply object as the image
                        // id, whatever that property is named.
                        var imageId = response.First.First.ToString();

                        //Do second phase to send image id
                        phase_one = _environment.DriverEmptiesApiBaseAddress;
                        request = new Uri(string.Format(phase_one, "countings"));
                        var reqContent = new JObject();
                        // The counting request body is a JSON object with the single field
                        // image_id.
                        reqContent.Add("image_id", imageId);

                        httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, request);

                        httpRequestMessage.Headers.Add("Token", _environment.DriverEmptiesToken);
                        httpRequestMessage.Headers.Add("User-Agent", _environment.DriverEmptiesUserAgent);


                        httpRequestMessage.Content = new StringContent(reqContent.ToString(), Encoding.UTF8, sContentType);

                        var countResult = await client.SendAsync(httpRequestMessage);

                        // Both 200 and 201 are accepted here; any other status, or a failed first
                        // request, falls through to the empty result.
                        if (countResult.StatusCode == HttpStatusCode.OK || countResult.StatusCode == HttpStatusCode.Created)
                        {
                            return JsonConvert.DeserializeObject<DriverCountedEmpty>(await countResult.Content.ReadAsStringAsync());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }

            // An empty object signals failure; callers cannot tell a failed request from an empty
            // count.
            return new DriverCountedEmpty();
        }
    }
}
