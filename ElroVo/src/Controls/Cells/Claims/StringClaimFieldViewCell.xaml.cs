/*
 * Code-behind for a XAML-defined cell that extends BaseClaimFieldViewCell, with markup compiled at
 * build time.
 */
using Talteto.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StringClaimFieldViewCell : BaseClaimFieldViewCell
    {
        public StringClaimFieldViewCell()
        {
            // Builds the cell's XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
