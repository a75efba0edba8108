namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// Used to check whether there is a valid network connection
    /// </summary>
    public interface IConnectivityService
    {
        /// <summary>
        /// Whether we can request content from the internet or not.
        /// </summary>
        bool IsConnected { get; }
    }
}
