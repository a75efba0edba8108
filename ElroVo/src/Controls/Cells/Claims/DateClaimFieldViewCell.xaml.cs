
/*
 * Code-behind whose constructor builds the cell from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Controls.Cells.Claims
{
    public partial class DateClaimFieldViewCell : BaseClaimFieldViewCell
    {
        public DateClaimFieldViewCell()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
