/*
 * Code-behind for a compiled XAML view cell that adds nothing to BaseClaimFieldViewCell but
 * loading its layout.
 */
using Talteto.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuantityClaimFieldViewCell : BaseClaimFieldViewCell
    {
        public QuantityClaimFieldViewCell()
        {
            // Builds the controls declared in the paired XAML; its named elements stay null until
            // this call.
            InitializeComponent();
        }
    }
}
