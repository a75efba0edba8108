/*
 * Provides the list of contact locations, read as JSON from the environment's ContactUsUrl and
 * cached in the MonkeyCache barrel under one fixed key. GetContactInformation chooses between
 * cache and network, and GetContactInformationFromRemote downloads and deserialises the data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Talteto.Models.Shared;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Talteto.Shared.Services.Restaurant
{
    public class ContactService : IContactService
    {
        private readonly IConnectivityService _connectivityService;
        private readonly ITaltetoEnvironment _taltetoEnvironment;

        public ContactService(IConnectivityService connectivityService,
            ITaltetoEnvironment taltetoEnvironment)
        {
            _connectivityService = connectivityService;
            _taltetoEnvironment = taltetoEnvironment;
        }

        /// <summary>
        /// There is no expiry check here. Any stored entry is returned, and a remote fetch happens
        /// only when no entry exists or a refresh is forced while online. Fetched data is kept for 90 days.
        /// </summary>
        public async Task<IEnumerable<TaltetoLocation>> GetContactInformation(bool force = false)
        {
            const string cacheTag = "contact-information";

            if (Barrel.Current.Exists(key: cacheTag) && !force || Barrel.Current.Exists(key: cacheTag) && force && !_connectivityService.IsConnected)
            {
                return Barrel.Current.Get<IEnumerable<TaltetoLocation>>(key: cacheTag);
            }

            // Reached only when no entry exists or a refresh is forced, and only when online.
            // Offline with no entry, the method falls through to an empty list.
            if ((!Barrel.Current.Exists(key: cacheTag) || force) && _connectivityService.IsConnected)
            {
                var remoteData = await GetContactInformationFromRemote();

                Barrel.Current.Add(key: cacheTag, data: remoteData, expireIn: System.TimeSpan.FromDays(90));

                return remoteData;
            }

            return new List<TaltetoLocation>();
        }

        /// <summary>
        /// Downloads the contact JSON with a new HttpClient on each call and returns its Locations,
        /// or an empty list offline. Network and parse errors are not caught here and reach the
        /// caller of GetContactInformation.
        /// </summary>
        private async Task<IEnumerable<TaltetoLocation>> GetContactInformationFromRemote()
        {
            if (_connectivityService.IsConnected)

            {
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.GetStringAsync(_taltetoEnvironment.ContactUsUrl);

                    var converted = JsonConvert.DeserializeObject<ContactInformation>(response);

                    return converted.Locations.ToList();
                }
            }

            return (new List<TaltetoLocation>());
        }
    }
}
