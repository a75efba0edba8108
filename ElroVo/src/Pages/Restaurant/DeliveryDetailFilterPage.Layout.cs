/*
 * Builds the delivery detail filter screen in code and places it in an AppFrame whose counter
 * binds to Filter.IsFiltered and Filter.FilterCount. A TabView holds three tabs: temp zones from
 * Filter.TempZones, DisplayGroups with the proposed-quantity options, and a sorter bound two-way
 * to Filter.SortField and Filter.SortDirection. A fixed 80-high footer row carries the search
 * button, which is bound to SearchCommand. All colors and styles come from application resources,
 * so each key must exist there before the page is built.
 */
namespace ElroVo.Pages.Restaurant
{
    using System;
    using FFImageLoading.Forms;
    using Talteto.Models.Enums;
    using Talteto.Shared.Controls;
    using Talteto.Shared.i18n;
    using Talteto.Shared.Pages;
    using ElroVo.Controls;
    using Xamarin.CommunityToolkit.UI.Views;
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;
    using Xamarin.Forms.Xaml;

	public partial class DeliveryDetailFilterPage : Talteto.Shared.Pages.BasePage
	{
		/// <summary>
		/// The "FilterItem" template is created once and used twice: as a page resource and as the
		/// item template for DisplayGroups. The tab bar shadow shares row 0 with the TabView and is
		/// added after it, so it draws over the bottom edge of the tab content. The search button's
		/// text is FilterCount, formatted with the upper-cased translation as its string format.
		/// </summary>
		private void InitializeComponent()
		{
			var filterItemTemplate = CreateMaterialGroupTemplate();
			Resources = new ResourceDictionary { { "FilterItem", filterItemTemplate } };

			var appFrame = new AppFrame
			{
				Title = Translate("generic.filter.title.label"),
				CounterBackgroundColor = FromResources<Color>("medium_blue"),
				BackgroundColor = FromResources<Color>("white"),
				CounterTextColor = FromResources<Color>("white")
			};
			appFrame.SetValue(AppFrame.MenuModeProperty, default(MenuMode));
			appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
			appFrame.SetBinding(AppFrame.ShowCounterProperty, "Filter.IsFiltered");
			appFrame.SetValue(AppFrame.IsModalProperty, true);
			appFrame.SetBinding(AppFrame.CounterTextProperty, "Filter.FilterCount");
			appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
			appFrame.SetValue(AppFrame.ShowSecondaryButtonProperty, true);
			appFrame.SetValue(AppFrame.SecondaryButtonIconProperty, "\uE910");

			var grid = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = new GridLength(80) }
				}
			};

			var tabView = new TabView
			{
				TabIndicatorHeight = 4,
				TabIndicatorView = new PancakeView
				{
					BackgroundGradientAngle = 90,
					BackgroundGradientStartColor = FromResources<Color>("fresh_green"),
					BackgroundGradientEndColor = FromResources<Color>("medium_blue")
				}
			};

			var tempZoneList = new StackLayout { Padding = new Thickness(32, 16, 32, 32) };
			tempZoneList.SetBinding(BindableLayout.ItemsSourceProperty, "Filter.TempZones");
			BindableLayout.SetItemTemplate(tempZoneList, new DataTemplate(LoadDataTemplate));

			var materialGroupsTab = CreateTabItem("productcatalogfilter.tab.tempzone.label");
			materialGroupsTab.Padding = new Thickness(16, 0);
			materialGroupsTab.Content = CreateTabContent(tempZoneList);
			tabView.TabItems.Add(materialGroupsTab);

			var groupList = new FlexLayout { Wrap = FlexWrap.Wrap, Direction = FlexDirection.Row };
			groupList.SetBinding(BindableLayout.ItemsSourceProperty, "DisplayGroups");
			BindableLayout.SetItemTemplate(groupList, filterItemTemplate);

			var quantityOptions = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8 };
			quantityOptions.Children.Add(CreateQuantityOption("1", "Filter.IsNotEqualToZero", "deliverydetailfilter.type.notequalzero.label"));
			quantityOptions.Children.Add(CreateQuantityOption("0", "Filter.IsEqualToZero", "deliverydetailfilter.type.equalzero.label"));

			var tempZoneContent = new StackLayout
			{
				Padding = new Thickness(32, 16, 32, 32),
				Children =
				{
					groupList,
					new Label
					{
						Margin = new Thickness(0, 16, 0, 8),
						Text = Translate("deliverydetailfilter.type.proposedquantity.label"),
						Style = FromResources<Style>("list_heading")
					},
					quantityOptions
				}
			};

			var tempZoneTab = CreateTabItem("customerorderdetailfilter.tab.materialgroups.label");
			tempZoneTab.Content = CreateTabContent(tempZoneContent);
			tabView.TabItems.Add(tempZoneTab);

			var sorter = new TaltetoSorter();
			sorter.SetBinding(TaltetoSorter.SourceProperty, "SortOptions");
			sorter.SetBinding(TaltetoSorter.SortFieldProperty, "Filter.SortField", BindingMode.TwoWay);
			sorter.SetBinding(TaltetoSorter.SortDirectionProperty, "Filter.SortDirection", BindingMode.TwoWay);

			var sortTab = CreateTabItem("generic.filter.sortby.label");
			sortTab.Content = CreateTabContent(new StackLayout { Padding = new Thickness(24, 32), Children = { sorter } });
			tabView.TabItems.Add(sortTab);

			grid.Children.Add(tabView);

			var tabBarShadow = new CachedImage
			{
				InputTransparent = true,
				Source = Xamarin.Forms.ImageSource.FromFile("tabbar_shaduw.png"),
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				Aspect = Aspect.AspectFill
			};
			Grid.SetRow(tabBarShadow, 0);
			grid.Children.Add(tabBarShadow);

			var searchButton = new Button
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(8, 0),
				HorizontalOptions = LayoutOptions.Center
			};
			searchButton.SetBinding(Button.CommandProperty, "SearchCommand");
			searchButton.SetBinding(Button.TextProperty, new Binding("FilterCount", stringFormat: Translate("deliverydetailfilter.form.submitfilter.label", true)));

			var footer = new StackLayout
			{
				BackgroundColor = FromResources<Color>("white"),
				HeightRequest = 80,
				VerticalOptions = LayoutOptions.Fill,
				Children = { searchButton }
			};
			Grid.SetRow(footer, 1);
			grid.Children.Add(footer);

			appFrame.SetValue(AppFrame.ContentProperty, grid);
			Content = appFrame;
		}

		/// <summary>
		/// The option and its label get triggers on the same selectedPath, so the box and the text
		/// switch to their selected styles together. Parameter "1" pairs with
		/// Filter.IsNotEqualToZero and "0" with Filter.IsEqualToZero.
		/// </summary>
		private PancakeView CreateQuantityOption(string parameter, string selectedPath, string textKey)
		{
			var label = new Label
			{
				LineBreakMode = LineBreakMode.TailTruncation,
				Text = Translate(textKey),
				Style = FromResources<Style>("input_filter_label")
			};
			label.Triggers.Add(CreateStyleTrigger(typeof(Label), selectedPath, "input_filter_label_selected"));

			var option = new PancakeView
			{
				Style = FromResources<Style>("input_filter")
			};

			var tap = new TapGestureRecognizer { CommandParameter = parameter };
			// The tap is bound through this page with BindingContext in the path, so the command
			// comes from the page's view model, not from whatever context the option itself
			// inherits.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleQuantityCommand", source: this));
			option.GestureRecognizers.Add(tap);
			option.Triggers.Add(CreateStyleTrigger(typeof(PancakeView), selectedPath, "input_filter_selected"));
			option.Content = label;
			return option;
		}

		private static DataTrigger CreateStyleTrigger(Type targetType, string path, string styleKey)
		{
			// Value is compared with the bound value as text, so "true" matches a bound bool true;
			// any other value leaves the base style in place.
			var trigger = new DataTrigger(targetType)
			{
				Binding = new Binding(path),
				Value = "true"
			};
			trigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = FromResources<Style>(styleKey) });
			return trigger;
		}

		private static TabViewItem CreateTabItem(string textKey)
		{
			return new TabViewItem
			{
				Text = Translate(textKey),
				TextColor = FromResources<Color>("cool_gray"),
				TextColorSelected = FromResources<Color>("navy"),
				FontSize = 14,
				FontFamily = FromResources<string>("font_bold")
			};
		}

		private static Grid CreateTabContent(View content)
		{
			var grid = new Grid();
			grid.Children.Add(new ScrollView { Content = content });
			// Added after the ScrollView so the header shadow draws on top; InputTransparent lets
			// taps reach the list underneath.
			grid.Children.Add(new CachedImage
			{
				Source = Xamarin.Forms.ImageSource.FromFile("header_shaduw.png"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Aspect = Aspect.AspectFill,
				InputTransparent = true
			});
			return grid;
		}

		private static string Translate(string key, bool upperCase = false)
		{
			var extension = new TranslateExtension { Text = key };
			if (upperCase)
			{
				extension.ConvertToUpperCase = true;
			}
			// A null service provider is passed because the extension is used outside XAML here.
			return (string)((IMarkupExtension)extension).ProvideValue(null);
		}

		private static T FromResources<T>(string key)
		{
			// The key must exist in the application resources; a missing key gives null, which
			// throws for a value type such as Color and stays null for a reference type.
			return (T)Application.Current.Resources[key];
		}
    }
}
