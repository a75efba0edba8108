/*
 * Loads the backend lookup list and keeps it in the MonkeyCache barrel for 90 days, under a key
 * per ClocKey. It answers case-insensitive lookups of codes and values by section, subtype and
 * key. GetLookupData chooses between the barrel, the remote service and an empty table, based on
 * the force flag and connectivity. The two query methods fill the in-memory _lookupTable from it
 * once and then reuse it. A remote fetch clears _lookupTable, so the next query reloads from the
 * barrel.
 */
namespace Talteto.Shared.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Linq;
    using Talteto.Models.Shared.Masterdata;
    using Talteto.Shared.Mappings;
    using Talteto.Shared.Services.Interfaces;
    using MonkeyCache.FileStore;
    using Talteto.Shared.Services.Shared.Interfaces;
    using Talteto.Backend.Weblog;

    public class LookupService : ILookupService
    {
        private readonly WeblogClient _weblogClient;
        private readonly IConnectivityService _connectivityService;
        private readonly IErrorReportingService _errorReportingService;
        private readonly IContextService _contextService;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// In-memory copy used by the query methods; null means it is reloaded on the next query.
        /// An empty dictionary from an offline start is non-null, so it stays until a remote fetch
        /// resets the field.
        /// </summary>
        private IDictionary<string, IEnumerable<LookupEntry>> _lookupTable;

        public LookupService(WeblogClient weblogClient, IConnectivityService connectivityService, IErrorReportingService errorReportingService, IContextService contextService, IAnalyticsService analyticsService)
        {
            _weblogClient = weblogClient;
            _connectivityService = connectivityService;
            _errorReportingService = errorReportingService;
            _contextService = contextService;
            _analyticsService = analyticsService;
        }

        public async Task<IDictionary<string, IEnumerable<LookupEntry>>> GetLookupData(bool force = false)
        {
            var lookupTag = $"lookup-{_contextService.ClocKey}";

            // Cached data wins unless force is set. With force set but no connection, the cached
            // copy is still returned.
            if ((Barrel.Current.Exists(lookupTag) && !force)
                || (Barrel.Current.Exists(lookupTag) && force && !_connectivityService.IsConnected))
            {
                return Barrel.Current.Get<IDictionary<string, IEnumerable<LookupEntry>>>(lookupTag);
            }

            // Reached when nothing is cached, or when force is set while online. Offline with
            // nothing cached falls through to the empty dictionary below.
            if (force || !Barrel.Current.Exists(lookupTag))
            {
                if (_connectivityService.IsConnected)
                {
                    var lookup = await this.GetLookupDataFromRemote();

                    Barrel.Current.Add(lookupTag, lookup, TimeSpan.FromDays(90));

                    // Clearing the in-memory table makes the query methods pick up the new data on
                    // their next call.
                    this._lookupTable = null;

                    return lookup;
                }
            }

            return new Dictionary<string, IEnumerable<LookupEntry>>();
        }

        private async Task<IDictionary<string, IEnumerable<LookupEntry>>> GetLookupDataFromRemote()
        {
            var lookup = new Dictionary<string, IEnumerable<LookupEntry>>();

            if (_connectivityService.IsConnected)
            {
                SwaggerResponse<LookupList> remoteLookup = null;
                await _analyticsService.TrackMethodAsync(
                    async () => remoteLookup = await this._weblogClient.ConnectLookup_GetLookupListAsync(),
                    "GetLookupDataFromRemote_GET_ConnectLookupList_Performance");

                // Without a response the table stays empty, and GetLookupData still stores that
                // empty table in the barrel for 90 days.
                if (remoteLookup != null)
                {
                    lookup = remoteLookup.Result.ToLookupTable();
                }
            }

            return lookup;
        }

        /// <inheritdoc />
        public async Task<Dictionary<string, string>> GetValuesForKey(string sectionKey, string subType)
        {
            this._lookupTable ??= await this.GetLookupData();

            var sectionKeyUppercase = sectionKey?.ToUpperInvariant();
            var subTypeUppercase = subType?.ToUpperInvariant();

            var lookupValuesAndCodes = new Dictionary<string, string>();

            // Section and subtype are compared in upper-invariant form, so "color" matches
            // "COLOR". Dictionary.Add throws if two matching entries share a key, and this method
            // has no catch around it.
            foreach (var lookupTableEntry in this._lookupTable)
            {
                if (lookupTableEntry.Key.ToUpperInvariant() != sectionKeyUppercase)
                {
                    continue;
                }

                foreach (var x in lookupTableEntry.Value)
                {
                    if (x.SubType.ToUpperInvariant() == subTypeUppercase)
                    {
                        lookupValuesAndCodes.Add(x.Key, x.Value);
                    }
                }
            }

            return lookupValuesAndCodes;
        }

        /// <inheritdoc />
        public async Task<string> GetValueForKey(string sectionKey, string subType, string key)
        {
            try
            {
                this._lookupTable ??= await this.GetLookupData();

                var sectionKeyUppercase = sectionKey?.ToUpperInvariant();
                var subTypeUppercase = subType?.ToUpperInvariant();
                var keyUppercase = key?.ToUpperInvariant();

                // SingleOrDefault throws when two section names differ only in case, and the catch
                // below turns that into an empty string. A missing section gives a default pair
                // whose null Value also leads to the empty string.
                var section = this._lookupTable.SingleOrDefault(lt => lt.Key.ToUpperInvariant().Equals(sectionKeyUppercase));

                // A null subType makes Equals throw, which also ends in the catch and returns an
                // empty string.
                return section.Value?.SingleOrDefault(l => subTypeUppercase.Equals(l.SubType.ToUpperInvariant()) && l.Key.ToUpperInvariant().Equals(keyUppercase))?.Value
                       ?? string.Empty;
            }
            catch (Exception e)
            {
                var extraInfo = new Dictionary<string, string>
                {
                    { "sectionKey", sectionKey },
                    { "subType", subType },
                    { "key", key },
                };
                _errorReportingService.ReportError(e, extraInfo);
                return string.Empty;
            }
        }
    }
}
