namespace Talteto.Models.Enums
{
	public enum ClaimWizardMode
	{
		/// <summary>
		/// None is 0, so an unset mode means no wizard.
		/// </summary>
		None,
		Create,
		Edit,
		// Other names the callers use for the same modes.
		New = Create,
		Draft = Edit
	}
}
