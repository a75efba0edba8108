/*
 * Bundles each claim field type's template into one selector and passes it, with translation-key
 * and command-name pairs, to the shared layout builder.
 */
using Talteto.Shared.Pages;
using ElroVo.Helpers;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimWizardEditPage : BasePage
    {
        public ClaimWizardEditPage()
		{
			InitializeComponent();
			// Logged once per page instance, because it runs in the constructor.
			_analyticsService.LogEvent("ClaimWizardEditPage");
		}

		private void InitializeComponent()
		{
			claimWizardPage = this;
			HeadsUpButton = new Button();
			var fieldTemplates = new ClaimFieldTemplateSelector
			{
				StringTemplate = CreateStringClaimFieldTemplate(),
				EmailTemplate = CreateEmailClaimFieldTemplate(),
				DateTemplate = CreateDateClaimFieldTemplate(),
				TextTemplate = CreateTextClaimFieldTemplate(),
				SwitchTemplate = CreateSwitchClaimFieldTemplate(),
				GuestCallTemplate = CreateGuestCallClaimFieldTemplate(),
				PictureTemplate = CreatePictureClaimFieldTemplate()
			};
			ClaimWizardLayout.Build(this, fieldTemplates, CreateClaimGroupTemplate(), HeadsUpButton,
				("claimwizard.popup.savedraft.button", "SaveDraftCommand"), ("claimwizard.popup.review.button", "ReviewCommand"),
				("claimwizard.popup.deletedraft.button", "DeleteDraftCommand"));
		}
    }
}
