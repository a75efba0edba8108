/*
 * Delegate type for handlers that receive touch action arguments from a sender.
 */
namespace Talteto.Shared.Effects
{
	public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);
}
