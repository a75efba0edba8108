namespace Talteto.Models.Enums
{
	public enum TripStopState
	{
		/// <summary>
		/// Unknown is 0 and so the default.
		/// </summary>
		Unknown,
		NotStartable,
		Startable,
		Started,
		Pausable,
		Paused,
		Completed
	}
}
