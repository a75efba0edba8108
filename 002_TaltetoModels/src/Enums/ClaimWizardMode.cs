namespace Talteto.Models.Enums
{
	public enum ClaimWizardMode
	{
		/// <summary>
		/// None is 0, so an unset mode means no wizard.
		/// </summary>
		None,
		Create,
		Edit
	}
}
