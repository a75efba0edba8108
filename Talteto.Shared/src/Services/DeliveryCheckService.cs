/*
 * Wraps the backend check-and-swipe calls and a local MonkeyCache store for delivery checks. The
 * network methods test connectivity first and return null or false when offline. The cache uses
 * two key families built from the caller's key: "deliveries-check-" holds the checked lines and
 * "deliveries-ischecked-" holds a completion flag. Saving either one replaces any existing entry,
 * with a two-day expiry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Talteto.Backend.Weblog;

using Talteto.Models.Restaurant.Deliveries;

using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;
using MonkeyCache.FileStore;
using CheckAndSwipeData = Talteto.Models.Restaurant.Deliveries.CheckAndSwipeData;
using CheckAndSwipeHeader = Talteto.Backend.Weblog.CheckAndSwipeHeader;

namespace Talteto.Shared.Services
{
    public class DeliveryCheckService : IDeliveryCheckService
    {
        private readonly WeblogClient _weblogService;
        private readonly IConnectivityService _connectivityService;

        public DeliveryCheckService(WeblogClient weblogService, IConnectivityService connectivityService)
        {
            _weblogService = weblogService;
            _connectivityService = connectivityService;
        }

        public async Task<CheckAndSwipeData> GetCheckAndSwipeDataAsync(DateTime date)
        {
            if (_connectivityService.IsConnected)
            {
                var result = await _weblogService.ConnectCheckAndSwipe_GetConnectCheckAndSwipeAsync(date);
                // The backend payload is mapped to the model type by an extension method; errors
                // from the call are not caught here.
                return result.Result.ToCheckAndSwipe();
            }

            return null;
        }

        public async Task<bool> CompleteCheckAndSwipe(CheckAndSwipeData data)
        {
            if (_connectivityService.IsConnected)
            {
                await _weblogService.ConnectCheckAndSwipe_ConnectCheckAndSwipeAsync(data.ToCheckAndSwipeWrapper());
                // True means the call returned while connected; an exception from the backend
                // propagates to the caller.
                return true;
            }

            return false;
        }

        public List<DeliveryCheckLocalStorageItem> GetDeliveryLinesCache(string key)
        {
            string cacheKey = $"deliveries-check-{key}";
            if (Barrel.Current.Exists(cacheKey))
            {
                if (!Barrel.Current.IsExpired(cacheKey))
                {
                    return Barrel.Current.Get<List<DeliveryCheckLocalStorageItem>>(cacheKey);
                }
                else
                {
                    // An expired entry is deleted on read, so later reads see it as missing and
                    // return null.
                    Barrel.Current.Empty(key: cacheKey);
                }
            }
            return null;
        }

        public void SaveDeliveryCheck(List<DeliveryCheckLocalStorageItem> deliveryLines, string key)
        {
            string cacheKey = $"deliveries-check-{key}";
            if (Barrel.Current.Exists(cacheKey))
            {
                // The old entry is removed first so that Add starts a fresh two-day expiry.
                Barrel.Current.Empty(key: cacheKey);
            }
            Barrel.Current.Add(cacheKey, deliveryLines, TimeSpan.FromDays(2));
        }

        public void SaveIsDeliveryChecked(string key)
        {
            string cacheKey = $"deliveries-ischecked-{key}";
            if (Barrel.Current.Exists(cacheKey))
            {
                Barrel.Current.Empty(key: cacheKey);
            }
            Barrel.Current.Add(cacheKey, true, TimeSpan.FromDays(2));
        }

        public async Task<bool> IsDeliveryAlreadyCompleted(DateTime deliveryDate)
        {
            if (_connectivityService.IsConnected)
            {
                SwaggerResponse<CheckAndSwipeHeader> result = null;

                try
                {
                    // The date is sent as UTC. Any exception is swallowed and leaves result null,
                    // which counts as not completed.
                    result = await _weblogService.ConnectCheckAndSwipe_GetConnectCheckAndSwipeHeaderAsync(deliveryDate.ToUniversalTime());
                }
                catch (Exception)
                {
                }

                // Only an explicit CanBeSynced of false means completed; true or a null anywhere
                // along the chain gives false.
                if (result?.Result?.CnsHeader?.CanBeSynced == false)
                    return true;
            }

            return false;
        }

        public bool GetIsDeliveryChecked(string key)
        {
            string cacheKey = $"deliveries-ischecked-{key}";
            // A missing key short-circuits to false without reading the cache.
            return Barrel.Current.Exists(cacheKey) && Barrel.Current.Get<bool>(cacheKey);
        }

        public void RemoveIsDeliveryChecked(string key)
        {
            string cacheKey = $"deliveries-ischecked-{key}";

            if (Barrel.Current.Exists(cacheKey))
            {
                Barrel.Current.Empty(key: cacheKey);
            }
        }
    }
}
