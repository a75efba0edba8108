/*
 * Connected means Xamarin.Essentials reports full Internet access, so local-only or constrained
 * networks count as offline.
 */
using Xamarin.Essentials;
using Talteto.Shared.Services.Interfaces;

namespace Talteto.Shared.Services
{
    public class ConnectivityService : IConnectivityService
    {
        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;
    }
}
