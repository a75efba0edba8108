/*
 * Builds the delivery detail page in code: a name scope, a page resource dictionary of overlays,
 * line templates and a template selector, and an app frame that wraps a two-row content grid.
 * Nearly every control binds by property path to the page's binding context, so titles, overlay
 * state, search text, list groups, empty and offline states and quantity editing all come from
 * that object. FindResource looks in the page's own resources first and then in the application's,
 * so the page dictionary must be filled before anything that looks up a page-level key. Text comes
 * from Translate, which resolves keys once while the controls are built.
 */
using FFImageLoading.Forms;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ElroVo.Pages.Restaurant
{
    public partial class DeliveryDetailPage : BasePage
    {
        /// <summary>
        /// Points back at this page; it is set in InitializeComponent alongside the name-scope
        /// entry with the same name.
        /// </summary>
        private DeliveryDetailPage deliveryDetailPage;

        /// <summary>
        /// Reuses an existing name scope or creates one, then registers this page in it as
        /// "deliveryDetailPage". The new resource dictionary is assigned to Resources before
        /// anything is added, because FindResource reads Resources. The five templates must be
        /// added before the selector, which fetches them back through FindResource. The frame binds
        /// title and overlay visibility, template and content to the binding context.
        /// </summary>
        void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("deliveryDetailPage", this);
            if (StyleId == null)
                StyleId = "deliveryDetailPage";
            deliveryDetailPage = this;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("ChangeQuantityOverlay", CreateChangeQuantityOverlay());
            resources.Add("ClaimOverlay", CreateClaimOverlay());
            resources.Add("DeliveryLineTemplate", CreateDeliveryLineTemplate());
            resources.Add("DeliveryLineClaimNeededTemplate", CreateDeliveryLineClaimNeededTemplate());
            resources.Add("DeliveryLineClaimDoneTemplate", CreateClaimDoneLineTemplate());
            resources.Add("DeliveryLineHistoryTemplate", CreateHistoryLineTemplate());
            resources.Add("DeliveryLineHistoryClaimTemplate", CreateHistoryClaimLineTemplate());
            resources.Add("DeliveryLineTemplateSelector", new DeliveryLineTemplateSelector
            {
                DeliveryLineClaimNeededTemplate = (DataTemplate)FindResource("DeliveryLineClaimNeededTemplate"),
                DeliveryLineTemplate = (DataTemplate)FindResource("DeliveryLineTemplate"),
                DeliveryLineClaimDoneTemplate = (DataTemplate)FindResource("DeliveryLineClaimDoneTemplate"),
                DeliveryLineHistoryTemplate = (DataTemplate)FindResource("DeliveryLineHistoryTemplate"),
                DeliveryLineHistoryClaimTemplate = (DataTemplate)FindResource("DeliveryLineHistoryClaimTemplate")
            });

            var appFrame = new AppFrame();
            appFrame.SetValue(AppFrame.MenuModeProperty, MenuMode.None);
            appFrame.SetBinding(AppFrame.TitleProperty, "Title");
            appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
            appFrame.SetBinding(AppFrame.ShowOverlayProperty, "IsOverlayVisible");
            appFrame.SetBinding(AppFrame.OverlayControlTemplateProperty, "SelectedOverlayTemplate");
            appFrame.SetBinding(AppFrame.OverlayContentProperty, "SelectedOverlayContent");
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
            appFrame.BackgroundColor = (Color)FindResource("cool_gray_20");
            appFrame.SetValue(AppFrame.ContentProperty, CreateContentGrid());

            Content = appFrame;
        }

        /// <summary>
        /// Row 0 is sized to the search filter and row 1 takes the rest. List, empty state, shadow
        /// image and offline overlay all sit in row 1 or span it, and later children are drawn
        /// above earlier ones. The empty state therefore covers the list, the shadow lies over the
        /// list's top edge, and the offline overlay covers both rows.
        /// </summary>
        private Grid CreateContentGrid()
        {
            var grid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var searchFilter = new TaltetoSearchFilter
            {
                BackgroundColor = (Color)FindResource("white")
            };
            Grid.SetRow(searchFilter, 0);
            // The filter-count indicator is driven by Filter.FilterCount through
            // CountToBooleanConverter with the parameter "1". The same count is also bound as the
            // number to show.
            searchFilter.SetBinding(TaltetoSearchFilter.ShowFilterCountProperty,
                new Binding("Filter.FilterCount", converter: (IValueConverter)FindResource("CountToBooleanConverter"), converterParameter: "1"));
            searchFilter.SetBinding(TaltetoSearchFilter.FilterCountProperty, "Filter.FilterCount");
            // Two-way, so typing in the filter writes SearchText back to the binding context.
            searchFilter.SetBinding(TaltetoSearchFilter.SearchTextProperty, new Binding("SearchText", BindingMode.TwoWay));
            searchFilter.SetBinding(TaltetoSearchFilter.OpenFilterCommandProperty, "OpenFilterCommand");
            grid.Children.Add(searchFilter);

            grid.Children.Add(CreateDeliveryLinesList());

            var emptyState = new TaltetoEmptyState
            {
                BackgroundColor = (Color)FindResource("cool_gray_20")
            };
            Grid.SetRow(emptyState, 1);
            // Visible only while HasData is false. Its text comes from one of the two triggers
            // below, depending on Filter.IsFiltered.
            emptyState.SetBinding(IsVisibleProperty,
                new Binding("HasData", converter: (IValueConverter)FindResource("NegateBooleanConverter")));
            AddEmptyStateTrigger(emptyState, "true", "deliverydetail.overview.filteremptystate.label");
            AddEmptyStateTrigger(emptyState, "false", "deliverydetail.overview.emptystate.label");
            grid.Children.Add(emptyState);

            var headerShadow = new CachedImage
            {
                Source = "header_shaduw.png",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFill
            };
            Grid.SetRow(headerShadow, 1);
            grid.Children.Add(headerShadow);

            // Spans both rows and shows whenever IsConnected is false, hiding the search filter as
            // well as the list.
            var offlineOverlay = new OfflineOverlay();
            Grid.SetRowSpan(offlineOverlay, 2);
            offlineOverlay.SetBinding(IsVisibleProperty,
                new Binding("IsConnected", converter: (IValueConverter)FindResource("NegateBooleanConverter")));
            grid.Children.Add(offlineOverlay);

            return grid;
        }

        /// <summary>
        /// The list groups DisplayGroups, labels each group by its Key, and picks a template per
        /// line through the selector resource. Cells are recycled, so templates must not keep
        /// per-item state outside their bindings. Selection and separators are turned off. The
        /// header shows the delivery group's category and date, and the footer adds 40 units of
        /// empty space below the last line.
        /// </summary>
        private ListView CreateDeliveryLinesList()
        {
            var listView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsGroupingEnabled = true,
                GroupDisplayBinding = new Binding("Key")
            };
            Grid.SetRow(listView, 1);
            listView.SetBinding(ListView.ItemsSourceProperty, "DisplayGroups");
            listView.ItemTemplate = (DataTemplate)FindResource("DeliveryLineTemplateSelector");

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(32d, 32d, 32d, 20d)
            };

            var categoryLabel = new Label
            {
                Style = (Style)FindResource("headings_field")
            };
            // Only these three categories have a trigger. Any other Category value leaves the
            // label with no text.
            AddCategoryTrigger(categoryLabel, OrderDeliveryCategory.OnItsWay, "deliverydetail.category.onitsway.label");
            AddCategoryTrigger(categoryLabel, OrderDeliveryCategory.Arrived, "deliverydetail.category.arrived.label");
            AddCategoryTrigger(categoryLabel, OrderDeliveryCategory.Accepted, "deliverydetail.category.accepted.label");
            header.Children.Add(categoryLabel);

            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)FindResource("field_value")
            };
            // "{0:d}" formats the delivery date with the current culture's short date pattern.
            dateLabel.SetBinding(Label.TextProperty, new Binding("Delivery.DeliveryGroup.DeliveryDate", stringFormat: "{0:d}"));
            header.Children.Add(dateLabel);

            listView.Header = header;
            listView.GroupHeaderTemplate = GroupHeaderTemplate;
            listView.Footer = new BoxView { HeightRequest = 40d };

            return listView;
        }

        /// <summary>
        /// Binds to DeliveryToChange.Product for the product image, key and long description. The
        /// image sits in a fixed 48-wide column beside the texts. Below the product card, the
        /// quantity selector edits NewQuantity through the add and remove commands, gated by
        /// Increasable and Decreasable. The uppercased adjust button runs SaveNewQuantityCommand.
        /// </summary>
        private StackLayout CreateChangeQuantityOverlay()
        {
            var overlay = new StackLayout();

            var productGrid = new Grid();
            productGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            productGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Shows the local placeholder while the image loads and again if loading fails. The
            // image is downsampled to the view size.
            var productImage = new CachedImage
            {
                DownsampleToViewSize = true,
                Style = (Style)FindResource("list_image_small"),
                LoadingPlaceholder = "noproductimage.png",
                ErrorPlaceholder = "noproductimage.png"
            };
            // RelativeImageUrlToAbsolute turns the product's ImageUrl into the source to load.
            productImage.SetBinding(CachedImage.SourceProperty,
                new Binding("DeliveryToChange.Product.ImageUrl", converter: (IValueConverter)FindResource("RelativeImageUrlToAbsolute")));
            Grid.SetColumn(productImage, 0);
            productGrid.Children.Add(productImage);

            var productTexts = new StackLayout();
            Grid.SetColumn(productTexts, 1);

            var keyLabel = new Label
            {
                Style = (Style)FindResource("list_subheading")
            };
            keyLabel.SetBinding(Label.TextProperty, "DeliveryToChange.Product.ConsolidatedSuKey");
            productTexts.Children.Add(keyLabel);

            var descriptionLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("list_heading"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            descriptionLabel.SetBinding(Label.TextProperty, "DeliveryToChange.Product.LongDescr");
            productTexts.Children.Add(descriptionLabel);

            productGrid.Children.Add(productTexts);

            var productContainer = new Xamarin.Forms.PancakeView.PancakeView
            {
                Style = (Style)FindResource("list_container"),
                Content = productGrid
            };

            var productFrame = new Frame
            {
                Padding = new Thickness(16d),
                HasShadow = false,
                BackgroundColor = (Color)FindResource("cool_gray_50"),
                Content = productContainer
            };
            overlay.Children.Add(productFrame);

            var quantityPanel = new StackLayout
            {
                Spacing = 24d,
                BackgroundColor = (Color)FindResource("white"),
                Padding = new Thickness(24d)
            };

            var quantitySelector = new TaltetoQuantitySelector
            {
                HorizontalOptions = LayoutOptions.Center
            };
            quantitySelector.SetBinding(TaltetoQuantitySelector.ValueProperty, "NewQuantity");
            quantitySelector.SetBinding(TaltetoQuantitySelector.IncreaseCommandProperty, "AddQuantityCommand");
            quantitySelector.SetBinding(TaltetoQuantitySelector.DecreaseCommandProperty, "RemoveQuantityCommand");
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanIncreaseProperty, "Increasable");
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanDecreaseProperty, "Decreasable");
            quantityPanel.Children.Add(quantitySelector);

            var adjustButton = new Button
            {
                Text = Translate("deliverydetail.popup.adjust.button", true),
                HorizontalOptions = LayoutOptions.Center
            };
            adjustButton.SetBinding(Button.CommandProperty, "SaveNewQuantityCommand");
            quantityPanel.Children.Add(adjustButton);

            overlay.Children.Add(quantityPanel);

            return overlay;
        }

        /// <summary>
        /// Shows a centred description and two buttons in equal-width columns. Yes runs
        /// StartClaimWizardCommand and No runs CancelClaimCommand.
        /// </summary>
        private StackLayout CreateClaimOverlay()
        {
            var overlay = new StackLayout
            {
                Padding = new Thickness(24d),
                Spacing = 24d
            };

            overlay.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("deliverydetail.popup.createclaimdescription.label")
            });

            var buttonGrid = new Grid();
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var yesButton = new Button
            {
                Padding = new Thickness(24d, 0d),
                Text = Translate("generic.alert.yes.label", true),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(yesButton, 0);
            yesButton.SetBinding(Button.CommandProperty, "StartClaimWizardCommand");
            buttonGrid.Children.Add(yesButton);

            var noButton = new Button
            {
                Padding = new Thickness(24d, 0d),
                Text = Translate("generic.alert.no.label", true),
                Style = (Style)FindResource("button_blue"),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(noButton, 1);
            noButton.SetBinding(Button.CommandProperty, "CancelClaimCommand");
            buttonGrid.Children.Add(noButton);

            overlay.Children.Add(buttonGrid);

            return overlay;
        }

        /// <summary>
        /// Sets the label text to the uppercased translation whenever
        /// Delivery.DeliveryGroup.Category equals the given category. The text is translated once
        /// when the trigger is built.
        /// </summary>
        private static void AddCategoryTrigger(Label label, OrderDeliveryCategory category, string textKey)
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Delivery.DeliveryGroup.Category"),
                Value = category
            };
            trigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = Translate(textKey, true) });
            label.Triggers.Add(trigger);
        }

        /// <summary>
        /// Sets the empty-state text when Filter.IsFiltered matches isFiltered. The value is given
        /// as the string "true" or "false", and the translation is not uppercased.
        /// </summary>
        private static void AddEmptyStateTrigger(TaltetoEmptyState emptyState, string isFiltered, string textKey)
        {
            var trigger = new DataTrigger(typeof(TaltetoEmptyState))
            {
                Binding = new Binding("Filter.IsFiltered"),
                Value = isFiltered
            };
            trigger.Setters.Add(new Setter { Property = TaltetoEmptyState.TextProperty, Value = Translate(textKey) });
            emptyState.Triggers.Add(trigger);
        }

        /// <summary>
        /// Resolves a key through TranslateExtension.ProvideValue with no service provider and
        /// casts the result to string. When convertToUpperCase is true, that flag is passed to the
        /// extension.
        /// </summary>
        private static string Translate(string key, bool convertToUpperCase = false)
        {
            var extension = new TranslateExtension
            {
                Text = key,
                ConvertToUpperCase = convertToUpperCase
            };
            return (string)((Xamarin.Forms.Xaml.IMarkupExtension)extension).ProvideValue(null);
        }

        /// <summary>
        /// Returns the page-level entry when it exists. Otherwise it falls back to the application
        /// dictionary's indexer, which throws when the key is in neither place.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
