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
		Completed,
		// The trip itself has not been started yet.
		TripNotStarted,
		// Names the local operations service uses for the same states.
		StopNotArrived = Startable,
		StopInCoiteNoSave = NotStartable,
		StopArrived = Started,
		StopPaused = Paused,
		StopClosed = Completed
	}
}
