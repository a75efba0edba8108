/*
 * Pairs a restaurant claim with the wizard mode used to show it.
 */
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Claims;

namespace ElroVo.ViewModels
{
    public class ClaimSummaryViewModel
    {
        public Claim Claim { get; set; }
        public ClaimWizardMode WizardMode { get; set; }
    }
}
