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
        SavedOffline
	}
}
