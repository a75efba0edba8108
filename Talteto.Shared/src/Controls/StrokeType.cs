namespace Talteto.Shared.Controls
{
	/// <summary>
	/// Solid is member 0, and therefore the default for an unset field.
	/// </summary>
	public enum StrokeType
	{
		/// <summary>
		/// Solid Line
		/// </summary>
		Solid,

		/// <summary>
		/// Dotted Line
		/// </summary>
		Dotted,

		/// <summary>
		/// Dashed Line
		/// </summary>
		Dashed
	}
}
