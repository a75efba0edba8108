/*
 * Builds the store-picker screen in code, binding each view's content and visibility to
 * ContextPageModel properties. InitializeComponent must run before any of the fields below are
 * used, since it assigns them all.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Backend;
using Talteto.Models;
using Talteto.Shared.Behaviors;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;
using Talteto.Shared.Styles;
using Talteto.Shared.ViewModels;
using Talteto.Shared.Pages;
using MvvmHelpers.Commands;
using ElroVo.Controls;
using ElroVo.PageModels.Shared;
using Microsoft.AppCenter.Analytics;
using FFImageLoading.Svg.Forms;
using System.Runtime.CompilerServices;
using MvvmHelpers;
using Talteto.Shared.Services;
using Plugin.SimpleAudioPlayer;
using FreshMvvm;
using Xamarin.Essentials;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Shared
{
    public partial class ContextPage : BasePage
    {
        /// <summary>
        /// Refers to this page itself.
        /// </summary>
        private BasePage BrowseItemsPage;
        /// <summary>
        /// Input is capped at 25 characters, and its text is bound to SearchText.
        /// </summary>
        private TaltetoEntry SearchEntryField;
        /// <summary>
        /// Shares grid column 1 with ClearIcon, so the two overlap.
        /// </summary>
        private Label SearchIcon;
        /// <summary>
        /// Tapping it raises Handle_Tapped.
        /// </summary>
        private Label ClearIcon;
        private ListView ItemsListView;

        /// <summary>
        /// Builds the page in code. Row 1 holds the list, empty, too-many and loading states, each
        /// shown by its own bindings. The offline overlay spans both rows and is added last, so it
        /// draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            BrowseItemsPage = this;
            StyleId = "BrowseItemsPage";
            AutomationId = "ContextPickerPage";
            Title = "context.page.title.label".Translate();

            var appFrame = new AppFrame
            {
                BackgroundColor = (Color)Application.Current.Resources["white"]
            };
            appFrame.SetValue(AppFrame.SecondaryButtonIconProperty, "\uE92C");
            appFrame.SetValue(AppFrame.IsModalProperty, true);

            appFrame.SetBinding(AppFrame.ShowSecondaryButtonProperty, new Binding("IsBusy", converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
            var showBackButtonBinding = new MultiBinding { Converter = (IMultiValueConverter)Application.Current.Resources["AllTrueMultiConverter"] };
            showBackButtonBinding.Bindings.Add(new Binding(nameof(ContextPageModel.HasContext)));
            showBackButtonBinding.Bindings.Add(new Binding(nameof(ContextPageModel.IsBusy), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));
            showBackButtonBinding.Bindings.Add(new Binding(nameof(ContextPageModel.IsLoading), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));
            appFrame.SetBinding(AppFrame.ShowBackButtonProperty, showBackButtonBinding);

            SearchEntryField = new TaltetoEntry
            {
                StyleId = "SearchEntryField",
                Placeholder = (string)((IMarkupExtension)new TranslateExtension { Text = "generic.placeholder.search.textbox", ConvertToUpperCase = true }).ProvideValue(null),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 48,
                MaxLength = 25
            };
            SearchEntryField.TextChanged += Handle_TextChanged;
            SearchEntryField.SetBinding(Entry.TextProperty, new Binding(nameof(ContextPageModel.SearchText)));

            SearchIcon = new Label
            {
                StyleId = "SearchIcon",
                Text = "\uE917",
                Style = (Style)Application.Current.Resources["label_icon"],
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(SearchIcon, 1);

            var clearTapGestureRecognizer = new TapGestureRecognizer();
            clearTapGestureRecognizer.Tapped += Handle_Tapped;
            ClearIcon = new Label
            {
                StyleId = "ClearIcon",
                Text = "\uE92D",
                Style = (Style)Application.Current.Resources["label_icon"],
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                GestureRecognizers = { clearTapGestureRecognizer }
            };
            Grid.SetColumn(ClearIcon, 1);

            var searchLayout = new StackLayout
            {
                Children = {
                    new Label { Text = "context.overview.choosestore.label".Translate(), Style = (Style)Application.Current.Resources["headings_h1"], HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center },
                    new PancakeView {
                        Margin = new Thickness(40, 16, 40, 32),
                        VerticalOptions = LayoutOptions.Start,
                        Style = (Style)Application.Current.Resources["input_container"],
                        Content = new Grid {
                            ColumnSpacing = 8,
                            ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(18) }},
                            Children = { SearchEntryField, SearchIcon, ClearIcon }
                        }
                    }
                }
            };
            Grid.SetRow(searchLayout, 0);
            searchLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowSearch"));

            var titleLayout = new StackLayout
            {
                Children = {
                    new Label { Margin = new Thickness(40, 16, 40, 32), Text = "context.overview.choosestore.label".Translate(), Style = (Style)Application.Current.Resources["headings_h1"], HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center }
                }
            };
            Grid.SetRow(titleLayout, 0);
            titleLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ContextPageModel.ShouldShowSearch), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));

            ItemsListView = new ListView
            {
                StyleId = "ItemsListView",
                AutomationId = "ContextsList",
                RowHeight = 116,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(() => this.CreateContextCell())
            };
            Grid.SetRow(ItemsListView, 1);
            ItemsListView.SetBinding(ListView.ItemsSourceProperty, new Binding(nameof(ContextPageModel.Contexts)));
            ItemsListView.SetBinding(ListView.RefreshCommandProperty, new Binding(nameof(ContextPageModel.LoadItemsCommand)));
            ItemsListView.SetBinding(ListView.IsRefreshingProperty, new Binding(nameof(ContextPageModel.IsBusy)));
            ItemsListView.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding {
                Converter = (IMultiValueConverter)Application.Current.Resources["AllTrueMultiConverter"],
                Bindings = {
                    new Binding(nameof(ContextPageModel.HasData)),
                    new Binding(nameof(ContextPageModel.IsLoading), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                    new Binding(nameof(ContextPageModel.IsBusy), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                    new Binding(nameof(ContextPageModel.HasTooManyContexts), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                }
            });
            var selectedItemBehavior = new ListViewSelectedItemBehavior();
            selectedItemBehavior.SetBinding(ListViewSelectedItemBehavior.CommandProperty, new Binding(nameof(ContextPageModel.SelectRestaurantCommand)));
            ItemsListView.Behaviors.Add(selectedItemBehavior);
            ItemsListView.Behaviors.Add(new ListViewNoSelectionBehavior());

            var emptyState = new TaltetoEmptyState
            {
                VerticalOptions = LayoutOptions.Start,
                Triggers = {
                    new DataTrigger(typeof(TaltetoEmptyState)) {
                        Binding = new Binding(nameof(ContextPageModel.SearchText), converter: (IValueConverter)Application.Current.Resources["VisibilityNotEmptyStringConverter"]),
                        Value = "true",
                        Setters = { new Setter { Property = TaltetoEmptyState.TextProperty, Value = "context.overview.filteremptystate.label".Translate() }}
                    },
                    new DataTrigger(typeof(TaltetoEmptyState)) {
                        Binding = new Binding(nameof(ContextPageModel.SearchText), converter: (IValueConverter)Application.Current.Resources["VisibilityNotEmptyStringConverter"]),
                        Value = "false",
                        Setters = { new Setter { Property = TaltetoEmptyState.TextProperty, Value = "context.overview.emptystate.label".Translate() }}
                    }
                }
            };
            Grid.SetRow(emptyState, 1);
            emptyState.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding {
                Converter = (IMultiValueConverter)Application.Current.Resources["AllTrueMultiConverter"],
                Bindings = {
                    new Binding(nameof(ContextPageModel.HasData)),
                    new Binding(nameof(ContextPageModel.HasDataButNoSearchResult)),
                    new Binding(nameof(ContextPageModel.IsLoading), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                    new Binding(nameof(ContextPageModel.IsBusy), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"])
                }
            });

            var tooManyContextsState = new TaltetoEmptyState
            {
                Text = "context.overview.toomanycontexts.label".Translate(),
                CommandStyle = (Style)Application.Current.Resources["button_line"],
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(tooManyContextsState, 1);
            tooManyContextsState.SetBinding(TaltetoEmptyState.CommandTextProperty, new Binding(nameof(ContextPageModel.TotalContextCount), stringFormat: (string)((IMarkupExtension)new TranslateExtension { Text = "context.overview.showall.button", ConvertToUpperCase = true }).ProvideValue(null)));
            tooManyContextsState.SetBinding(TaltetoEmptyState.CommandProperty, new Binding(nameof(ContextPageModel.ShowAllCommand)));
            tooManyContextsState.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding {
                Converter = (IMultiValueConverter)Application.Current.Resources["AllTrueMultiConverter"],
                Bindings = {
                    new Binding(nameof(ContextPageModel.HasData)),
                    new Binding(nameof(ContextPageModel.HasTooManyContexts)),
                    new Binding(nameof(ContextPageModel.HasDataButNoSearchResult), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                    new Binding(nameof(ContextPageModel.IsLoading), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]),
                    new Binding(nameof(ContextPageModel.IsBusy), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"])
                }
            });

            var loadingIndicator = new ActivityIndicator
            {
                Color = (Color)Application.Current.Resources["fresh_green"],
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(ContextPageModel.IsBusy)));

            var loadingGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["white"],
                Children = {
                    new StackLayout {
                        Margin = new Thickness(0, 8, 0, 0),
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.Center,
                        Children = {
                            loadingIndicator,
                            new Label { Text = "generic.info.loading.label".Translate(), HorizontalOptions = LayoutOptions.Center }
                        }
                    }
                }
            };
            Grid.SetRow(loadingGrid, 1);
            loadingGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ContextPageModel.IsBusy)));

            var offlineOverlay = new OfflineOverlay();
            offlineOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ContextPageModel.IsConnected), converter: (IValueConverter)Application.Current.Resources["NegateBooleanConverter"]));
            Grid.SetRowSpan(offlineOverlay, 2);

            var contentGrid = new Grid {
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
                Children = {
                    searchLayout,
                    titleLayout,
                    ItemsListView,
                    emptyState,
                    tooManyContextsState,
                    loadingGrid,
                    offlineOverlay
                }
            };

            appFrame.SetValue(AppFrame.ContentProperty, contentGrid);
            Content = appFrame;
        }
    }
}
