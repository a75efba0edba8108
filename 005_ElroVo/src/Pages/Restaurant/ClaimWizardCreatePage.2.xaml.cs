using Talteto.Shared.Pages;
using ElroVo.Controls.Cells.Claims;
using Xamarin.Forms;
using ElementDataTemplate = Xamarin.Forms.DataTemplate;

namespace ElroVo.Pages.Restaurant
{
	[Xamarin.Forms.Xaml.XamlFilePath("Pages/Restaurant/ClaimWizardCreatePage.xaml")]
	public partial class ClaimWizardCreatePage : BasePage	{
		private void __InitComponentRuntime ()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(ClaimWizardCreatePage));
			claimWizardPage = Xamarin.Forms.NameScopeExtensions.FindByName<Talteto.Shared.Pages.BasePage> (this, "claimWizardPage");
			HeadsUpButton = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Button> (this, "HeadsUpButton");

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
