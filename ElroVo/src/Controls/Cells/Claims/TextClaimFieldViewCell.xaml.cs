/*
 * Claim field cell whose layout comes from its compiled XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TextClaimFieldViewCell : BaseClaimFieldViewCell
	{
		public TextClaimFieldViewCell()
		{
			// Builds the XAML-declared layout; without it the cell shows nothing.
			InitializeComponent();
		}
		
	}
}
