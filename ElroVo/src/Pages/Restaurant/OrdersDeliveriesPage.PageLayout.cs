/*
 * Builds the restaurant deliveries page in code: an app frame holding a two-tab view, one tab for
 * current deliveries and one for delivery history. Each tab is a two-column grid built from the
 * same helper pieces. A grid draws later children over earlier ones, so the add order matters:
 * timeline line, pull-to-refresh list, state overlays, loading overlay, and the header shadow on
 * top. All visibility, items, commands and refresh state are bound by property path to whatever
 * binding context the page receives. Colors, fonts and styles come from GetResource and visible
 * text from Translate, so both must resolve their keys while the tree is being built.
 */
using FFImageLoading.Forms;
using Talteto.Models.Enums;
using Talteto.Shared.i18n;
using ElroVo.Controls;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersDeliveriesPage : Talteto.Shared.Pages.BasePage
    {
        /// <summary>
        /// The whole view tree is built in code instead of loaded from XAML, so
        /// DeliveriesListView and BrowseDeliveriesPage are only set once this call returns.
        /// Registers the page and list under the same names XAML would, so FindByName and
        /// name-based lookups keep working.
        /// </summary>
        private void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("BrowseDeliveriesPage", this);
            if (StyleId == null)
            {
                StyleId = "BrowseDeliveriesPage";
            }
            BrowseDeliveriesPage = this;

            var appFrame = new AppFrame
            {
                BackgroundColor = GetResource<Color>("white"),
                Title = Translate("ordersdeliveries.page.title.label")
            };
            appFrame.SetValue(AppFrame.ContentShouldGoUnderMenuBarProperty, true);
            appFrame.SetValue(AppFrame.MenuModeProperty, MenuMode.Visible);
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
            appFrame.SetValue(AppFrame.TitleBarModeProperty, TitleBarMode.Large);

            var tabView = new TabView
            {
                TabIndicatorHeight = 4,
                TabIndicatorView = new Xamarin.Forms.PancakeView.PancakeView
                {
                    BackgroundGradientAngle = 90,
                    BackgroundGradientStartColor = GetResource<Color>("fresh_green"),
                    BackgroundGradientEndColor = GetResource<Color>("medium_blue")
                }
            };
            tabView.TabItems.Add(CreateTab("ordersdeliveries.tabs.currentdeliveries.label", CreateCurrentDeliveriesContent(nameScope)));
            tabView.TabItems.Add(CreateTab("ordersdeliveries.tabs.deliveryhistory.label", CreateDeliveryHistoryContent()));

            var rootGrid = new Grid();
            rootGrid.Children.Add(tabView);

            appFrame.SetValue(AppFrame.ContentProperty, rootGrid);
            Content = appFrame;
        }

        /// <summary>
        /// Tab text is translated once here and stored as a plain string, so a built tab keeps its
        /// title. Unselected tabs show cool_gray text and the selected tab shows navy.
        /// </summary>
        private TabViewItem CreateTab(string textKey, View content)
        {
            return new TabViewItem
            {
                Text = Translate(textKey),
                TextColor = GetResource<Color>("cool_gray"),
                TextColorSelected = GetResource<Color>("navy"),
                FontSize = 14,
                FontFamily = GetResource<string>("font_bold"),
                Content = content
            };
        }

        /// <summary>
        /// Besides building the tab, this stores the list in DeliveriesListView and registers it in
        /// the given scope, so it needs the page's own scope for name lookups to find the list.
        /// </summary>
        private Grid CreateCurrentDeliveriesContent(INameScope nameScope)
        {
            var grid = CreateTabGrid();

            grid.Children.Add(CreateTimelineLine("HasDeliveries"));

            // The header and footer are blank spacers, leaving 32 units above the first group and
            // 78 below the last item.
            var deliveriesListView = new CollectionView
            {
                BackgroundColor = Color.Transparent,
                IsGrouped = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = CreateDeliveryItemTemplate(),
                Header = new BoxView { HeightRequest = 32 },
                Footer = new BoxView { HeightRequest = 78 },
                GroupHeaderTemplate = CreateGroupHeaderTemplate()
            };
            // The list hides when HasDeliveries is false, and the empty state added below shows in
            // exactly that case through the negating converter.
            deliveriesListView.SetBinding(VisualElement.IsVisibleProperty, "HasDeliveries");
            deliveriesListView.SetBinding(ItemsView.ItemsSourceProperty, "GroupedOrdersDeliveries");
            nameScope.RegisterName("DeliveriesListView", deliveriesListView);
            if (deliveriesListView.StyleId == null)
            {
                deliveriesListView.StyleId = "DeliveriesListView";
            }
            DeliveriesListView = deliveriesListView;

            var refreshView = new RefreshView { Content = deliveriesListView };
            // The list spans both columns, so it covers the 48-unit column that holds the timeline
            // line; the line was added first and draws beneath the list.
            Grid.SetColumn(refreshView, 0);
            Grid.SetColumnSpan(refreshView, 2);
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");
            // The binding is TwoWay so the pull gesture can set IsRefreshingCurrent to true and
            // the view model can clear it to stop the spinner.
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshingCurrent", BindingMode.TwoWay));
            grid.Children.Add(refreshView);

            var noCachedDataOverlay = new NoCachedDataOverlay();
            // This overlay shows only while HasCachedData is false, and it draws over the list
            // because it is added after it.
            noCachedDataOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCachedData", converter: GetResource<IValueConverter>("NegateBooleanConverter")));
            grid.Children.Add(noCachedDataOverlay);

            // Passing true makes Translate return the button text in upper case.
            var emptyStateButton = new Button
            {
                Text = Translate("ordersdeliveries.overview.emptystate.button", true),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            emptyStateButton.SetBinding(Button.CommandProperty, "GoToProductAssortmentCommand");
            grid.Children.Add(CreateEmptyState("HasDeliveries", "ordersdeliveries.overview.emptystate.label", emptyStateButton));

            // The loading overlay and the shadow are added last so they sit above the list and the
            // empty state.
            grid.Children.Add(CreateLoadingOverlay("IsLoadingCurrent"));
            grid.Children.Add(CreateHeaderShadow());

            return grid;
        }

        /// <summary>
        /// This tab has no grouping, no cached-data overlay and no empty-state button. Its
        /// visibility binding sits on the RefreshView instead of the list, so the whole pull area
        /// disappears when there is no history.
        /// </summary>
        private Grid CreateDeliveryHistoryContent()
        {
            var grid = CreateTabGrid();

            grid.Children.Add(CreateTimelineLine("HasDeliveriesHistory"));

            var historyListView = new CollectionView
            {
                Header = new BoxView { HeightRequest = 24 },
                Footer = new BoxView { HeightRequest = 78 },
                ItemTemplate = CreateDeliveryCellTemplate()
            };
            historyListView.SetBinding(ItemsView.ItemsSourceProperty, "DeliveriesHistory");

            var refreshView = new RefreshView { Content = historyListView };
            Grid.SetColumn(refreshView, 0);
            Grid.SetColumnSpan(refreshView, 2);
            refreshView.SetBinding(VisualElement.IsVisibleProperty, "HasDeliveriesHistory");
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshHistoryCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshingHistory", BindingMode.TwoWay));
            grid.Children.Add(refreshView);

            grid.Children.Add(CreateEmptyState("HasDeliveriesHistory", "ordersdeliveries.history.emptystate.label", null));

            grid.Children.Add(CreateLoadingOverlay("IsLoadingHistory"));
            grid.Children.Add(CreateHeaderShadow());

            return grid;
        }

        /// <summary>
        /// Column 0 is a fixed 48 units and column 1 takes the rest. Children with no column set
        /// land in column 0, so full-width pieces set a span of 2.
        /// </summary>
        private Grid CreateTabGrid()
        {
            return new Grid
            {
                BackgroundColor = GetResource<Color>("cool_gray_20"),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(48) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
        }

        private StackLayout CreateTimelineLine(string visibilityPath)
        {
            var line = new StackLayout
            {
                Margin = new Thickness(36, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 2,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("medium_blue"),
                Opacity = 0.3
            };
            Grid.SetColumn(line, 0);
            line.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            return line;
        }

        /// <summary>
        /// The state fills both columns with the grid's background color, which hides the timeline
        /// line. It shows when hasItemsPath is false, and a null action leaves only the label.
        /// </summary>
        private StackLayout CreateEmptyState(string hasItemsPath, string textKey, View action)
        {
            var emptyState = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("cool_gray_20"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumnSpan(emptyState, 2);
            emptyState.SetBinding(VisualElement.IsVisibleProperty, new Binding(hasItemsPath, converter: GetResource<IValueConverter>("NegateBooleanConverter")));

            var content = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
            content.Children.Add(new Label
            {
                Margin = new Thickness(32, -32, 32, 15),
                VerticalOptions = LayoutOptions.Center,
                Text = Translate(textKey),
                Style = GetResource<Style>("empty_state")
            });
            if (action != null)
            {
                content.Children.Add(action);
            }

            emptyState.Children.Add(content);
            return emptyState;
        }

        private Grid CreateLoadingOverlay(string isLoadingPath)
        {
            // The -80 top margin extends the white overlay 80 units above the grid's top edge. The
            // matching 80 padding pushes its content back down, so the spinner stays centered
            // within the grid's own area.
            var overlay = new Grid
            {
                Margin = new Thickness(0, -80, 0, 0),
                Padding = new Thickness(0, 80, 0, 0),
                BackgroundColor = GetResource<Color>("white"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumnSpan(overlay, 2);
            overlay.SetBinding(VisualElement.IsVisibleProperty, isLoadingPath);

            var content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            var activityIndicator = new ActivityIndicator
            {
                Color = GetResource<Color>("fresh_green"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            // The spinner runs only while the same flag that shows the overlay is true.
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, isLoadingPath);
            content.Children.Add(activityIndicator);

            var loadingLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            // Both tabs' overlays read the same IsLoadingText.
            loadingLabel.SetBinding(Label.TextProperty, "IsLoadingText");
            content.Children.Add(loadingLabel);

            overlay.Children.Add(content);
            return overlay;
        }

        private CachedImage CreateHeaderShadow()
        {
            // InputTransparent lets touches pass through this topmost child to the list beneath
            // it.
            var shadow = new CachedImage
            {
                Source = "header_shaduw.png",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFill,
                InputTransparent = true
            };
            Grid.SetColumnSpan(shadow, 2);
            return shadow;
        }

        /// <summary>
        /// This checks the page's own Resources first and falls back to the application dictionary.
        /// The cast throws InvalidCastException when the stored value is not a T, for example when
        /// asking for Color under a key that holds a string.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// This uses TranslateExtension directly as a markup extension with no service provider and
        /// casts the result to string.
        /// </summary>
        private static string Translate(string key, bool convertToUpperCase = false)
        {
            IMarkupExtension extension = new TranslateExtension
            {
                ConvertToUpperCase = convertToUpperCase,
                Text = key
            };
            return (string)extension.ProvideValue(null);
        }
    }
}
