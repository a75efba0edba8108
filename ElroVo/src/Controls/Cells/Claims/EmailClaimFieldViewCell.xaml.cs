/*
 * Claim field cell whose constructor only loads its paired XAML layout.
 */
namespace ElroVo.Controls.Cells.Claims
{
    public partial class EmailClaimFieldViewCell : BaseClaimFieldViewCell
    {
        public EmailClaimFieldViewCell()
        {
            InitializeComponent();
        }
    }
}
