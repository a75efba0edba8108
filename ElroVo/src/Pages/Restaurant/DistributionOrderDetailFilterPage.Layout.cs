/*
 * Builds the distribution order detail filter screen in code, with a hand-made tab bar instead of
 * a TabView. Three tab headers sit in a grid; each is a label over a gradient underline and raises
 * its own Tapped handler. The matching content boxes are stacked in one ScrollView, and IsVisible
 * decides which one shows: material groups at start, with temp zones and sorting hidden. Labels,
 * underlines and boxes are kept in fields so they stay reachable after construction. Quantity
 * options bind their command through filterPage to the page's BindingContext.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Talteto.Models.Enums;
using ElroVo.Controls;
using ElroVo.Pages.Restaurant;
using Talteto.Shared.Pages;
using MonkeyCache;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class DistributionOrderDetailFilterPage : BasePage
    {
        // Left out: the page's own Filter property (CustomerOrderDetailFilter, SortItem), its
        // SetLocalizedString labels, OnAppearing and NotifyPropertyChanged override and the
        // toggling tap handlers belong to another app; the page binds the page model's Filter and
        // uses the tab handlers and constructor of DistributionOrderDetailFilterPage.xaml.cs.

        #region Layout

        private DistributionOrderDetailFilterPage filterPage;
        /// <summary>
        /// Only the material groups label keeps its style color at start; the other two labels are
        /// set to cool_gray, matching their hidden underlines.
        /// </summary>
        private Label MaterialGroupsLabel;
        private PancakeView MaterialGroupsBorder;
        private Label TemperatureZoneLabel;
        private PancakeView TemperatureZoneBorder;
        private Label SortingLabel;
        private PancakeView SortingBorder;
        /// <summary>
        /// Only MaterialGroupsBox starts visible; the temperature zone and sorting boxes are
        /// created with IsVisible false.
        /// </summary>
        private StackLayout TemperatureZoneBox;
        private StackLayout MaterialGroupsBox;
        private StackLayout SortingBox;

        /// <summary>
        /// filterPage is assigned first because CreateQuantityOption uses it as the binding source
        /// for the tap commands. "FilterItem" is added to the page resources before groupsLayout
        /// looks it up through GetResource, which finds it only there. Rows are Auto for the tabs,
        /// Star for the scrolling content and 80 for the footer. Both shadows are added after the
        /// scroll view so they draw over it.
        /// </summary>
        private void InitializeComponent()
        {
            filterPage = this;

            Resources = new ResourceDictionary();
            Resources.Add("FilterItem", new DataTemplate(new db { root = this, parentValues = new object[] { this } }.LoadDataTemplate));

            var appFrame = new AppFrame();
            appFrame.SetBinding(AppFrame.ShowCounterProperty, "Filter.IsFiltered");
            appFrame.CounterBackgroundColor = GetResource<Color>("medium_blue");
            appFrame.SetBinding(AppFrame.CounterTextProperty, "Filter.FilterCount");
            appFrame.CounterTextColor = GetResource<Color>("white");
            appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
            appFrame.SetValue(AppFrame.IsModalProperty, true);
            appFrame.SetValue(AppFrame.ShowSecondaryButtonProperty, true);
            appFrame.SetValue(AppFrame.SecondaryButtonIconProperty, "\uE910");
            appFrame.Title = Translate("generic.filter.title.label", true);
            appFrame.BackgroundColor = GetResource<Color>("white");
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 80 }
                }
            };

            // Tabs
            var headerStack = new StackLayout();
            Grid.SetRow(headerStack, 0);

            var tabGrid = new Grid
            {
                HeightRequest = 54,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            MaterialGroupsLabel = CreateTabLabel("customerorderdetailfilter.tab.materialgroups.label");
            MaterialGroupsBorder = CreateTabBorder(true);
            tabGrid.Children.Add(CreateTab(0, MaterialGroups_Tapped, MaterialGroupsLabel, MaterialGroupsBorder));

            TemperatureZoneLabel = CreateTabLabel("productcatalogfilter.tab.tempzone.label");
            TemperatureZoneLabel.TextColor = GetResource<Color>("cool_gray");
            TemperatureZoneBorder = CreateTabBorder(false);
            tabGrid.Children.Add(CreateTab(1, TemperatureZone_Tapped, TemperatureZoneLabel, TemperatureZoneBorder));

            SortingLabel = CreateTabLabel("generic.filter.sortby.label");
            SortingLabel.TextColor = GetResource<Color>("cool_gray");
            SortingBorder = CreateTabBorder(false);
            tabGrid.Children.Add(CreateTab(2, Sorting_Tapped, SortingLabel, SortingBorder));

            headerStack.Children.Add(tabGrid);
            mainGrid.Children.Add(headerStack);

            // Filter content
            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 1);

            var contentStack = new StackLayout();

            TemperatureZoneBox = new StackLayout
            {
                IsVisible = false,
                Padding = new Thickness(32, 16, 32, 32)
            };
            TemperatureZoneBox.SetBinding(BindableLayout.ItemsSourceProperty, "Filter.TempZones");
            BindableLayout.SetItemTemplate(TemperatureZoneBox, CreateTemperatureZoneTemplate());
            contentStack.Children.Add(TemperatureZoneBox);

            MaterialGroupsBox = new StackLayout
            {
                Padding = new Thickness(32, 16, 32, 32)
            };

            var groupsLayout = new FlexLayout
            {
                Wrap = FlexWrap.Wrap,
                AlignItems = FlexAlignItems.Start,
                AlignContent = FlexAlignContent.Start,
                Direction = FlexDirection.Row
            };
            groupsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "DisplayGroups");
            BindableLayout.SetItemTemplate(groupsLayout, GetResource<DataTemplate>("FilterItem"));
            MaterialGroupsBox.Children.Add(groupsLayout);

            MaterialGroupsBox.Children.Add(new Label
            {
                Margin = new Thickness(0, 24, 0, 8),
                Text = Translate("distributionorderdetailfilter.type.proposedquantity.label"),
                Style = GetResource<Style>("list_heading")
            });

            var quantityStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 8
            };
            quantityStack.Children.Add(CreateQuantityOption("1", "Filter.IsNotEqualToZero", "distributionorderdetailfilter.type.notequalzero.label"));
            quantityStack.Children.Add(CreateQuantityOption("0", "Filter.IsEqualToZero", "distributionorderdetailfilter.type.equalzero.label"));
            MaterialGroupsBox.Children.Add(quantityStack);
            contentStack.Children.Add(MaterialGroupsBox);

            SortingBox = new StackLayout
            {
                IsVisible = false,
                Padding = new Thickness(24, 32)
            };
            var sorter = new Talteto.Shared.Controls.TaltetoSorter();
            sorter.SetBinding(Talteto.Shared.Controls.TaltetoSorter.SourceProperty, "SortOptions");
            sorter.SetBinding(Talteto.Shared.Controls.TaltetoSorter.SortFieldProperty, "Filter.SortField", BindingMode.TwoWay);
            sorter.SetBinding(Talteto.Shared.Controls.TaltetoSorter.SortDirectionProperty, "Filter.SortDirection", BindingMode.TwoWay);
            SortingBox.Children.Add(sorter);
            contentStack.Children.Add(SortingBox);

            scrollView.Content = contentStack;
            mainGrid.Children.Add(scrollView);

            // Shadows
            mainGrid.Children.Add(CreateShadow("header_shaduw.png", LayoutOptions.Start));
            mainGrid.Children.Add(CreateShadow("tabbar_shaduw.png", LayoutOptions.End));

            // Footer
            var footer = new StackLayout
            {
                BackgroundColor = GetResource<Color>("white"),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(footer, 2);

            var searchButton = new Button
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(8, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            searchButton.SetBinding(Button.CommandProperty, "SearchCommand");
            searchButton.SetBinding(Button.TextProperty, new Binding("FilterCount", stringFormat: Translate("distributionorderdetailfilter.form.submitfilter.label", true)));
            footer.Children.Add(searchButton);
            mainGrid.Children.Add(footer);

            appFrame.SetValue(AppFrame.ContentProperty, mainGrid);
            Content = appFrame;
        }

        /// <summary>
        /// Places the header in the given grid column and hooks the supplied handler to a new tap
        /// recognizer. The label goes in before the border so the underline sits under the text.
        /// </summary>
        private StackLayout CreateTab(int column, EventHandler tapped, Label label, PancakeView border)
        {
            var tab = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(tab, column);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += tapped;
            tab.GestureRecognizers.Add(tapGesture);

            tab.Children.Add(label);
            tab.Children.Add(border);
            return tab;
        }

        /// <summary>
        /// The bottom margin of 4 keeps the text off the 2-high underline below it.
        /// </summary>
        private Label CreateTabLabel(string textKey)
        {
            return new Label
            {
                Margin = new Thickness(0, 0, 0, 4),
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate(textKey),
                Style = GetResource<Style>("headings_subtitle")
            };
        }

        /// <summary>
        /// Only the tab that starts active is created with its underline visible.
        /// </summary>
        private static PancakeView CreateTabBorder(bool isVisible)
        {
            // Every tab gets the same gradient, running at 90 degrees across a 2-high strip.
            return new PancakeView
            {
                IsVisible = isVisible,
                BackgroundGradientAngle = 90,
                BackgroundGradientStartColor = Color.FromRgb(94, 206, 87),
                BackgroundGradientEndColor = Color.FromRgb(47, 105, 186),
                HeightRequest = 2
            };
        }

        /// <summary>
        /// The quantity option is styled as selected whenever the given Filter path is true.
        /// </summary>
        private PancakeView CreateQuantityOption(string commandParameter, string selectedPath, string textKey)
        {
            var option = new PancakeView
            {
                Style = GetResource<Style>("input_filter")
            };

            var tapGesture = new TapGestureRecognizer { CommandParameter = commandParameter };
            // The source is set to the page, so the command comes from the page's BindingContext.
            // The parameter "1" selects not-equal-to-zero and "0" selects equal-to-zero.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleQuantityCommand", source: filterPage));
            option.GestureRecognizers.Add(tapGesture);
            // This trigger and the label trigger added below share selectedPath, so both switch
            // styles at once.
            option.Triggers.Add(CreateSelectedTrigger(typeof(PancakeView), selectedPath, "input_filter_selected"));

            var label = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = Translate(textKey),
                Style = GetResource<Style>("input_filter_label")
            };
            label.Triggers.Add(CreateSelectedTrigger(typeof(Label), selectedPath, "input_filter_label_selected"));

            option.Content = label;
            return option;
        }

        private DataTrigger CreateSelectedTrigger(Type targetType, string bindingPath, string styleKey)
        {
            // While the bound value matches, the setter replaces the whole style with the selected
            // one. When it stops matching, the element's own style returns.
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding(bindingPath),
                Value = "true"
            };
            trigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = GetResource<Style>(styleKey)
            });
            return trigger;
        }

        private static CachedImage CreateShadow(string source, LayoutOptions verticalOptions)
        {
            var shadow = new CachedImage
            {
                InputTransparent = true,
                Source = ImageSource.FromFile(source),
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = verticalOptions,
                Aspect = Aspect.AspectFill
            };
            // Both shadows sit in the scroll row, one at its top edge and one at its bottom. Being
            // input-transparent, they let taps reach the content beneath.
            Grid.SetRow(shadow, 1);
            return shadow;
        }

        private T GetResource<T>(string key)
        {
            // The page dictionary is checked first because it holds the "FilterItem" template.
            // Every other key falls back to the application resources, where a missing key throws.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // A value stored under the key with a different type throws InvalidCastException
                // at this cast.
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Setting convertToUpperCase gives upper-case text, as used for the title and the search
        /// button format.
        /// </summary>
        private static string Translate(string key, bool convertToUpperCase = false)
        {
            // ConvertToUpperCase is set from the flag in every case, false included.
            var translation = new Talteto.Shared.i18n.TranslateExtension
            {
                Text = key,
                ConvertToUpperCase = convertToUpperCase
            };
            // No service provider is passed, so the translation is resolved from the key and
            // casing flag alone.
            return (string)((IMarkupExtension)translation).ProvideValue(null);
        }

        #endregion Layout
    }
}
