/*
 * Builds the customer-order-detail filter page in code: a tab header of three tappable labels, a
 * scrolling body with one pane per tab, and a footer button bound to SearchCommand.
 */
using Talteto.Shared.Pages;
using Talteto.Shared.Controls;
using Talteto.Shared.ViewModels;
using Talteto.Shared.i18n;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    public partial class CustomerOrderDetailFilterPage : BasePage
    {
        /// <summary>
        /// Holds this page, which the quantity toggles use as their binding source for
        /// ToggleQuantityCommand.
        /// </summary>
        private CustomerOrderDetailFilterPage filterPage;
        private Label MaterialGroupsLabel, TemperatureZoneLabel, SortingLabel;
        private Xamarin.Forms.PancakeView.PancakeView MaterialGroupsBorder, TemperatureZoneBorder, SortingBorder;
        /// <summary>
        /// Only MaterialGroupsBox starts visible; the other two panes start hidden.
        /// </summary>
        private StackLayout TemperatureZoneBox, MaterialGroupsBox, SortingBox;

        /// <summary>
        /// Builds the page in code; temperature-zone and sorting panes start hidden, material
        /// groups shown.
        /// </summary>
        private void InitializeComponent()
        {
            string Translate(string key, bool upperCase = false)
            {
                return (string)((IMarkupExtension)new TranslateExtension { Text = key, ConvertToUpperCase = upperCase }).ProvideValue(null);
            }

            filterPage = this;
            Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("filterPage", this);
            MaterialGroupsLabel = new Label();
            MaterialGroupsBorder = new Xamarin.Forms.PancakeView.PancakeView();
            TemperatureZoneLabel = new Label();
            TemperatureZoneBorder = new Xamarin.Forms.PancakeView.PancakeView();
            SortingLabel = new Label();
            SortingBorder = new Xamarin.Forms.PancakeView.PancakeView();
            TemperatureZoneBox = new StackLayout();
            MaterialGroupsBox = new StackLayout();
            SortingBox = new StackLayout();

            var FilterFrame = new ElroVo.Controls.AppFrame();
            var MainGrid = new Grid();
            var containerScrollArea = new ScrollView();
            var container = new StackLayout();

            var pageResources = new ResourceDictionary();
            var FilterItem = CreateMaterialGroupTemplate();
            pageResources.Add("FilterItem", FilterItem);
            filterPage.Resources = pageResources;

            FilterFrame.BackgroundColor = (Color)Application.Current.Resources["white"];
            FilterFrame.SetBinding(ElroVo.Controls.AppFrame.ShowCounterProperty, "Filter.IsFiltered");
            FilterFrame.CounterBackgroundColor = (Color)Application.Current.Resources["medium_blue"];
            FilterFrame.SetBinding(ElroVo.Controls.AppFrame.CounterTextProperty, "Filter.FilterCount");
            FilterFrame.CounterTextColor = (Color)Application.Current.Resources["white"];
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.ShowBackButtonProperty, true);
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.IsModalProperty, true);
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.ShowSecondaryButtonProperty, true);
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.SecondaryButtonIconProperty, "\uE910");
            FilterFrame.Title = Translate("generic.filter.title.label", true);
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.ShowTitleBarShadowProperty, false);
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("80") });
            var TitleBar = new StackLayout();
            Grid.SetRow(TitleBar, 0);
            var TitleLayout = new Grid();
            TitleLayout.HeightRequest = 54;
            TitleLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            TitleLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            TitleLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
            TitleLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
            var MaterialGroupsLayout = new StackLayout();
            MaterialGroupsLayout.VerticalOptions = LayoutOptions.Center;
            Grid.SetColumn(MaterialGroupsLayout, 0);
            MaterialGroupsLayout.HorizontalOptions = LayoutOptions.Center;
            TapGestureRecognizer MaterialGroupsgestureRecognizer = new TapGestureRecognizer();
            MaterialGroupsgestureRecognizer.Tapped += MaterialGroups_Tapped;
            MaterialGroupsLayout.GestureRecognizers.Add(MaterialGroupsgestureRecognizer);
            MaterialGroupsLabel.Margin = new Thickness(0, 0, 0, 4);
            MaterialGroupsLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center");
            MaterialGroupsLabel.Text = Translate("customerorderdetailfilter.tab.materialgroups.label");
            MaterialGroupsLabel.Style = (Style)Application.Current.Resources["headings_subtitle"];
            MaterialGroupsLayout.Children.Add(MaterialGroupsLabel);
            MaterialGroupsBorder.BackgroundGradientAngle = 90;
            MaterialGroupsBorder.BackgroundGradientStartColor = new Color(94.0 / 255.0, 206.0 / 255.0, 87.0 / 255.0, 1);
            MaterialGroupsBorder.BackgroundGradientEndColor = new Color(47.0 / 255.0, 105.0 / 255.0, 186.0 / 255.0, 1);
            MaterialGroupsBorder.HeightRequest = 2;
            MaterialGroupsLayout.Children.Add(MaterialGroupsBorder);
            TitleLayout.Children.Add(MaterialGroupsLayout);
            var TemperatureZoneLayout = new StackLayout();
            TemperatureZoneLayout.VerticalOptions = LayoutOptions.Center;
            Grid.SetColumn(TemperatureZoneLayout, 1);
            TemperatureZoneLayout.HorizontalOptions = LayoutOptions.Center;
            TapGestureRecognizer TempgestureRecognizer = new TapGestureRecognizer();
            TempgestureRecognizer.Tapped += TemperatureZone_Tapped;
            TemperatureZoneLayout.GestureRecognizers.Add(TempgestureRecognizer);
            TemperatureZoneLabel.Margin = new Thickness(0, 0, 0, 4);
            TemperatureZoneLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center");
            TemperatureZoneLabel.Text = Translate("productcatalogfilter.tab.tempzone.label");
            TemperatureZoneLabel.Style = (Style)Application.Current.Resources["headings_subtitle"];
            TemperatureZoneLabel.TextColor = (Color)Application.Current.Resources["cool_gray"];
            TemperatureZoneLayout.Children.Add(TemperatureZoneLabel);
            TemperatureZoneBorder.IsVisible = (bool)new VisualElement.VisibilityConverter().ConvertFromInvariantString("false");
            TemperatureZoneBorder.BackgroundGradientAngle = 90;
            TemperatureZoneBorder.BackgroundGradientStartColor = new Color(94.0 / 255.0, 206.0 / 255.0, 87.0 / 255.0, 1);
            TemperatureZoneBorder.BackgroundGradientEndColor = new Color(47.0 / 255.0, 105.0 / 255.0, 186.0 / 255.0, 1);
            TemperatureZoneBorder.HeightRequest = 2;
            TemperatureZoneLayout.Children.Add(TemperatureZoneBorder);
            TitleLayout.Children.Add(TemperatureZoneLayout);
            var SortingLayout = new StackLayout();
            SortingLayout.VerticalOptions = LayoutOptions.Center;
            Grid.SetColumn(SortingLayout, 2);
            SortingLayout.HorizontalOptions = LayoutOptions.Center;
            TapGestureRecognizer SortingRecognizer = new TapGestureRecognizer();
            SortingRecognizer.Tapped += Sorting_Tapped;
            SortingLayout.GestureRecognizers.Add(SortingRecognizer);
            SortingLabel.Margin = new Thickness(0, 0, 0, 4);
            SortingLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center");
            SortingLabel.Text = Translate("generic.filter.sortby.label");
            SortingLabel.Style = (Style)Application.Current.Resources["headings_subtitle"];
            SortingLabel.TextColor = (Color)Application.Current.Resources["cool_gray"];
            SortingLayout.Children.Add(SortingLabel);
            SortingBorder.IsVisible = (bool)new VisualElement.VisibilityConverter().ConvertFromInvariantString("false");
            SortingBorder.BackgroundGradientAngle = 90;
            SortingBorder.BackgroundGradientStartColor = new Color(94.0 / 255.0, 206.0 / 255.0, 87.0 / 255.0, 1);
            SortingBorder.BackgroundGradientEndColor = new Color(47.0 / 255.0, 105.0 / 255.0, 186.0 / 255.0, 1);
            SortingBorder.HeightRequest = 2;
            SortingLayout.Children.Add(SortingBorder);
            TitleLayout.Children.Add(SortingLayout);
            TitleBar.Children.Add(TitleLayout);
            MainGrid.Children.Add(TitleBar);
            Grid.SetRow(containerScrollArea, 1);
            TemperatureZoneBox.IsVisible = (bool)new VisualElement.VisibilityConverter().ConvertFromInvariantString("false");
            TemperatureZoneBox.Padding = new Thickness(32, 16, 32, 32);
            TemperatureZoneBox.SetBinding(BindableLayout.ItemsSourceProperty, "Filter.TempZones");
            var tempZoneLoader = new cl { root = this };
            var tempZoneTemplate = new DataTemplate(tempZoneLoader.LoadDataTemplate);
            tempZoneLoader.parentValues = new object[] { tempZoneTemplate, TemperatureZoneBox, container, containerScrollArea, MainGrid, FilterFrame, this };
            BindableLayout.SetItemTemplate(TemperatureZoneBox, tempZoneTemplate);
            container.Children.Add(TemperatureZoneBox);
            MaterialGroupsBox.Padding = new Thickness(32, 16, 32, 32);
            var GroupsView = new FlexLayout();
            GroupsView.Wrap = (FlexWrap)new FlexWrapTypeConverter().ConvertFromInvariantString("Wrap");
            GroupsView.AlignItems = (FlexAlignItems)new FlexAlignItemsTypeConverter().ConvertFromInvariantString("Start");
            GroupsView.AlignContent = (FlexAlignContent)new FlexAlignContentTypeConverter().ConvertFromInvariantString("Start");
            GroupsView.Direction = (FlexDirection)new FlexDirectionTypeConverter().ConvertFromInvariantString("Row");
            GroupsView.SetBinding(BindableLayout.ItemsSourceProperty, "DisplayGroups");
            BindableLayout.SetItemTemplate(GroupsView, (DataTemplate)filterPage.Resources["FilterItem"]);
            MaterialGroupsBox.Children.Add(GroupsView);
            var InputLabel = new Label();
            InputLabel.Margin = new Thickness(0, 24, 0, 8);
            InputLabel.Text = Translate("customerorderdetailfilter.type.proposedquantity.label");
            InputLabel.Style = (Style)Application.Current.Resources["list_heading"];
            MaterialGroupsBox.Children.Add(InputLabel);
            var InputLabelLayout = new StackLayout();
            InputLabelLayout.Orientation = StackOrientation.Horizontal;
            InputLabelLayout.Spacing = 8;
            var ProcessedOptionFrame = new Xamarin.Forms.PancakeView.PancakeView();
            ProcessedOptionFrame.Style = (Style)Application.Current.Resources["input_filter"];
            TapGestureRecognizer ProcessedOptionGestureRecognizer = new TapGestureRecognizer();
            ProcessedOptionGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleQuantityCommand", source: filterPage));
            ProcessedOptionGestureRecognizer.CommandParameter = "1";
            ProcessedOptionFrame.GestureRecognizers.Add(ProcessedOptionGestureRecognizer);
            DataTrigger ProcessedOptionActiveDataTrigger = new DataTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView))
            {
                Binding = new Binding("Filter.IsNotEqualToZero"),
                Value = "true"
            };
            ProcessedOptionActiveDataTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = Application.Current.Resources["input_filter_selected"] });
            ProcessedOptionFrame.Triggers.Add(ProcessedOptionActiveDataTrigger);
            var ProcessedOption = new Label();
            ProcessedOption.LineBreakMode = LineBreakMode.TailTruncation;
            ProcessedOption.Text = Translate("customerorderdetailfilter.type.notequalzero.label");
            ProcessedOption.Style = (Style)Application.Current.Resources["input_filter_label"];
            DataTrigger ProcessedOptionLabelDataTrigger = new DataTrigger(typeof(Xamarin.Forms.Label))
            {
                Binding = new Binding("Filter.IsNotEqualToZero"),
                Value = "true"
            };
            ProcessedOptionLabelDataTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = Application.Current.Resources["input_filter_label_selected"] });
            ProcessedOption.Triggers.Add(ProcessedOptionLabelDataTrigger);
            ProcessedOptionFrame.Content = ProcessedOption;
            InputLabelLayout.Children.Add(ProcessedOptionFrame);
            var NotProcessedOptionFrame = new Xamarin.Forms.PancakeView.PancakeView();
            NotProcessedOptionFrame.Style = (Style)Application.Current.Resources["input_filter"];
            TapGestureRecognizer NotProcessedOptionGestureRecognizer = new TapGestureRecognizer();
            NotProcessedOptionGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ToggleQuantityCommand", source: filterPage));
            NotProcessedOptionGestureRecognizer.CommandParameter = "0";
            NotProcessedOptionFrame.GestureRecognizers.Add(NotProcessedOptionGestureRecognizer);
            DataTrigger NotProcessedOptionActiveDataTrigger = new DataTrigger(typeof(Xamarin.Forms.PancakeView.PancakeView))
            {
                Binding = new Binding("Filter.IsEqualToZero"),
                Value = "true"
            };
            NotProcessedOptionActiveDataTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = Application.Current.Resources["input_filter_selected"] });
            NotProcessedOptionFrame.Triggers.Add(NotProcessedOptionActiveDataTrigger);
            var NotProcessedOption = new Label();
            NotProcessedOption.LineBreakMode = LineBreakMode.TailTruncation;
            NotProcessedOption.Text = Translate("customerorderdetailfilter.type.equalzero.label");
            NotProcessedOption.Style = (Style)Application.Current.Resources["input_filter_label"];
            DataTrigger NotProcessedOptionLabelDataTrigger = new DataTrigger(typeof(Xamarin.Forms.Label))
            {
                Binding = new Binding("Filter.IsEqualToZero"),
                Value = "true"
            };
            NotProcessedOptionLabelDataTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = Application.Current.Resources["input_filter_label_selected"] });
            NotProcessedOption.Triggers.Add(NotProcessedOptionLabelDataTrigger);
            NotProcessedOptionFrame.Content = NotProcessedOption;
            InputLabelLayout.Children.Add(NotProcessedOptionFrame);
            MaterialGroupsBox.Children.Add(InputLabelLayout);
            container.Children.Add(MaterialGroupsBox);
            SortingBox.IsVisible = (bool)new VisualElement.VisibilityConverter().ConvertFromInvariantString("false");
            SortingBox.Padding = new Thickness(24, 32);
            var SortingFilter = new TaltetoSorter();
            SortingFilter.SetBinding(TaltetoSorter.SourceProperty, "SortOptions");
            SortingFilter.SetBinding(TaltetoSorter.SortFieldProperty, "Filter.SortField", BindingMode.TwoWay);
            SortingFilter.SetBinding(TaltetoSorter.SortDirectionProperty, "Filter.SortDirection", BindingMode.TwoWay);
            SortingBox.Children.Add(SortingFilter);
            container.Children.Add(SortingBox);
            containerScrollArea.Content = container;
            MainGrid.Children.Add(containerScrollArea);
            var headerShadow = new FFImageLoading.Forms.CachedImage();
            Grid.SetRow(headerShadow, 1);
            headerShadow.InputTransparent = true;
            headerShadow.SetValue(FFImageLoading.Forms.CachedImage.SourceProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("header_shaduw.png"));
            headerShadow.HeightRequest = 20;
            headerShadow.HorizontalOptions = LayoutOptions.FillAndExpand;
            headerShadow.VerticalOptions = LayoutOptions.Start;
            headerShadow.Aspect = Aspect.AspectFill;
            MainGrid.Children.Add(headerShadow);
            var footerShadow = new FFImageLoading.Forms.CachedImage();
            Grid.SetRow(footerShadow, 1);
            footerShadow.InputTransparent = true;
            footerShadow.SetValue(FFImageLoading.Forms.CachedImage.SourceProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("tabbar_shaduw.png"));
            footerShadow.HeightRequest = 20;
            footerShadow.HorizontalOptions = LayoutOptions.FillAndExpand;
            footerShadow.VerticalOptions = LayoutOptions.End;
            footerShadow.Aspect = Aspect.AspectFill;
            MainGrid.Children.Add(footerShadow);
            var ButtonFooter = new StackLayout();
            Grid.SetRow(ButtonFooter, 2);
            ButtonFooter.BackgroundColor = (Color)Application.Current.Resources["white"];
            ButtonFooter.HeightRequest = 80;
            ButtonFooter.VerticalOptions = LayoutOptions.Fill;
            var SubmitFilterButton = new Button();
            SubmitFilterButton.VerticalOptions = LayoutOptions.CenterAndExpand;
            SubmitFilterButton.SetBinding(Button.CommandProperty, "SearchCommand");
            SubmitFilterButton.SetBinding(Button.TextProperty, new Binding("FilterCount", stringFormat: Translate("customerorderdetailfilter.form.submitfilter.label", true)));
            SubmitFilterButton.Margin = new Thickness(8, 0);
            SubmitFilterButton.HorizontalOptions = LayoutOptions.Center;
            ButtonFooter.Children.Add(SubmitFilterButton);
            MainGrid.Children.Add(ButtonFooter);
            FilterFrame.SetValue(ElroVo.Controls.AppFrame.ContentProperty, MainGrid);
            filterPage.Content = FilterFrame;
        }
    }
}
