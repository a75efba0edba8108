/*
 * Builds the order-line row in code. A three-column grid holds the temperature icon, the product
 * number and description, and a state pill area. A hidden navy overlay and an off-screen quantity
 * panel are stacked over it in one grid. Visibility and icons follow data triggers and bindings on
 * CanChangeQuantity, IsLocked, State and IsSaving. Taps run commands looked up on this view, with
 * the line as the parameter.
 */
using System;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using ElroVo.Services;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace ElroVo.Controls
{
    public partial class DistributionOrderLineView : ContentView
    {
        // The line-state host (StateHost on TriggerHost, with IsLocked/State/TotalLines/LineOrder), IOrderStoreService
        // and ViewModelLocator belong to another app and are left out; the fields below are the ones the layout assigns.
        DistributionOrderLineView lineView;
        /// <summary>
        /// Kept as fields so code outside the builder can reach the overlay and the quantity panel.
        /// Both start hidden: the overlay is invisible at zero opacity, and the panel is shifted
        /// 1000 units to the right.
        /// </summary>
        Grid BaseOverlayColor;
        StackLayout QuantityView;

        public DistributionOrderLineView()
        {
            // The control binds to its own properties, so bindings without a source resolve
            // against this view.
            BindingContext = this;

            // Resources are assigned before the layout is built, so lookups during building
            // find the control's own entries first.
            Resources = new ResourceDictionary
            {
                {"NegateBooleanConverter", new InvertedBoolConverter()}
            };

            InitializeComponent();
        }

        /// <summary>
        /// The two pills share one grid cell. The gray locked pill shows when CanChangeQuantity is
        /// false and the state pill when it is true. The whole cell gives way to the saving spinner
        /// while IsSaving is true.
        /// </summary>
        void InitializeComponent()
        {
            lineView = this;

            var negateConverter = (IValueConverter)FindResource("NegateBooleanConverter");

            var iconLabel = new Label
            {
                Style = (Style)FindResource("list_icon")
            };
            iconLabel.SetBinding(Label.TextProperty, new Binding("Product.DistTempGrpKey", converter: (IValueConverter)FindResource("TemperatureZoneIconConverter")));
            iconLabel.GestureRecognizers.Add(CreateTapGesture("ItemSelectedCommand"));
            Grid.SetColumn(iconLabel, 0);

            var numberLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("list_subheading")
            };
            numberLabel.SetBinding(Label.TextProperty, new Binding("Product.ConsolidatedSuKey", stringFormat: "#{0}"));

            var descriptionLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("list_heading")
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Product.LongDescription");

            var body = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("list_container_colored_body"),
                Children = { numberLabel, descriptionLabel }
            };
            body.GestureRecognizers.Add(CreateTapGesture("ItemSelectedCommand"));
            Grid.SetColumn(body, 1);

            var lockIcon = new Label
            {
                Style = (Style)FindResource("state_pill_gray_icon"),
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 4, 0)
            };
            lockIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "CanChangeQuantity", false,
                CreateSetter(VisualElement.IsVisibleProperty, true),
                CreateSetter(Label.TextProperty, "\uE939")));
            lockIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "IsLocked", true,
                CreateSetter(VisualElement.IsVisibleProperty, true),
                CreateSetter(Label.TextProperty, "\uE939")));

            var lockedPill = new PancakeView
            {
                InputTransparent = true,
                Style = (Style)FindResource("state_pill_gray"),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        lockIcon,
                        CreatePillLabel("state_pill_transparent_main_label", "RevisedAmount", new Thickness(0)),
                        CreatePillLabel("state_pill_transparent_sub_label", "Product.SuUOMKey", new Thickness(4, 0, 0, 0))
                    }
                }
            };
            lockedPill.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanChangeQuantity", converter: negateConverter));

            var stateIcon = new Label
            {
                Style = (Style)FindResource("state_pill_yellow_icon"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 4, 0)
            };
            stateIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "State", OrderLineState.New,
                CreateSetter(VisualElement.IsVisibleProperty, false)));
            stateIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "State", OrderLineState.Remain,
                CreateSetter(Label.TextProperty, "\uE936")));
            stateIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "State", OrderLineState.Changed,
                CreateSetter(Label.TextProperty, "\uE93D")));
            stateIcon.Triggers.Add(CreateDataTrigger(typeof(Label), "State", OrderLineState.Added,
                CreateSetter(Label.TextProperty, "\uE938")));

            var statePill = new PancakeView
            {
                Style = (Style)FindResource("state_pill_line"),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        stateIcon,
                        CreatePillLabel("state_pill_yellow_main_label", "RevisedAmount", new Thickness(0)),
                        CreatePillLabel("state_pill_yellow_sub_label", "Product.SuUOMKey", new Thickness(4, 0, 0, 0))
                    }
                }
            };
            statePill.SetBinding(VisualElement.IsVisibleProperty, "CanChangeQuantity");
            statePill.GestureRecognizers.Add(CreateTapGesture("ToggleOverlayCommand"));
            statePill.Triggers.Add(CreateDataTrigger(typeof(PancakeView), "State", OrderLineState.New,
                CreateSetter(VisualElement.StyleProperty, FindResource("state_pill_line"))));
            statePill.Triggers.Add(CreateDataTrigger(typeof(PancakeView), "State", OrderLineState.Remain,
                CreateSetter(VisualElement.StyleProperty, FindResource("state_pill_yellow"))));
            statePill.Triggers.Add(CreateDataTrigger(typeof(PancakeView), "State", OrderLineState.Added,
                CreateSetter(VisualElement.StyleProperty, FindResource("state_pill_yellow"))));
            statePill.Triggers.Add(CreateDataTrigger(typeof(PancakeView), "State", OrderLineState.Changed,
                CreateSetter(VisualElement.StyleProperty, FindResource("state_pill_yellow"))));

            var pillGrid = new Grid
            {
                Margin = new Thickness(0, 0, 12, 0),
                Children = { lockedPill, statePill }
            };
            pillGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSaving", converter: negateConverter));
            Grid.SetColumn(pillGrid, 2);

            var savingIndicator = new ActivityIndicator
            {
                HeightRequest = 32,
                WidthRequest = 32,
                Margin = new Thickness(0, 0, 12, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Color = (Color)FindResource("fresh_green")
            };
            savingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsSaving");
            savingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsSaving");
            Grid.SetColumn(savingIndicator, 2);

            var lineGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(56) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                Children = { iconLabel, body, pillGrid, savingIndicator }
            };

            BaseOverlayColor = new Grid
            {
                BackgroundColor = (Color)FindResource("navy"),
                Opacity = 0,
                IsVisible = false
            };
            BaseOverlayColor.GestureRecognizers.Add(CreateTapGesture("UpdateQuantityCommand"));

            var quantitySelector = new TaltetoQuantitySelector
            {
                Margin = new Thickness(12, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            quantitySelector.SetValue(TaltetoQuantitySelector.AllowManualEntryProperty, true);
            quantitySelector.SetBinding(TaltetoQuantitySelector.LinkedItemIdProperty, ".");
            quantitySelector.SetBinding(TaltetoQuantitySelector.ManualQuantityCommandProperty, new Binding("ManualChangeCommand", source: this));
            quantitySelector.SetBinding(TaltetoQuantitySelector.UnitTypeProperty, "Product.SuUOMKey");
            quantitySelector.SetBinding(TaltetoQuantitySelector.IsEnabledProperty, new Binding("IsSaving", converter: negateConverter));
            quantitySelector.SetBinding(TaltetoQuantitySelector.ValueProperty, "RevisedAmount");
            quantitySelector.SetBinding(TaltetoQuantitySelector.IncreaseCommandProperty, new Binding("AddQuantityCommand", source: this));
            quantitySelector.SetBinding(TaltetoQuantitySelector.DecreaseCommandProperty, new Binding("RemoveQuantityCommand", source: this));
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanIncreaseProperty, "Increasable");
            quantitySelector.SetBinding(TaltetoQuantitySelector.CanDecreaseProperty, "Decreasable");
            quantitySelector.SetBinding(TaltetoQuantitySelector.StepSizeProperty, "Factor");
            quantitySelector.SetBinding(TaltetoQuantitySelector.MinValueProperty, "MinimumQuantity");
            quantitySelector.SetBinding(TaltetoQuantitySelector.MaxValueProperty, "MaximumQuantity");

            QuantityView = new StackLayout
            {
                TranslationX = 1000,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = (Color)FindResource("white"),
                Children = { quantitySelector }
            };

            Content = new StackLayout
            {
                Padding = new Thickness(12, 4),
                Children =
                {
                    new PancakeView
                    {
                        Style = (Style)FindResource("list_container_colored"),
                        Content = new Grid
                        {
                            Children = { lineGrid, BaseOverlayColor, QuantityView }
                        }
                    }
                }
            };
        }

        object FindResource(string key)
        {
            // Keys in the control's own dictionary shadow application-wide ones; a key missing
            // from both throws from the application dictionary lookup.
            return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
        }

        TapGestureRecognizer CreateTapGesture(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // The command is looked up on this view, not on the line, so every command path must
            // name a property of DistributionOrderLineView.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            // The parameter is the current binding context, so commands receive the line itself.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            return tap;
        }

        /// <summary>
        /// Pill labels are single-line, right-aligned and bound to a path on the binding context,
        /// so both pills show the same amount and unit.
        /// </summary>
        Label CreatePillLabel(string styleKey, string textPath, Thickness margin)
        {
            var label = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = margin,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource(styleKey),
                HorizontalTextAlignment = TextAlignment.End
            };
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        static Setter CreateSetter(BindableProperty property, object value)
        {
            return new Setter { Property = property, Value = value };
        }

        /// <summary>
        /// The trigger binding has no source, so the path resolves against the target's binding
        /// context.
        /// </summary>
        static DataTrigger CreateDataTrigger(Type targetType, string path, object value, params Setter[] setters)
        {
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding(path),
                Value = value
            };
            // When the bound value equals Value, the setters apply in order; they are undone once
            // it stops matching.
            foreach (var setter in setters)
            {
                trigger.Setters.Add(setter);
            }
            return trigger;
        }
    }

}
