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
        Failed,
        // Names the periodic and the plain sync service use for the same states.
        Pending = New,
        Unsynced = New,
        InProgress = Syncing,
        Success = Complete,
        Fail = Failed
    }
}
