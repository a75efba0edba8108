/*
 * Code-behind for markup compiled at build time; the constructor builds the view from it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PictureClaimFieldViewCell
    {
        public PictureClaimFieldViewCell()
        {
            // Creates the elements declared in the markup before anything uses them.
            InitializeComponent();
        }
    }
}
