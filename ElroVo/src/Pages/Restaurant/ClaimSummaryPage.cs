/*
 * Builds the claim summary page entirely in code. It registers the row templates and a template
 * selector in Resources, then stacks claim fields bound to the page model's Claim inside a scroll
 * view. Below that sits a button bar bound to EditCommand and SendCommand, and an offline overlay
 * covers everything while IsConnected is false.
 */
using System;
using FFImageLoading.Forms;
using ElroVo.Controls;
using ElroVo.Helpers;
using ElroVo.PageModels.Restaurant;
using Talteto.Models.Enums;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimSummaryPage : BasePage
    {
        /// <summary>
        /// Assigned to this at the start of InitializeComponent.
        /// </summary>
        private ClaimSummaryPage summaryPage;
        private Button EditButton;
        private Button SendButton;

        /// <summary>
        /// The templates must be in Resources before the selector is built, because the selector
        /// reads them back by key. The offline overlay is added last and spans both rows, so it
        /// draws over the content and the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            summaryPage = this;

            Resources = new ResourceDictionary
            {
                { "EmptyClaimSummaryTemplate", CreateHiddenCellTemplate() },
                { "PictureClaimSummaryTemplate", CreatePicturesCellTemplate() },
                { "DeliveryClaimSummaryTemplate", new DataTemplate(CreateClaimLineCell) },
                { "DefaultClaimSummaryTemplate", CreateSpecificationTemplate() },
                { "SwitchClaimSummaryTemplate", CreateSwitchSpecificationTemplate() },
                { "DateClaimSummaryTemplate", new DataTemplate(CreateSpecificationCell) }
            };

            Resources.Add("ClaimSummaryTemplateSelector", new ClaimSummaryTemplateSelector
            {
                DeliveryTemplate = (DataTemplate) Resources["DeliveryClaimSummaryTemplate"],
                PictureTemplate = (DataTemplate) Resources["PictureClaimSummaryTemplate"],
                EmptyTemplate = (DataTemplate) Resources["EmptyClaimSummaryTemplate"],
                SwitchTemplate = (DataTemplate) Resources["SwitchClaimSummaryTemplate"],
                DefaultTemplate = (DataTemplate) Resources["DefaultClaimSummaryTemplate"],
                DateTemplate = (DataTemplate) Resources["DateClaimSummaryTemplate"]
            });

            var appFrame = new AppFrame { Title = Translate("claimsummary.page.title.label") };
            appFrame.SetValue(AppFrame.TitleBarModeProperty, TitleBarMode.Detail);
            appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
            appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, true);

            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(72) }
                }
            };

            var scrollView = new ScrollView { Padding = new Thickness(0, 0, 0, 32) };
            Grid.SetRow(scrollView, 0);

            var stack = new StackLayout { Margin = new Thickness(16) };

            var productView = new ClaimProductView { Margin = new Thickness(0, 0, 0, 8) };
            productView.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));
            stack.Children.Add(productView);

            // Claim id
            var claimIdGrid = CreateFieldGrid();
            claimIdGrid.Triggers.Add(CreateHideWhileCreatingTrigger());

            var claimIdHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                MaxLines = 2,
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("claimsummary.form.claimid.label")
            };
            Grid.SetColumn(claimIdHeading, 0);
            claimIdGrid.Children.Add(claimIdHeading);

            var claimIdValue = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            claimIdValue.SetBinding(Label.TextProperty, new Binding("Claim.ClaimId", stringFormat: "#{0}"));
            Grid.SetColumn(claimIdValue, 1);
            claimIdGrid.Children.Add(claimIdValue);

            stack.Children.Add(claimIdGrid);

            // Status
            var statusGrid = CreateFieldGrid();
            statusGrid.Triggers.Add(CreateHideWhileCreatingTrigger());

            var statusHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Translate("claimsummary.form.status.label")
            };
            Grid.SetColumn(statusHeading, 0);
            statusGrid.Children.Add(statusHeading);

            var statusValue = new TaltetoLookupLabel
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("field_value"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            statusValue.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Claim.StateKey"));
            statusValue.SetValue(TaltetoLookupLabel.SectionKeyProperty, "OBJECTSTATE");
            statusValue.SetValue(TaltetoLookupLabel.SubTypeProperty, "CUSTCLAIM");
            Grid.SetColumn(statusValue, 1);
            statusGrid.Children.Add(statusValue);

            stack.Children.Add(statusGrid);

            // Created or submitted
            var dateGrid = CreateFieldGrid();

            var dateHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start
            };
            dateHeading.SetBinding(Label.TextProperty, new Binding("Claim",
                converter: (IValueConverter) FindResource("ClaimToCreatedOrSubmittedDescriptionConverter"),
                converterParameter: FindResource("True")));
            Grid.SetColumn(dateHeading, 0);
            dateGrid.Children.Add(dateHeading);

            var dateValue = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("field_value"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            dateValue.SetBinding(Label.TextProperty, new Binding("Claim",
                converter: (IValueConverter) FindResource("ClaimToCreatedOrSubmittedDateTimeConverter")));
            Grid.SetColumn(dateValue, 1);
            dateGrid.Children.Add(dateValue);

            stack.Children.Add(dateGrid);

            // Type
            var typeGrid = CreateFieldGrid();

            var typeHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("claimsummary.form.type.label")
            };
            Grid.SetColumn(typeHeading, 0);
            typeGrid.Children.Add(typeHeading);

            var typeValue = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("field_value"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            typeValue.SetBinding(Label.TextProperty, new Binding("Claim.ClaimType.LongDescription"));
            Grid.SetColumn(typeValue, 1);
            typeGrid.Children.Add(typeValue);

            stack.Children.Add(typeGrid);

            // Reason
            var reasonGrid = CreateFieldGrid();

            var reasonHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("claimsummary.form.reason.label")
            };
            Grid.SetColumn(reasonHeading, 0);
            reasonGrid.Children.Add(reasonHeading);

            var reasonValue = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("field_value"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            reasonValue.SetBinding(Label.TextProperty, new Binding("Claim.Reason.LongDescription"));
            Grid.SetColumn(reasonValue, 1);
            reasonGrid.Children.Add(reasonValue);

            stack.Children.Add(reasonGrid);

            // Quantity
            var quantityGrid = CreateFieldGrid();
            quantityGrid.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));

            var quantityHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("claimsummary.form.quantity.label")
            };
            Grid.SetColumn(quantityHeading, 0);
            quantityGrid.Children.Add(quantityHeading);

            var quantityValue = new Label
            {
                Margin = new Thickness(8, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Style = (Style) FindResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.WordWrap
            };
            quantityValue.SetBinding(Label.TextProperty, new Binding("Claim.Quantity"));

            var quantitySpan = new Span();
            quantitySpan.SetBinding(Span.TextProperty, new Binding("Claim.Quantity"));
            var unitSpan = new Span();
            unitSpan.SetBinding(Span.TextProperty, new Binding("Claim.UomKey"));
            var quantityText = new FormattedString();
            quantityText.Spans.Add(quantitySpan);
            quantityText.Spans.Add(new Span { Text = " " });
            quantityText.Spans.Add(unitSpan);
            quantityValue.FormattedText = quantityText;

            Grid.SetColumn(quantityValue, 1);
            quantityGrid.Children.Add(quantityValue);

            stack.Children.Add(quantityGrid);

            // Delivery
            var deliveryGrid = CreateFieldGrid();
            deliveryGrid.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));

            var deliveryHeading = new Label
            {
                Margin = new Thickness(8, 0),
                Style = (Style) FindResource("headings_field"),
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("claimsummary.form.delivery.label")
            };
            Grid.SetColumn(deliveryHeading, 0);
            deliveryGrid.Children.Add(deliveryHeading);

            var deliveryStack = new StackLayout
            {
                Margin = new Thickness(8, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(deliveryStack, 1);

            var deliveryValue = new Label
            {
                Style = (Style) FindResource("field_value"),
                HorizontalTextAlignment = TextAlignment.End
            };

            var deliveryDateSpan = new Span();
            deliveryDateSpan.SetBinding(Span.TextProperty, new Binding("Claim.DeliveryDate", BindingMode.OneWay,
                (IValueConverter) FindResource("DateFormatConverter"), "d"));
            var deliveryKeySpan = new Span();
            deliveryKeySpan.SetBinding(Span.TextProperty, new Binding("Claim.DeliveryKey", BindingMode.OneWay,
                stringFormat: "#{0}"));
            var deliveryText = new FormattedString();
            deliveryText.Spans.Add(deliveryDateSpan);
            deliveryText.Spans.Add(new Span { Text = " - " });
            deliveryText.Spans.Add(deliveryKeySpan);
            deliveryValue.FormattedText = deliveryText;

            deliveryStack.Children.Add(deliveryValue);
            deliveryGrid.Children.Add(deliveryStack);

            stack.Children.Add(deliveryGrid);

            stack.Children.Add(new BoxView
            {
                BackgroundColor = (Color) FindResource("cool_gray_30"),
                Margin = new Thickness(8, 24),
                HeightRequest = 1
            });

            var specificationGroups = new Repeater();
            specificationGroups.SetBinding(Repeater.ItemsSourceProperty, new Binding("Claim.SpecificationGroups"));
            specificationGroups.SetValue(Repeater.ItemTemplateProperty, CreateClaimItemTemplate());
            stack.Children.Add(specificationGroups);

            scrollView.Content = stack;
            rootGrid.Children.Add(scrollView);

            var shadow = new CachedImage
            {
                Source = "tabbar_shaduw.png",
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                InputTransparent = true
            };
            Grid.SetRow(shadow, 0);
            rootGrid.Children.Add(shadow);

            var buttonBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(24, 0)
            };
            Grid.SetRow(buttonBar, 1);

            EditButton = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                Style = (Style) FindResource("button_line"),
                Text = Translate("generic.action.edit.button"),
                HorizontalOptions = LayoutOptions.Start
            };
            EditButton.SetBinding(Button.CommandProperty, new Binding("EditCommand"));
            buttonBar.Children.Add(EditButton);

            SendButton = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                Text = Translate("generic.action.send.button"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            SendButton.SetBinding(Button.CommandProperty, new Binding("SendCommand"));
            buttonBar.Children.Add(SendButton);

            rootGrid.Children.Add(buttonBar);

            var offlineOverlay = new OfflineOverlay();
            offlineOverlay.SetBinding(IsVisibleProperty, new Binding("IsConnected",
                converter: (IValueConverter) FindResource("NegateBooleanConverter")));
            Grid.SetRowSpan(offlineOverlay, 2);
            rootGrid.Children.Add(offlineOverlay);

            appFrame.SetValue(AppFrame.ContentProperty, rootGrid);
            Content = appFrame;
        }

        /// <summary>
        /// An auto-sized heading column sits beside a star column, so each value takes the
        /// remaining width and aligns right.
        /// </summary>
        private static Grid CreateFieldGrid()
        {
            return new Grid
            {
                Margin = new Thickness(8, 0, 8, 8),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
        }

        private static DataTrigger CreateHideWhileCreatingTrigger()
        {
            // Claim id and status are hidden while WizardMode is Create; in any other mode the
            // grid keeps its own visibility.
            return new DataTrigger(typeof(Grid))
            {
                Binding = new Binding("WizardMode"),
                Value = ClaimWizardMode.Create,
                Setters =
                {
                    new Setter { Property = IsVisibleProperty, Value = false }
                }
            };
        }

        private static string Translate(string key)
        {
            // Headings and button texts come back upper-cased. ProvideValue gets a null service
            // provider, so the extension must not depend on one.
            return (string) new TranslateExtension { Text = key, ConvertToUpperCase = true }.ProvideValue(null);
        }
    }
}
