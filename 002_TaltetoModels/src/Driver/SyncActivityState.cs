namespace Talteto.Models.Driver
{
    public enum SyncActivityState
    {
        /// <summary>
        /// New is 0 and so the default.
        /// </summary>
        New,
        Syncing,
        Complete,
        Failed
    }
}
