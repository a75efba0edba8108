/*
 * Builds the row view used for each basket line: line-level values bind to the row's own binding
 * context, while every command binds through the page referenced by shoppingBasketPage to its view
 * model. The negation converter is looked up first in the page resources, then in the application
 * resources.
 */
using System;
using Talteto.Backend;
using Talteto.Models;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Helpers;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.ViewModels;
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	/// <summary>
	/// Page for shopping-basket details
	/// </summary>
	public partial class ShoppingBasketPage : BasePage
	{
		/// <summary>
		/// Returns a new, fully bound ProductBasketLineView on each call, always marked as
		/// orderable.
		/// </summary>
		private ProductBasketLineView CreateDataTemplate()
        {
            ProductBasketLineView view = new ProductBasketLineView()
            {
                CanBeOrdered = true,
            };

            object negateBooleanConverter;
            // Page-level resources take priority. When the page lacks the key, the
            // application-wide dictionary supplies it.
            if (!Resources.TryGetValue("NegateBooleanConverter", out negateBooleanConverter))
                negateBooleanConverter = Application.Current.Resources["NegateBooleanConverter"];

            view.SetBinding(ProductBasketLineView.ShowOverlayProperty, new Binding("ShowOverlay"));
            // Command bindings set an explicit Source because a row's binding context is its
            // basket line, not the page view model. The path goes through BindingContext, so it
            // follows the page's current view model.
            view.SetBinding(ProductBasketLineView.ToggleOverlayCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.ToggleOverlayCommand"
                });
            view.SetBinding(ProductBasketLineView.ItemSelectedCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.ToggleOverlayCommand"
                });
            // The amount is hidden while the line saves: IsSaving true gives ShowAmount false.
            view.SetBinding(ProductBasketLineView.ShowAmountProperty, new Binding("IsSaving")
                {
                    Converter = (IValueConverter)negateBooleanConverter
                });
            view.SetBinding(ProductBasketLineView.RemoveQuantityCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.RemoveQuantityCommand"
                });
            view.SetBinding(ProductBasketLineView.AddQuantityCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.AddQuantityCommand"
                });
            view.SetBinding(ProductBasketLineView.ManualChangeCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.ManualChangeCommand"
                });
            view.SetBinding(ProductBasketLineView.RemoveFromBasketCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.RemoveFromBasketCommand"
                });
            view.SetBinding(ProductBasketLineView.AddToBasketCommandProperty, new Binding()
                {
                    Source = shoppingBasketPage,
                    Path = "BindingContext.SaveToBasketCommand"
                });
            view.SetBinding(ProductBasketLineView.StepSizeProperty, new Binding("QuantityRuleSet.Factor"));
            // TwoWay writes quantities edited in the row back to QuantityToOrder. StepSize comes
            // from the line's QuantityRuleSet.Factor.
            view.SetBinding(ProductBasketLineView.QuantityProperty, new Binding("QuantityToOrder", BindingMode.TwoWay));
            
            return view;
        }
    }
}
