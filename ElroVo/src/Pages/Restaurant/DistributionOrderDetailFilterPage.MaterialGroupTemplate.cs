/*
 * Builds the item template for material-group filter chips in code: each item becomes a rounded
 * view holding a single-line label bound to the item's Name. Tapping a chip sends the item to the
 * filter page's toggle command, and data triggers switch the view and label to their selected
 * styles while IsSelected is true. Styles are resolved through parent elements first, then the
 * page, then application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	public partial class DistributionOrderDetailFilterPage : global::Talteto.Shared.Pages.BasePage
	{
		private sealed class db
		{
			internal object[] parentValues;
			internal global::ElroVo.Pages.Restaurant.DistributionOrderDetailFilterPage root;

			internal object LoadDataTemplate ()
			{
				var border = new global::Xamarin.Forms.PancakeView.PancakeView ();
				border.Style = (Style)FindResource ("input_filter");
				border.Margin = new Thickness (0d, 0d, 8d, 8d);
				border.HorizontalOptions = LayoutOptions.Start;

				var tapGesture = new TapGestureRecognizer ();
				// The command is read from filterPage's BindingContext, not from the item's.
				tapGesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.ToggleMaterialGroupCommand", source: root?.filterPage));
				// Path "." passes the tapped item itself as the command parameter.
				tapGesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
				border.GestureRecognizers.Add (tapGesture);

				var borderTrigger = new DataTrigger (typeof (global::Xamarin.Forms.PancakeView.PancakeView));
				borderTrigger.Binding = new Binding ("IsSelected");
				borderTrigger.Value = "true";
				// While the trigger holds, this style replaces input_filter; once it stops
				// holding, the original style applies again.
				borderTrigger.Setters.Add (new Setter { Property = VisualElement.StyleProperty, Value = FindResource ("input_filter_selected") });
				border.Triggers.Add (borderTrigger);

				var label = new Label ();
				label.LineBreakMode = LineBreakMode.TailTruncation;
				label.SetBinding (Label.TextProperty, new Binding ("Name"));
				label.Style = (Style)FindResource ("input_filter_label");
				label.VerticalTextAlignment = TextAlignment.Center;
				label.VerticalOptions = LayoutOptions.Center;

				var labelTrigger = new DataTrigger (typeof (Label));
				labelTrigger.Binding = new Binding ("IsSelected");
				labelTrigger.Value = "true";
				labelTrigger.Setters.Add (new Setter { Property = VisualElement.StyleProperty, Value = FindResource ("input_filter_label_selected") });
				label.Triggers.Add (labelTrigger);

				border.Content = label;
				return border;
			}

			/// <summary>
			/// Lookup order decides which definition wins: the first parent with the key, then
			/// root, then Application.Current.Resources.
			/// </summary>
			object FindResource (string key)
			{
				// A null parentValues is treated as empty, so the lookup goes straight to root.
				foreach (var parent in parentValues ?? new object[0]) {
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue (key, out var value))
						return value;
				}
				if (root != null && root.Resources != null && root.Resources.TryGetValue (key, out var rootValue))
					return rootValue;
				return Application.Current.Resources[key];
			}
		}

		private sealed partial class dc
		{
			internal object[] parentValues;
			internal global::ElroVo.Pages.Restaurant.DistributionOrderDetailFilterPage root;
		}
	}
}
