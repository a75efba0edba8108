/*
 * Four check states, 0 to 3; each alias below shares a value.
 */
namespace Talteto.Models.Enums
{
	public enum CheckStatus
	{
		/// <summary>
		/// Default is 0.
		/// </summary>
		Default,
		Done,
		Locked,
		NeedsClaim,
		NotChecked = Default,
		Checked = Done,
		Disabled = Locked,
		Deviation = NeedsClaim
	}
}
