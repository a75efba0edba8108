/*
 * Builds, in code, the view for one list row: a rounded container, 50 units high, holding a
 * four-column grid with a leading icon, the bound HeaderDate text, the bound Items text and a
 * trailing icon. Tapping the row runs OrderCommand from the binding context of the page element
 * named productDetailPage, passing the row's own item. Styles and the icon font are looked up
 * first in the page's resources, then in the application's.
 */
namespace ElroVo.Pages.Restaurant
{
	public partial class ProductCatalogDetailsPage : global::Talteto.Shared.Pages.BasePage
	{
		/// <summary>
		/// Each call creates new controls, so every row gets its own instances, and the row's
		/// bindings resolve against the item the list assigns as that row's binding context.
		/// </summary>
		global::Xamarin.Forms.View LoadDataTemplate()
		{
			global::Xamarin.Forms.PancakeView.PancakeView pancakeView = new global::Xamarin.Forms.PancakeView.PancakeView();
			pancakeView.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 50d);
			pancakeView.Style = (global::Xamarin.Forms.Style)FindStaticResource("list_container");
			global::Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
			// An explicit source is needed because the row's context is the item, not the page;
			// the path walks from the named element to its BindingContext, then to OrderCommand.
			tapGestureRecognizer.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext.OrderCommand", source: this.FindByName("productDetailPage")));
			// The "." path binds the parameter to the row's whole binding context, so the command
			// receives the tapped item itself.
			tapGestureRecognizer.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
			pancakeView.GestureRecognizers.Add(tapGestureRecognizer);
			global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
			grid.SetValue(global::Xamarin.Forms.Grid.ColumnSpacingProperty, 24d);
			// Two fixed 20-unit columns frame the row, column 2 sizes to its text, and * takes
			// what is left; with three 24-unit gaps, 72 + 40 = 112 units are spoken for before the
			// star column gets any width.
			grid.SetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty, new global::Xamarin.Forms.ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("20, *, Auto, 20"));
			global::Xamarin.Forms.Label label = new global::Xamarin.Forms.Label();
			label.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
			label.SetValue(global::Xamarin.Forms.Label.TextProperty, "\uE915");
			label.FontFamily = (string)FindStaticResource("font_icon");
			label.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("20"));
			label.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			// End alignment pushes the icon toward the heading column.
			label.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("End"));
			grid.Children.Add(label);
			global::Xamarin.Forms.Label label1 = new global::Xamarin.Forms.Label();
			label1.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
			label1.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("HeaderDate"));
			label1.Style = (global::Xamarin.Forms.Style)FindStaticResource("headings_h2");
			label1.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
			label1.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			grid.Children.Add(label1);
			global::Xamarin.Forms.Label label2 = new global::Xamarin.Forms.Label();
			label2.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
			label2.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Items"));
			label2.Style = (global::Xamarin.Forms.Style)FindStaticResource("list_subheading");
			label2.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
			label2.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			grid.Children.Add(label2);
			global::Xamarin.Forms.Label label3 = new global::Xamarin.Forms.Label();
			label3.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
			label3.SetValue(global::Xamarin.Forms.Label.TextProperty, "\uE93C");
			label3.FontFamily = (string)FindStaticResource("font_icon");
			label3.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("18"));
			label3.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			label3.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("End"));
			grid.Children.Add(label3);
			// The grid is set as content only after all four labels are added.
			pancakeView.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, grid);
			return pancakeView;
		}

		/// <summary>
		/// Page resources are checked first, so a page entry overrides an application entry with
		/// the same key.
		/// </summary>
		object FindStaticResource(string key)
		{
			object value;
			if (this.Resources != null && this.Resources.TryGetValue(key, out value))
				return value;
			// The dictionary indexer throws when the key is missing here as well, so an unknown
			// key fails rather than returning null.
			return global::Xamarin.Forms.Application.Current.Resources[key];
		}
	}
}
