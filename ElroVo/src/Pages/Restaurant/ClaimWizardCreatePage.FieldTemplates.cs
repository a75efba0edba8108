using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.Claims;
using ElroVo.Helpers;
using Xamarin.Forms;
using ElementDataTemplate = Xamarin.Forms.DataTemplate;

namespace ElroVo.Pages.Restaurant
{
	[Xamarin.Forms.Xaml.XamlFilePath("Pages/Restaurant/ClaimWizardCreatePage.xaml")]
	public partial class ClaimWizardCreatePage : BasePage	{
		private void InitializeComponent ()
		{
			claimWizardPage = this;
			HeadsUpButton = new Button ();
			var fieldTemplates = new ClaimFieldTemplateSelector {
				StringTemplate = CreateStringFieldTemplate (),
				EmailTemplate = CreateEmailFieldTemplate (),
				DateTemplate = CreateDateFieldTemplate (),
				TextTemplate = CreateTextFieldTemplate (),
				SwitchTemplate = CreateSwitchFieldTemplate (),
				GuestCallTemplate = CreateGuestCallFieldTemplate (),
				QuantityTemplate = CreateQuantityFieldTemplate (),
				UomTemplate = CreateUomClaimFieldTemplate (),
				PictureTemplate = CreatePictureClaimFieldTemplate (),
				DeliveryTemplate = CreateDeliveryClaimFieldTemplate ()
			};
			ClaimWizardLayout.Build (this, fieldTemplates, new ElementDataTemplate (LoadClaimGroupTemplate), HeadsUpButton,
				("claimwizard.popup.savedraft.button", "SaveDraftCommand"), ("claimwizard.popup.review.button", "ReviewCommand"));
		}
		[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		 Talteto.Shared.Pages.BasePage claimWizardPage;

		[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		 Xamarin.Forms.Button HeadsUpButton;

		private ElementDataTemplate CreateStringFieldTemplate ()
		{
			return new ElementDataTemplate (() => new StringClaimFieldViewCell ());
		}

		private ElementDataTemplate CreateEmailFieldTemplate ()
		{
			return new ElementDataTemplate (() => new EmailClaimFieldViewCell ());
		}

		private ElementDataTemplate CreateDateFieldTemplate ()
		{
			return new ElementDataTemplate (() => new DateClaimFieldViewCell ());
		}

		private ElementDataTemplate CreateTextFieldTemplate ()
		{
			return new ElementDataTemplate (() => new TextClaimFieldViewCell ());
		}

		private ElementDataTemplate CreateSwitchFieldTemplate ()
		{
			return new ElementDataTemplate (() =>
			{
				var cell = new SwitchClaimFieldViewCell ();
				cell.SetBinding (SwitchClaimFieldViewCell.ValueProperty, new Binding ("Value", BindingMode.TwoWay));
				cell.SetBinding (SwitchClaimFieldViewCell.SwitchValueChangedCommandProperty, new Binding ("BindingContext.SwitchValueChangedCommand", source: claimWizardPage));
				return cell;
			});
		}

		private ElementDataTemplate CreateGuestCallFieldTemplate ()
		{
			return new ElementDataTemplate (() =>
			{
				var cell = new GuestCallClaimFieldViewCell ();
				cell.SetBinding (BaseClaimFieldViewCell.ParentContextProperty, new Binding ("BindingContext", source: claimWizardPage));
				cell.SetBinding (GuestCallClaimFieldViewCell.ValueProperty, new Binding ("Value", BindingMode.TwoWay));
				cell.SetBinding (VisualElement.IsEnabledProperty, new Binding ("IsEnabled"));
				cell.SetBinding (GuestCallClaimFieldViewCell.IsValidProperty, new Binding ("IsValid"));
				cell.SetBinding (GuestCallClaimFieldViewCell.IsRequiredProperty, new Binding ("IsRequired"));
				return cell;
			});
		}

		private ElementDataTemplate CreateQuantityFieldTemplate ()
		{
			return new ElementDataTemplate (() => new QuantityClaimFieldViewCell ());
		}
	}
}
