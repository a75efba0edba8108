/*
 * Builds a row for an order template line in code. Tapping the image or description runs
 * ItemSelectedCommand, and the add button or amount pill runs ToggleOverlayCommand. A white
 * quantity panel, placed off-screen at first, holds a selector bound to the line's quantity rules.
 * Data bindings read from the row's context, while commands and Quantity come from this view.
 */
using FFImageLoading.Forms;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderTemplateLineView : StackLayout
    {
        private OrderTemplateLineView templateLineView;
        private Grid BaseOverlayColor;
        private StackLayout QuantityView;

        public OrderTemplateLineView()
        {
            InitializeComponent();

            QuantityView.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs e) =>
            {
                if (e.PropertyName == nameof(IsVisible))
                {
                    // While the panel is hidden, the overlay passes taps through to the row. Once
                    // the panel shows, a tap on the overlay runs UpdateQuantityCommand.
                    BaseOverlayColor.InputTransparent = !QuantityView.IsVisible;
                }
            };
        }

        private void InitializeComponent()
        {
            templateLineView = this;

            // Line: image, code and description, add button, amount pill and saving indicator
            var itemImage = new CachedImage { Style = Resource<Style>("list_image_small") };
            itemImage.SetBinding(CachedImage.SourceProperty, new Binding("ImageUrl", converter: Resource<IValueConverter>("RelativeImageUrlToAbsolute")));
            itemImage.GestureRecognizers.Add(CreateTap("ItemSelectedCommand"));

            var keyLabel = new Label { Style = Resource<Style>("list_subheading") };
            Grid.SetRow(keyLabel, 0);
            keyLabel.SetBinding(Label.TextProperty, new Binding("OrderTemplateLine.Su.ConsolidatedSuKey", stringFormat: "#{0}"));

            var descriptionLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = Resource<Style>("list_heading"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("OrderTemplateLine.Su.LongDescr"));

            var descriptionGrid = new Grid { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(descriptionGrid, 1);
            descriptionGrid.GestureRecognizers.Add(CreateTap("ItemSelectedCommand"));
            descriptionGrid.Children.Add(keyLabel);
            descriptionGrid.Children.Add(descriptionLabel);

            var addButton = new Button
            {
                Style = Resource<Style>("button_default_icon_small"),
                HorizontalOptions = LayoutOptions.Center,
                Text = "\uE908"
            };
            addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            addButton.SetBinding(Button.CommandProperty, new Binding("ToggleOverlayCommand", source: templateLineView));
            addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowAdd"));

            var addGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(addGrid, 2);
            addGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSaving", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            addGrid.Children.Add(addButton);

            var quantitySpan = new Span { Style = Resource<Style>("state_pill_line_main_span") };
            quantitySpan.SetBinding(Span.TextProperty, new Binding("QuantityToOrder"));
            var unitSpan = new Span { Style = Resource<Style>("state_pill_line_sub_span") };
            unitSpan.SetBinding(Span.TextProperty, new Binding("OrderTemplateLine.SuUOMKey"));

            var amountLabel = new Label
            {
                Style = Resource<Style>("state_pill_label"),
                FormattedText = new FormattedString { Spans = { quantitySpan, new Span { Text = " " }, unitSpan } }
            };

            var amountPill = new Xamarin.Forms.PancakeView.PancakeView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Style = Resource<Style>("state_pill_line"),
                Content = amountLabel
            };
            amountPill.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowAmount", source: templateLineView));
            Grid.SetColumn(amountPill, 2);
            amountPill.GestureRecognizers.Add(CreateTap("ToggleOverlayCommand"));

            var savingIndicator = new ActivityIndicator
            {
                HeightRequest = 32,
                WidthRequest = 32,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Color = Resource<Color>("fresh_green")
            };
            savingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsSaving"));
            savingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSaving"));
            Grid.SetColumn(savingIndicator, 2);

            var lineGrid = new Grid
            {
                ColumnSpacing = 8,
                Padding = new Thickness(16),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            lineGrid.Children.Add(itemImage);
            lineGrid.Children.Add(descriptionGrid);
            lineGrid.Children.Add(addGrid);
            lineGrid.Children.Add(amountPill);
            lineGrid.Children.Add(savingIndicator);

            // Default quantity
            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Resource<Color>("cool_gray_50"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var defaultQuantityTitle = new Label
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "templatedetail.title.defaultquantity.label" }).ProvideValue(null),
                TextColor = Resource<Color>("navy"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = Resource<Style>("body_small")
            };
            defaultQuantityTitle.Triggers.Add(CreateQuantityZeroTrigger());

            var defaultQuantitySpan = new Span();
            defaultQuantitySpan.SetBinding(Span.TextProperty, new Binding("OrderTemplateLine.DefaultQtyOrd"));
            var defaultUnitSpan = new Span();
            defaultUnitSpan.SetBinding(Span.TextProperty, new Binding("OrderTemplateLine.SuUOMKey"));

            var defaultQuantityLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Resource<Color>("navy"),
                VerticalTextAlignment = TextAlignment.Center,
                Style = Resource<Style>("body_small"),
                FormattedText = new FormattedString { Spans = { defaultQuantitySpan, new Span { Text = " " }, defaultUnitSpan } }
            };
            defaultQuantityLabel.Triggers.Add(CreateQuantityZeroTrigger());

            var defaultQuantityRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 16,
                Children = { defaultQuantityTitle, defaultQuantityLabel }
            };

            var defaultQuantityView = new StackLayout
            {
                Margin = new Thickness(16, 0, 16, 8),
                Spacing = 8,
                Children = { separator, defaultQuantityRow }
            };
            Grid.SetRow(defaultQuantityView, 1);

            // Overlay
            BaseOverlayColor = new Grid
            {
                BackgroundColor = Resource<Color>("navy"),
                Opacity = 0,
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRowSpan(BaseOverlayColor, 2);
            BaseOverlayColor.GestureRecognizers.Add(CreateTap("UpdateQuantityCommand"));

            // Quantity panel
            var removeButton = new Button
            {
                Style = Resource<Style>("button_line_icon_small"),
                Margin = new Thickness(0, -14, 0, 0),
                Text = "\uE910",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            removeButton.SetBinding(Button.CommandProperty, new Binding("RemoveFromBasketCommand", source: templateLineView));
            removeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowRemove"));

            var factorTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("OrderTemplateLine.QtyRuleSet.Factor"),
                Value = "1"
            };
            factorTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });
            removeButton.Triggers.Add(factorTrigger);

            var quantitySelector = new TaltetoQuantitySelector
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            quantitySelector.SetValue(TaltetoQuantitySelector.AllowManualEntryProperty, true);
            quantitySelector.SetBinding(TaltetoQuantitySelector.LinkedItemIdProperty, new Binding("."));
            quantitySelector.SetBinding(TaltetoQuantitySelector.ManualQuantityCommandProperty, new Binding("ManualChangeCommand", source: templateLineView));
            quantitySelector.SetBinding(TaltetoQuantitySelector.UnitTypeProperty, new Binding("OrderTemplateLine.SuUOMKey"));
            quantitySelector.SetBinding(TaltetoQuantitySelector.IsEnabledProperty, new Binding("IsSaving", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            quantitySelector.SetBinding(TaltetoQuantitySelector.ValueProperty, new Binding("Quantity", source: templateLineView));
            quantitySelector.SetBinding(TaltetoQuantitySelector.IncreaseCommandProperty, new Binding("AddQuantityCommand", source: templateLineView));
            quantitySelector.SetBinding(TaltetoQuantitySelector.DecreaseCommandProperty, new Binding("RemoveQuantityCommand", source: templateLineView));
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanIncreaseProperty, new Binding("Increasable"));
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanDecreaseProperty, new Binding("Decreasable"));
            quantitySelector.SetBinding(TaltetoQuantitySelector.StepSizeProperty, new Binding("OrderTemplateLine.QtyRuleSet.Factor"));
            quantitySelector.SetBinding(TaltetoQuantitySelector.MinValueProperty, new Binding("OrderTemplateLine.QtyRuleSet.MinimumQty"));
            quantitySelector.SetBinding(TaltetoQuantitySelector.MaxValueProperty, new Binding("OrderTemplateLine.QtyRuleSet.MaximumQty"));

            var quantityRow = new StackLayout
            {
                Margin = new Thickness(12, 16),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 12,
                Children = { removeButton, quantitySelector }
            };

            QuantityView = new StackLayout
            {
                TranslationX = 1000,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Resource<Color>("white"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { quantityRow }
            };
            Grid.SetRowSpan(QuantityView, 2);

            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 40 }
                }
            };
            contentGrid.Children.Add(lineGrid);
            contentGrid.Children.Add(defaultQuantityView);
            contentGrid.Children.Add(BaseOverlayColor);
            contentGrid.Children.Add(QuantityView);

            Children.Add(new Xamarin.Forms.PancakeView.PancakeView
            {
                Style = Resource<Style>("list_container_colored"),
                Content = contentGrid
            });
        }

        private TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // The row's binding context becomes the command parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: templateLineView));
            return tap;
        }

        private static DataTrigger CreateQuantityZeroTrigger()
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsQuantityZero"),
                Value = "true"
            };
            trigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Resource<Color>("dark_gray") });
            return trigger;
        }

        private static T Resource<T>(string key)
        {
            // The cast fails if the entry holds another type.
            return (T)Application.Current.Resources[key];
        }
    }
}
