/*
 * Builds the returns detail page in code inside an AppFrame whose title, overlay flag, overlay
 * template and overlay content come from the view model. The main grid has a 72-high search bar
 * row, a star row shared by the product list, the loading cover and the shadows, and a 64-high
 * bottom bar; the empty state spans rows 1 and 2. Two overlay views are stored in page resources
 * as "EmptyDatesOverlay" and "PickupDatesOverlay", and FindResource checks that dictionary before
 * the application's.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talteto.Shared.Pages;
using FormsToolkit;
using Talteto.Models.Enums;
using Talteto.Shared.Behaviors;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;
using ElroVo.Controls;
using FFImageLoading.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnsDetailPage : BasePage
    {
        private ReturnsDetailPage returnDetailPage;
        /// <summary>
        /// This editor is registered in the page's name scope as "MainEditor", bound to
        /// UserComment, and placed in the list footer.
        /// </summary>
        private Editor MainEditor;

        /// <summary>
        /// Builds the view tree in code; every FindResource call must find its key or construction
        /// fails.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            var editor = new Editor
            {
                StyleId = "MainEditor",
                HeightRequest = 100,
                VerticalOptions = LayoutOptions.Center
            };
            editor.SetBinding(Editor.TextProperty, "PromoDetails.PromoReturn.UserComment");

            nameScope.RegisterName("returnDetailPage", this);
            if (StyleId == null)
            {
                StyleId = "returnDetailPage";
            }
            nameScope.RegisterName("MainEditor", editor);
            returnDetailPage = this;
            MainEditor = editor;

            // Overlay shown when there are no pickup dates
            var noPickupDatesLabel = new Label
            {
                Style = (Style)FindResource("body_dark"),
                Text = Translate("returnsdetail.popup.nopickupdates.label"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var closeOverlayButton = new Button
            {
                Text = Translate("generic.overlay.close.button", true),
                HorizontalOptions = LayoutOptions.Center
            };
            closeOverlayButton.SetBinding(Button.CommandProperty, "CloseOverlayCommand");
            var emptyDatesOverlay = new StackLayout
            {
                Padding = new Thickness(24),
                Spacing = 24,
                Children = { noPickupDatesLabel, closeOverlayButton }
            };
            Resources.Add("EmptyDatesOverlay", emptyDatesOverlay);

            // Overlay for choosing a pickup date
            var pickupDatesLayout = new FlexLayout
            {
                Direction = FlexDirection.Column,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            pickupDatesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "PickupDates");
            BindableLayout.SetItemTemplate(pickupDatesLayout, CreatePickupDateTemplate());
            var pickupDatesScroll = new ScrollView
            {
                Margin = new Thickness(0, 24, 0, 0),
                HeightRequest = 220,
                Content = pickupDatesLayout
            };
            pickupDatesScroll.SetBinding(VisualElement.IsVisibleProperty, "HasPickupDates");
            var pickupDatesSeparator = new BoxView
            {
                BackgroundColor = (Color)FindResource("cool_gray"),
                HeightRequest = 1,
                Margin = new Thickness(8, 24)
            };
            var selectPickupDateButton = new Button
            {
                Text = Translate("returnsdetail.popup.select.button", true),
                HorizontalOptions = LayoutOptions.Center
            };
            selectPickupDateButton.SetBinding(Button.CommandProperty, "SavePickupDateCommand");
            var pickupDatesOverlay = new StackLayout
            {
                Children = { pickupDatesScroll, pickupDatesSeparator, selectPickupDateButton }
            };
            Resources.Add("PickupDatesOverlay", pickupDatesOverlay);

            // List header
            var descriptionTitleLabel = new Label
            {
                Style = (Style)FindResource("headings_field_small"),
                Text = Translate("returnsdetail.form.description.label", true)
            };
            var descriptionLabel = new Label
            {
                Style = (Style)FindResource("field_value"),
                FontFamily = (string)FindResource("font_medium")
            };
            descriptionLabel.SetBinding(Label.TextProperty, "PromoDetails.PromoReturn.PromoReturnHeader.LongDescr");
            var descriptionLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 8),
                Children = { descriptionTitleLabel, descriptionLabel }
            };

            var availableUntilTitleLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Start,
                Style = (Style)FindResource("headings_field_small"),
                Text = Translate("returnsdetail.form.availableuntil.label", true)
            };
            Grid.SetColumn(availableUntilTitleLabel, 0);
            var availableUntilLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(8, 0, 0, 0),
                Style = (Style)FindResource("field_value")
            };
            Grid.SetColumn(availableUntilLabel, 1);
            availableUntilLabel.SetBinding(Label.TextProperty, new Binding(
                "PromoDetails.PromoReturn.PromoReturnHeader.EndQuestPeriod",
                converter: (IValueConverter)FindResource("DateFormatConverter"),
                converterParameter: "f"));
            var availableUntilGrid = new Grid();
            availableUntilGrid.Children.Add(availableUntilTitleLabel);
            availableUntilGrid.Children.Add(availableUntilLabel);

            var preferredPickupTitleLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Start,
                Style = (Style)FindResource("headings_field_small"),
                Text = Translate("returnsdetail.form.preferredpickup.label", true)
            };
            Grid.SetColumn(preferredPickupTitleLabel, 0);
            var preferredPickupLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(8, 0, 0, 0),
                Style = (Style)FindResource("field_value")
            };
            Grid.SetColumn(preferredPickupLabel, 1);
            preferredPickupLabel.SetBinding(Label.TextProperty, new Binding(
                "PickupDate",
                converter: (IValueConverter)FindResource("DateFormatConverter"),
                converterParameter: "f"));
            var preferredPickupGrid = new Grid();
            preferredPickupGrid.SetBinding(VisualElement.IsVisibleProperty, "PromoDetails.PromoReturn.PromoReturnHeader.AllowPickupDateSelectSw");
            preferredPickupGrid.Children.Add(preferredPickupTitleLabel);
            preferredPickupGrid.Children.Add(preferredPickupLabel);

            var listHeader = new StackLayout
            {
                Padding = new Thickness(16),
                Spacing = 8,
                Children = { descriptionLayout, availableUntilGrid, preferredPickupGrid }
            };

            // List footer
            var additionalNoteLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("headings_field_small"),
                Text = Translate("returnsdetail.form.additionalnote.label", true)
            };
            var editorContainer = new PancakeView
            {
                Style = (Style)FindResource("input_container"),
                HeightRequest = 100,
                Content = editor
            };
            var additionalNoteLayout = new StackLayout
            {
                Children = { additionalNoteLabel, editorContainer }
            };
            var saveDescriptionButton = new Button
            {
                FontSize = 14,
                Margin = new Thickness(16, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = "\uE90D",
                Style = (Style)FindResource("button_default_icon")
            };
            saveDescriptionButton.SetBinding(Button.CommandProperty, "SaveDescriptionCommand");
            Grid.SetColumn(saveDescriptionButton, 1);
            var listFooter = new Grid
            {
                Padding = new Thickness(16),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            listFooter.SetBinding(VisualElement.IsVisibleProperty, "PromoDetails.PromoReturn.PromoReturnHeader.AllowCommentSw");
            listFooter.Children.Add(additionalNoteLayout);
            listFooter.Children.Add(saveDescriptionButton);

            // Product lines
            var selectedItemBehavior = new ListViewSelectedItemBehavior();
            selectedItemBehavior.SetBinding(ListViewSelectedItemBehavior.CommandProperty, "ItemSelectedCommand");
            var productLinesList = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                Header = listHeader,
                Footer = listFooter,
                ItemTemplate = new DataTemplate(CreateReturnLineCell)
            };
            Grid.SetRow(productLinesList, 1);
            productLinesList.SetBinding(ListView.ItemsSourceProperty, "ReturnProductLines");
            productLinesList.Behaviors.Add(selectedItemBehavior);
            productLinesList.Behaviors.Add(new ListViewNoSelectionBehavior());

            // Bottom bar
            var changePickupDateButton = new Button
            {
                Style = (Style)FindResource("button_line_icon"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(32, 0, 0, 0),
                Text = "\uE934"
            };
            changePickupDateButton.SetBinding(VisualElement.IsVisibleProperty, "PromoDetails.PromoReturn.PromoReturnHeader.AllowPickupDateSelectSw");
            changePickupDateButton.SetBinding(Button.CommandProperty, "ChangePickupDateCommand");

            var submitButton = new Button
            {
                Text = Translate("returnsdetail.form.submit.button", true),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 32, 0)
            };
            submitButton.SetBinding(Button.CommandProperty, "SubmitReturnsCommand");
            var submitUnavailableTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("SubmitAvailable"),
                Value = "false"
            };
            submitUnavailableTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = FindResource("button_disabled")
            });
            submitButton.Triggers.Add(submitUnavailableTrigger);

            var bottomBar = new StackLayout
            {
                HeightRequest = 64,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = (Color)FindResource("white"),
                Children = { changePickupDateButton, submitButton }
            };
            Grid.SetRow(bottomBar, 2);

            // Loading indicator
            var loadingIndicator = new ActivityIndicator
            {
                Color = (Color)FindResource("fresh_green"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoadingDetails");
            var loadingLabel = new Label
            {
                Text = Translate("generic.info.loading.label"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var loadingLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(20),
                Children = { loadingIndicator, loadingLabel }
            };
            var loadingGrid = new Grid
            {
                BackgroundColor = (Color)FindResource("white"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(loadingGrid, 1);
            loadingGrid.SetBinding(VisualElement.IsVisibleProperty, "IsLoadingDetails");
            loadingGrid.Children.Add(loadingLayout);

            // Empty state
            var emptyState = new TaltetoEmptyState
            {
                Margin = new Thickness(0, 0, 0, 54)
            };
            Grid.SetRow(emptyState, 1);
            Grid.SetRowSpan(emptyState, 2);
            emptyState.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "HasData",
                converter: (IValueConverter)FindResource("NegateBooleanConverter")));
            var filteredTrigger = new DataTrigger(typeof(TaltetoEmptyState))
            {
                Binding = new Binding("Filter.IsFiltered"),
                Value = "true"
            };
            filteredTrigger.Setters.Add(new Setter
            {
                Property = TaltetoEmptyState.TextProperty,
                Value = Translate("returnsdetail.overview.filteremptystate.label")
            });
            emptyState.Triggers.Add(filteredTrigger);
            var unfilteredTrigger = new DataTrigger(typeof(TaltetoEmptyState))
            {
                Binding = new Binding("Filter.IsFiltered"),
                Value = "false"
            };
            unfilteredTrigger.Setters.Add(new Setter
            {
                Property = TaltetoEmptyState.TextProperty,
                Value = Translate("returnsdetail.overview.emptystate.label")
            });
            emptyState.Triggers.Add(unfilteredTrigger);

            // Search and filter
            var searchFilter = new TaltetoSearchFilter
            {
                BackgroundColor = (Color)FindResource("white")
            };
            Grid.SetRow(searchFilter, 0);
            searchFilter.SetBinding(TaltetoSearchFilter.ShowFilterCountProperty, new Binding(
                "Filter.FilterCount",
                converter: (IValueConverter)FindResource("CountToBooleanConverter"),
                converterParameter: "1"));
            searchFilter.SetBinding(TaltetoSearchFilter.FilterCountProperty, "Filter.FilterCount");
            searchFilter.SetBinding(TaltetoSearchFilter.SearchTextProperty, new Binding("SearchText", BindingMode.TwoWay));
            searchFilter.SetBinding(TaltetoSearchFilter.OpenFilterCommandProperty, "OpenFilterCommand");

            // Offline overlay
            var offlineOverlay = new OfflineOverlay();
            Grid.SetRowSpan(offlineOverlay, 2);
            offlineOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "IsConnected",
                converter: (IValueConverter)FindResource("NegateBooleanConverter")));

            // Shadows
            var headerShadow = new CachedImage
            {
                Source = ImageSource.FromFile("header_shaduw.png"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFill,
                InputTransparent = true
            };
            Grid.SetRow(headerShadow, 1);
            var tabbarShadow = new CachedImage
            {
                Source = ImageSource.FromFile("tabbar_shaduw.png"),
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                InputTransparent = true
            };
            Grid.SetRow(tabbarShadow, 1);

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 72 },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 64 }
                }
            };
            mainGrid.Children.Add(productLinesList);
            mainGrid.Children.Add(bottomBar);
            mainGrid.Children.Add(loadingGrid);
            mainGrid.Children.Add(emptyState);
            mainGrid.Children.Add(searchFilter);
            mainGrid.Children.Add(offlineOverlay);
            mainGrid.Children.Add(headerShadow);
            mainGrid.Children.Add(tabbarShadow);

            var appFrame = new AppFrame();
            appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
            appFrame.SetBinding(AppFrame.ShowOverlayProperty, "IsOverlayVisible");
            appFrame.SetBinding(AppFrame.OverlayControlTemplateProperty, "SelectedOverlayTemplate");
            appFrame.SetBinding(AppFrame.OverlayContentProperty, "SelectedOverlayContent");
            appFrame.SetValue(AppFrame.MenuModeProperty, MenuMode.None);
            appFrame.SetBinding(AppFrame.TitleProperty, "PromoDetails.PromoReturn.PromoReturnHeader.ShortDescr");
            appFrame.SetValue(AppFrame.ShowTitleBarProperty, true);
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
            appFrame.SetValue(AppFrame.ContentProperty, mainGrid);

            Content = appFrame;
        }

        /// <summary>
        /// Looks in the page's own resources first so overlay views added here win, then falls back
        /// to application resources; the indexer there throws if the key is in neither.
        /// </summary>
        private object FindResource(string key)
        {
            return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
        }

        private static string Translate(string key, bool upperCase = false)
        {
            var extension = new TranslateExtension { Text = key, ConvertToUpperCase = upperCase };
            // Passes no service provider, so the extension resolves the key without any XAML
            // context.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
