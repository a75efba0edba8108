/*
 * Builds the delivery product detail page in code. An AppFrame holds a scrolling stack that shows
 * the product image, code and description. Below that come label-and-value rows for invoiced and
 * delivered quantity, weight, temperature zone, unit size and price, then the change log. An
 * offline overlay sits in the same grid cell and appears when IsConnected is false. The static
 * helpers give every row the same heading and value styling.
 */
using FFImageLoading.Forms;
using Talteto.Models.Enums;
using Talteto.Shared.Behaviors;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryProductDetailPage : BasePage
    {
        /// <summary>
        /// Every binding path is relative, so the BindingContext must expose DeliveryLine,
        /// NewQuantity, ChangeLog, ShowChangeLog, IsLoadingChangeLog and IsConnected.
        /// </summary>
        private void InitializeComponent()
        {
            var appFrame = new AppFrame
            {
                BackgroundColor = GetResource<Color>("white")
            };
            appFrame.SetValue(AppFrame.MenuModeProperty, MenuMode.None);
            appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, false);
            appFrame.SetValue(AppFrame.ContentShouldGoUnderTitleBarProperty, true);

            var rootGrid = new Grid();
            var scrollView = new ScrollView();
            var contentStack = new StackLayout();

            // Product image
            var productImage = new CachedImage
            {
                Margin = new Thickness(16, 0),
                Aspect = Aspect.AspectFill,
                DownsampleToViewSize = true,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 258,
                HorizontalOptions = LayoutOptions.Fill
            };
            productImage.SetBinding(CachedImage.SourceProperty, new Binding("DeliveryLine.Product.ImageUrl", converter: GetResource<IValueConverter>("RelativeImageUrlToAbsolute")));
            productImage.SetValue(CachedImage.LoadingPlaceholderProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("noproductimage.png"));
            productImage.SetValue(CachedImage.ErrorPlaceholderProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("noproductimage.png"));
            contentStack.Children.Add(productImage);

            // Product code and description
            var titleStack = new StackLayout
            {
                Margin = new Thickness(24, 16, 24, 24)
            };
            var productCodeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("headings_h3"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Center
            };
            productCodeLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.ConsolidatedSuKey", stringFormat: "#{0}"));
            titleStack.Children.Add(productCodeLabel);
            var descriptionLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                MaxLines = 2,
                Style = GetResource<Style>("headings_h1"),
                HorizontalOptions = LayoutOptions.Center
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.LongDescr"));
            titleStack.Children.Add(descriptionLabel);
            contentStack.Children.Add(titleStack);

            var fieldsStack = new StackLayout
            {
                Spacing = 8,
                Margin = new Thickness(16, 24, 16, 0)
            };

            // Invoiced quantity
            var invoicedRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            invoicedRow.Children.Add(CreateFieldHeading("deliverycheck.invoicedqty.title.label", true));
            var invoicedValues = CreateValueStack();
            var invoicedQuantityLabel = CreateFieldValue(LineBreakMode.NoWrap);
            invoicedQuantityLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.InvoicedCases"));
            invoicedValues.Children.Add(invoicedQuantityLabel);
            var invoicedSpacerLabel = CreateFieldValue(LineBreakMode.NoWrap);
            invoicedSpacerLabel.Text = " ";
            invoicedValues.Children.Add(invoicedSpacerLabel);
            var invoicedUnitLabel = CreateFieldValue(LineBreakMode.NoWrap);
            invoicedUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            invoicedUnitLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.SuUOMKey"));
            invoicedValues.Children.Add(invoicedUnitLabel);
            invoicedRow.Children.Add(invoicedValues);
            fieldsStack.Children.Add(invoicedRow);

            // Delivered quantity
            var deliveredRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            deliveredRow.Children.Add(CreateFieldHeading("deliverycheck.deliveredqty.title.label", true));
            var deliveredValues = CreateValueStack();
            var deliveredQuantityLabel = CreateFieldValue(LineBreakMode.NoWrap);
            deliveredQuantityLabel.SetBinding(Label.TextProperty, new Binding("NewQuantity"));
            deliveredValues.Children.Add(deliveredQuantityLabel);
            var deliveredSpacerLabel = CreateFieldValue(LineBreakMode.NoWrap);
            deliveredSpacerLabel.Text = " ";
            deliveredValues.Children.Add(deliveredSpacerLabel);
            var deliveredUnitLabel = CreateFieldValue(LineBreakMode.NoWrap);
            deliveredUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            deliveredUnitLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.SuUOMKey"));
            deliveredValues.Children.Add(deliveredUnitLabel);
            deliveredRow.Children.Add(deliveredValues);
            fieldsStack.Children.Add(deliveredRow);

            // Received weight
            var weightRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            weightRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("DeliveryLine.DeliveredCasesVar", converter: GetResource<IValueConverter>("VisibilityNotNullConverter")));
            weightRow.Children.Add(CreateFieldHeading("deliverycheck.weightreceived.title.label", true));
            var weightLabel = CreateFieldValue(LineBreakMode.WordWrap);
            weightLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            weightLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.DeliveredCasesVar"));
            weightRow.Children.Add(weightLabel);
            var weightUnitLabel = CreateFieldValue(LineBreakMode.WordWrap);
            weightUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            weightUnitLabel.Text = "Kg";
            weightRow.Children.Add(weightUnitLabel);
            fieldsStack.Children.Add(weightRow);

            // Temperature zone
            var temperatureRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            temperatureRow.Children.Add(CreateFieldHeading("deliverylinedetail.productinfo.tempzone.label", true));
            var temperatureLabel = new TaltetoLookupLabel
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            temperatureLabel.SetValue(TaltetoLookupLabel.SectionKeyProperty, "temperatureGroup");
            temperatureLabel.SetValue(TaltetoLookupLabel.SubTypeProperty, "");
            temperatureLabel.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("DeliveryLine.Product.DistTempGrpKey"));
            temperatureRow.Children.Add(temperatureLabel);
            fieldsStack.Children.Add(temperatureRow);

            // Unit size
            var unitSizeRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            unitSizeRow.Children.Add(CreateFieldHeading("deliverylinedetail.productinfo.unitsize.label", true));
            var unitSizeValues = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var conversionLabel = CreateFieldValue(LineBreakMode.WordWrap);
            conversionLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.Ind2SUConv"));
            unitSizeValues.Children.Add(conversionLabel);
            var individualUnitLabel = CreateFieldValue(LineBreakMode.WordWrap);
            individualUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            individualUnitLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.IndUOMKey"));
            unitSizeValues.Children.Add(individualUnitLabel);
            var separatorLabel = CreateFieldValue(LineBreakMode.WordWrap);
            separatorLabel.Margin = new Thickness(4, 0, 0, 0);
            separatorLabel.Text = "/";
            unitSizeValues.Children.Add(separatorLabel);
            var storageUnitLabel = CreateFieldValue(LineBreakMode.WordWrap);
            storageUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            storageUnitLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.SuUOMKey"));
            unitSizeValues.Children.Add(storageUnitLabel);
            unitSizeRow.Children.Add(unitSizeValues);
            fieldsStack.Children.Add(unitSizeRow);

            // Price, shown only with the view price permission
            var priceRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            priceRow.SetValue(PermissionDependent.PermissionProperty, "PRICE.VIEWPRICE");
            priceRow.Children.Add(CreateFieldHeading("deliverylinedetail.productinfo.price.label", true));
            var priceValues = CreateValueStack();
            var currencyLabel = CreateFieldValue(LineBreakMode.NoWrap);
            currencyLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.CurrencyKey", converter: GetResource<IValueConverter>("CurrencyCodeToSymbolConverter")));
            priceValues.Children.Add(currencyLabel);
            var priceLabel = CreateFieldValue(LineBreakMode.NoWrap);
            priceLabel.Margin = new Thickness(4, 0, 0, 0);
            priceLabel.SetBinding(Label.TextProperty, new Binding("DeliveryLine.Product.PricePerSU", stringFormat: "{0:0.00}"));
            priceValues.Children.Add(priceLabel);
            var perUnitLabel = CreateFieldValue(LineBreakMode.NoWrap);
            perUnitLabel.Margin = new Thickness(4, 0, 0, 0);
            perUnitLabel.Text = Translate("deliverylinedetail.productinfo.perunit.label", false);
            priceValues.Children.Add(perUnitLabel);
            priceRow.Children.Add(priceValues);
            fieldsStack.Children.Add(priceRow);

            contentStack.Children.Add(fieldsStack);

            // Change log header
            var changeLogHeader = new Grid
            {
                Margin = new Thickness(16, 24, 16, 24),
                BackgroundColor = GetResource<Color>("white")
            };
            changeLogHeader.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowChangeLog"));
            var changeLogTitleLabel = new Label
            {
                Margin = new Thickness(16, 0),
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = Translate("generic.changelog.title.label", false),
                Style = GetResource<Style>("list_group_heading"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            changeLogHeader.Children.Add(changeLogTitleLabel);
            contentStack.Children.Add(changeLogHeader);

            // Change log entries
            var changeLogRepeater = new Repeater
            {
                Margin = new Thickness(16, 0, 16, 24)
            };
            changeLogRepeater.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowChangeLog"));
            changeLogRepeater.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
            changeLogRepeater.SetBinding(Repeater.ItemsSourceProperty, new Binding("ChangeLog"));
            changeLogRepeater.SetValue(Repeater.ItemTemplateProperty, changeLogItemTemplate);
            contentStack.Children.Add(changeLogRepeater);

            var changeLogIndicator = new ActivityIndicator
            {
                Margin = new Thickness(16, 0, 16, 24),
                Color = GetResource<Color>("fresh_green"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            changeLogIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoadingChangeLog"));
            changeLogIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoadingChangeLog"));
            contentStack.Children.Add(changeLogIndicator);

            scrollView.Content = contentStack;
            rootGrid.Children.Add(scrollView);

            var offlineOverlay = new OfflineOverlay();
            offlineOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsConnected", converter: GetResource<IValueConverter>("NegateBooleanConverter")));
            rootGrid.Children.Add(offlineOverlay);

            appFrame.SetValue(AppFrame.ContentProperty, rootGrid);
            Content = appFrame;
        }

        /// <summary>
        /// The heading is Start-aligned and NoWrap, so its translated text stays on one line
        /// opposite the row's EndAndExpand values.
        /// </summary>
        private static Label CreateFieldHeading(string translationKey, bool convertToUpperCase)
        {
            return new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("headings_field"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate(translationKey, convertToUpperCase)
            };
        }

        /// <summary>
        /// EndAndExpand takes the row's spare width, pushing values to the right edge opposite the
        /// Start-aligned heading.
        /// </summary>
        private static StackLayout CreateValueStack()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
        }

        /// <summary>
        /// Value text is right-aligned. Callers pass NoWrap for quantity and price parts and
        /// WordWrap for weight, temperature and unit size.
        /// </summary>
        private static Label CreateFieldValue(LineBreakMode lineBreakMode)
        {
            return new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = lineBreakMode
            };
        }

        private static string Translate(string key, bool convertToUpperCase)
        {
            // Every field heading passes true, so headings show upper-cased; the per-unit and
            // change log labels pass false.
            var extension = new TranslateExtension
            {
                ConvertToUpperCase = convertToUpperCase,
                Text = key
            };
            // The translated text is assigned once as a plain string, not bound, so it does not
            // update while the page exists.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            // Needs Application.Current to be set; a missing key or a resource of another type
            // throws.
            return (T)Application.Current.Resources[key];
        }
    }
}
