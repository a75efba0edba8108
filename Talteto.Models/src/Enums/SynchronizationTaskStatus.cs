namespace Talteto.Models.Enums
{
	public enum SynchronizationTaskStatus
	{
		/// <summary>
		/// Pending is 0, so a new status starts pending.
		/// </summary>
		Pending,
		Succeeded,
		PartiallySucceeded,
		Error,
        SavedOffline,
        // Other names the callers use for the same statuses.
        CompletedSuccesfully = Succeeded,
        Success = Succeeded,
        Created = Succeeded,
        CompletedWithErrors = PartiallySucceeded,
        PartialSuccess = PartiallySucceeded,
        Failed = Error
	}
}
