/*
 * Builds the read-claim page in code rather than from XAML. InitializeComponent sets up the name
 * scope and replaces the page resources with five summary cell templates plus a selector that
 * chooses among them. It then lays out the claim fields, specification groups, change log and a
 * cached-data overlay inside an app frame. Helper methods build a heading label in column 0, a
 * value label in column 1 and the two-column grid that holds them. GetResource and Translate
 * supply the styles, converters and text. The selector has to be in the page dictionary before any
 * specification group cell is created, because those cells look it up there.
 */
using System;
using Talteto.Models.Enums;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
	public partial class ReadClaimPage : BasePage
	{
        /// <summary>
        /// Builds the whole page in code; each lookup label combines a bound key with a fixed
        /// section key, and the status label also fixes a sub type.
        /// </summary>
		private void InitializeComponent()
		{
			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("readPage", this);

			Resources = new ResourceDictionary();
			var emptyTemplate = CreateHiddenCellTemplate();
			Resources.Add("EmptyClaimSummaryTemplate", emptyTemplate);
			var pictureTemplate = CreatePicturesCellTemplate();
			Resources.Add("PictureClaimSummaryTemplate", pictureTemplate);
			var defaultTemplate = CreateSpecificationTemplate();
			Resources.Add("DefaultClaimSummaryTemplate", defaultTemplate);
			var switchTemplate = new DataTemplate(new SpecificationTemplate().LoadDataTemplate);
			Resources.Add("SwitchClaimSummaryTemplate", switchTemplate);
			var dateTemplate = new DataTemplate(CreateClaimSpecificationCell);
			Resources.Add("DateClaimSummaryTemplate", dateTemplate);

			var selector = new ClaimSummaryTemplateSelector
			{
				PictureTemplate = pictureTemplate,
				EmptyTemplate = emptyTemplate,
				DefaultTemplate = defaultTemplate,
				SwitchTemplate = switchTemplate,
				DateTemplate = dateTemplate
			};
			Resources.Add("ClaimSummaryTemplateSelector", selector);

			var content = new StackLayout { Margin = new Thickness(16) };

			// Claim id
			var claimIdHeading = CreateHeadingLabel("readclaim.overview.claimid.label", LineBreakMode.TailTruncation);
			var claimIdValue = CreateValueLabel<Label>(LineBreakMode.TailTruncation);
			claimIdValue.SetBinding(Label.TextProperty, new Binding("Claim.ClaimId", stringFormat: "#{0}"));
			content.Children.Add(CreateFieldGrid(new Thickness(8, 0, 8, 8), claimIdHeading, claimIdValue));

			// Status
			var statusHeading = CreateHeadingLabel("readclaim.overview.status.label", LineBreakMode.TailTruncation);
			statusHeading.HorizontalTextAlignment = TextAlignment.Start;
			var statusValue = CreateValueLabel<TaltetoLookupLabel>(LineBreakMode.WordWrap);
			statusValue.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Claim.StateKey"));
			statusValue.SetValue(TaltetoLookupLabel.SectionKeyProperty, "OBJECTSTATE");
			statusValue.SetValue(TaltetoLookupLabel.SubTypeProperty, "CUSTCLAIM");
			content.Children.Add(CreateFieldGrid(new Thickness(8, 0, 8, 8), statusHeading, statusValue));

			// Created or submitted
			var createdHeading = new Label
			{
				Margin = new Thickness(8, 0),
				Style = (Style)GetResource("headings_field"),
				LineBreakMode = LineBreakMode.NoWrap,
				HorizontalOptions = LayoutOptions.Start
			};
			Grid.SetColumn(createdHeading, 0);
			createdHeading.SetBinding(Label.TextProperty, new Binding("Claim",
				converter: (IValueConverter)GetResource("ClaimToCreatedOrSubmittedDescriptionConverter"),
				converterParameter: GetResource("True")));
			var createdValue = CreateValueLabel<Label>(LineBreakMode.WordWrap);
			createdValue.SetBinding(Label.TextProperty, new Binding("Claim",
				converter: (IValueConverter)GetResource("ClaimToCreatedOrSubmittedDateTimeConverter")));
			content.Children.Add(CreateFieldGrid(new Thickness(8, 0, 8, 8), createdHeading, createdValue));

			// Product
			var productView = new ClaimProductView { Margin = new Thickness(0, 20, 0, 24) };
			productView.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));
			content.Children.Add(productView);

			// Type
			var typeHeading = CreateHeadingLabel("readclaim.overview.type.label", LineBreakMode.NoWrap);
			var typeValue = CreateValueLabel<TaltetoLookupLabel>(LineBreakMode.WordWrap);
			typeValue.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Claim.ClaimTypeId"));
			typeValue.SetValue(TaltetoLookupLabel.SectionKeyProperty, "CUSTCLAIMTYPE");
			typeValue.SetValue(TaltetoLookupLabel.SubTypeProperty, "");
			content.Children.Add(CreateFieldGrid(new Thickness(8, 0, 8, 8), typeHeading, typeValue));

			// Reason
			var reasonHeading = CreateHeadingLabel("readclaim.overview.reason.label", LineBreakMode.NoWrap);
			var reasonValue = CreateValueLabel<TaltetoLookupLabel>(LineBreakMode.WordWrap);
			reasonValue.SetBinding(TaltetoLookupLabel.KeyProperty, new Binding("Claim.ClaimReasonId"));
			reasonValue.SetValue(TaltetoLookupLabel.SectionKeyProperty, "CUSTCLAIMREASON");
			reasonValue.SetValue(TaltetoLookupLabel.SubTypeProperty, "");
			content.Children.Add(CreateFieldGrid(new Thickness(8, 0, 8, 8), reasonHeading, reasonValue));

			// Delivery
			var deliveryHeading = CreateHeadingLabel("readclaim.overview.delivery.label", LineBreakMode.WordWrap);
			var deliveryText = new FormattedString();
			var deliveryDateSpan = new Span();
			deliveryDateSpan.SetBinding(Span.TextProperty, new Binding("Claim.DeliveryDate", BindingMode.OneWay,
				(IValueConverter)GetResource("DateFormatConverter"), "d"));
			deliveryText.Spans.Add(deliveryDateSpan);
			deliveryText.Spans.Add(new Span { Text = " - " });
			var deliveryKeySpan = new Span();
			deliveryKeySpan.SetBinding(Span.TextProperty, new Binding("Claim.DeliveryKey", BindingMode.OneWay, stringFormat: "#{0}"));
			deliveryText.Spans.Add(deliveryKeySpan);
			var deliveryValue = new Label
			{
				Style = (Style)GetResource("field_value"),
				HorizontalTextAlignment = TextAlignment.End,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				FormattedText = deliveryText
			};
			var deliveryStack = new StackLayout
			{
				Margin = new Thickness(8, 0),
				Orientation = StackOrientation.Horizontal,
				Children = { deliveryValue }
			};
			Grid.SetColumn(deliveryStack, 1);
			var deliveryGrid = new Grid
			{
				Margin = new Thickness(8, 0, 8, 8),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			deliveryGrid.SetBinding(IsVisibleProperty, new Binding("Claim.HasDeliveryDate"));
			deliveryGrid.Children.Add(deliveryHeading);
			deliveryGrid.Children.Add(deliveryStack);
			content.Children.Add(deliveryGrid);

			// Quantity
			var quantityHeading = CreateHeadingLabel("readclaim.overview.quantity.label", LineBreakMode.NoWrap);
			var quantityValue = CreateValueLabel<Label>(LineBreakMode.WordWrap);
			quantityValue.SetBinding(Label.TextProperty, new Binding("Claim.Quantity",
				converter: (IValueConverter)GetResource("TextToUpperCaseConverter")));
			var quantityGrid = CreateFieldGrid(new Thickness(8, 0, 8, 8), quantityHeading, quantityValue);
			quantityGrid.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));
			content.Children.Add(quantityGrid);

			// Unit of measure
			var unitHeading = CreateHeadingLabel("readclaim.overview.unitofmeasure.label", LineBreakMode.NoWrap);
			var unitValue = CreateValueLabel<Label>(LineBreakMode.WordWrap);
			unitValue.SetBinding(Label.TextProperty, new Binding("Claim.UomKey",
				converter: (IValueConverter)GetResource("TextToUpperCaseConverter")));
			var unitGrid = CreateFieldGrid(new Thickness(8, 0, 8, 0), unitHeading, unitValue);
			unitGrid.SetBinding(IsVisibleProperty, new Binding("Claim.IsProductClaim"));
			content.Children.Add(unitGrid);

			content.Children.Add(new BoxView
			{
				BackgroundColor = (Color)GetResource("cool_gray_30"),
				Margin = new Thickness(8, 24),
				HeightRequest = 1d
			});

			// Specification groups
			var specificationGroups = new Repeater();
			specificationGroups.SetBinding(Repeater.ItemsSourceProperty, new Binding("Claim.SpecificationGroups"));
			specificationGroups.SetValue(Repeater.ItemTemplateProperty, new DataTemplate(CreateClaimSummaryCell));
			content.Children.Add(specificationGroups);

			// Change log
			var changeLogHeaderGrid = new Grid
			{
				Margin = new Thickness(16, 0, 16, 24),
				BackgroundColor = (Color)GetResource("white")
			};
			changeLogHeaderGrid.SetBinding(IsVisibleProperty, new Binding("ShowChangeLog"));
			var changeLogTitle = new Label
			{
				Margin = new Thickness(16, 0),
				LineBreakMode = LineBreakMode.TailTruncation,
				Text = Translate("generic.changelog.title.label", false),
				Style = (Style)GetResource("list_group_heading"),
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center
			};
			changeLogHeaderGrid.Children.Add(changeLogTitle);
			content.Children.Add(changeLogHeaderGrid);

			var changeLogList = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 24),
				Orientation = StackOrientation.Vertical
			};
			changeLogList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ChangeLog"));
			changeLogList.SetBinding(IsVisibleProperty, new Binding("ShowChangeLog"));
			BindableLayout.SetItemTemplate(changeLogList, new DataTemplate(CreateStatusChangeLogItem));
			content.Children.Add(changeLogList);

			var changeLogLoading = new ActivityIndicator
			{
				Margin = new Thickness(0, 0, 0, 24),
				Color = (Color)GetResource("fresh_green"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start
			};
			changeLogLoading.SetBinding(IsVisibleProperty, new Binding("IsLoadingChangeLog"));
			changeLogLoading.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoadingChangeLog"));
			content.Children.Add(changeLogLoading);

			var scrollView = new ScrollView
			{
				Padding = new Thickness(0, 0, 0, 32),
				Content = content
			};
			Grid.SetRow(scrollView, 0);

			var noCachedDataOverlay = new NoCachedDataOverlay();
			noCachedDataOverlay.SetBinding(IsVisibleProperty, new Binding("HasCachedData",
				converter: (IValueConverter)GetResource("NegateBooleanConverter")));

			var rootGrid = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			rootGrid.Children.Add(scrollView);
			rootGrid.Children.Add(noCachedDataOverlay);

			var appFrame = new AppFrame
			{
				BackgroundColor = (Color)GetResource("white"),
				Title = Translate("readclaim.page.title.label", true)
			};
			appFrame.SetValue(AppFrame.TitleBarModeProperty, TitleBarMode.Light);
			appFrame.SetValue(AppFrame.ShowBackButtonProperty, true);
			appFrame.SetValue(AppFrame.ShowTitleBarShadowProperty, true);
			appFrame.SetValue(AppFrame.ContentProperty, rootGrid);

			Content = appFrame;
		}

		/// <summary>
		/// The text is translated once, upper-cased, when the page is built, so it does not follow
		/// a later language change.
		/// </summary>
		private Label CreateHeadingLabel(string translationKey, LineBreakMode lineBreakMode)
		{
			var label = new Label
			{
				Margin = new Thickness(8, 0),
				Style = (Style)GetResource("headings_field"),
				LineBreakMode = lineBreakMode,
				HorizontalOptions = LayoutOptions.Start,
				Text = Translate(translationKey, true)
			};
			Grid.SetColumn(label, 0);
			return label;
		}

		/// <summary>
		/// The generic parameter lets one styling recipe produce either a plain Label or a lookup
		/// label subclass. The new() constraint is what allows it to be constructed here.
		/// </summary>
		private T CreateValueLabel<T>(LineBreakMode lineBreakMode) where T : Label, new()
		{
			var label = new T
			{
				Margin = new Thickness(8, 0),
				Style = (Style)GetResource("field_value"),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				LineBreakMode = lineBreakMode
			};
			Grid.SetColumn(label, 1);
			return label;
		}

		/// <summary>
		/// The heading goes in the auto-sized first column and the value in the star column,
		/// matching the columns the label helpers assign.
		/// </summary>
		private static Grid CreateFieldGrid(Thickness margin, View heading, View value)
		{
			var grid = new Grid
			{
				Margin = margin,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			grid.Children.Add(heading);
			grid.Children.Add(value);
			return grid;
		}

		/// <summary>
		/// ProvideValue is called with a null service provider, so the extension has to resolve the
		/// text from the key alone.
		/// </summary>
		private static string Translate(string key, bool convertToUpperCase)
		{
			var extension = new TranslateExtension { Text = key };
			if (convertToUpperCase)
			{
				extension.ConvertToUpperCase = true;
			}
			// The direct cast throws if the extension returns a value that is not a string.
			return (string)((IMarkupExtension)extension).ProvideValue(null);
		}

		/// <summary>
		/// Checks this page's own dictionary first, then falls back to the application resources; a
		/// key missing from both throws from the application dictionary indexer.
		/// </summary>
		private object GetResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			return Application.Current.Resources[key];
		}
	}
}
