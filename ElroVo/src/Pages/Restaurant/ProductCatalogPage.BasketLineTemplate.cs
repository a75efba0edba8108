/*
 * Builds the row template for the product catalog list, creating a new ProductBasketLineView for
 * each row. Item paths resolve against the row's own binding context, while each command binds
 * through the page to its binding context, so all rows share one set of view model commands.
 */
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
	public partial class ProductCatalogPage : BasePage
	{
		private DataTemplate CreateProductBasketLineTemplate()
		{
			return new DataTemplate(() =>
			{
				var lineView = new ProductBasketLineView();

				lineView.SetBinding(ProductBasketLineView.ShowOverlayProperty, "ShowOverlay");
				// Reads the flag from the item's product under the path as written and routes it
				// through the NegateBooleanConverter application resource, which is looked up each
				// time a row is built.
				lineView.SetBinding(ProductBasketLineView.CanBeOrderedProperty,
					new Binding("Product.CanBeOrderedsw",
						converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));
				lineView.SetBinding(ProductBasketLineView.ShowAmountProperty, "ShowAmount");
				lineView.SetBinding(ProductBasketLineView.QuantityProperty, "QuantityToOrder");
				// Because the source is the page, a row follows changes to the page's
				// BindingContext rather than to its item.
				lineView.SetBinding(ProductBasketLineView.AddToBasketCommandProperty,
					new Binding("BindingContext.AddToBasketCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.ItemSelectedCommandProperty,
					new Binding("BindingContext.ItemSelectedCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.ToggleOverlayCommandProperty,
					new Binding("BindingContext.ToggleOverlayCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.RemoveQuantityCommandProperty,
					new Binding("BindingContext.RemoveQuantityCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.AddQuantityCommandProperty,
					new Binding("BindingContext.AddQuantityCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.ManualChangeCommandProperty,
					new Binding("BindingContext.ManualChangeCommand", source: this));
				lineView.SetBinding(ProductBasketLineView.RemoveFromBasketCommandProperty,
					new Binding("BindingContext.RemoveFromBasketCommand", source: this));
				// Replaces the view's default step of 10 with the product's value.
				lineView.SetBinding(ProductBasketLineView.StepSizeProperty, "Product.OrdLayerQty");
				lineView.SetBinding(ProductBasketLineView.ManualChangeFocusedCommandProperty,
					new Binding("BindingContext.ManualChangeFocusedCommand", source: this));

				return lineView;
			});
		}
	}
}
