/*
 * Builds the view tree for one multi-day event cell in code and returns it. The tree is a tappable
 * 40-high grid that holds a bordered PancakeView, whose inner grid layers an SVG background, a
 * header with a description and a date range, and a 4-high coloured strip. Every binding without a
 * source reads the cell item's binding context. Resource keys are looked up through FindResource,
 * and the "eventsPage" and "calendar" elements through FindReference. Both search parentValues, so
 * it must be assigned before LoadDataTemplate runs, because each lookup loops over it.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ElroVo.Pages.Restaurant
{
    public partial class EventsPage : global::Talteto.Shared.Pages.BasePage
    {
        private sealed partial class di
        {
            /// <summary>
            /// The elements whose resources and name scopes the template looks in, nearest first.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var rootGrid = new Grid();
                // Each cell gets its own name scope, so registering "svgImage" in one cell does
                // not clash with the same name in other cells.
                var nameScope = new NameScope();
                NameScope.SetNameScope(rootGrid, nameScope);

                var svgImage = new SvgCachedImage();
                ((INameScope)nameScope).RegisterName("svgImage", svgImage);
                // The name is copied into StyleId only when no StyleId has been set.
                if (svgImage.StyleId == null)
                {
                    svgImage.StyleId = "svgImage";
                }

                rootGrid.HeightRequest = 40d;
                rootGrid.Margin = new Thickness(0d, 0d, 0d, 12d);

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The command comes from the page's BindingContext, not from the item. The new
                // scope holds only "svgImage", so "eventsPage" is always found through a parent's
                // scope.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.SelectDayEventCommand", source: FindReference(nameScope, "eventsPage")));
                // The "." path passes the whole event item as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                rootGrid.GestureRecognizers.Add(tapGestureRecognizer);

                var eventFrame = new global::Xamarin.Forms.PancakeView.PancakeView();
                // The border and the strip below both use EventColorConverter on Type, so they
                // show the same colour.
                eventFrame.SetBinding(global::Xamarin.Forms.PancakeView.PancakeView.BorderColorProperty,
                    new Binding("Type", converter: (IValueConverter)FindResource("EventColorConverter")));
                eventFrame.SetValue(global::Xamarin.Forms.PancakeView.PancakeView.BorderThicknessProperty, 1f);
                // The corner radius and the margin both come from Dates, with the calendar element
                // as the converter parameter.
                eventFrame.SetBinding(global::Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty,
                    new Binding("Dates",
                        converter: (IValueConverter)FindResource("EventMultidaysCornerRadiusConverter"),
                        converterParameter: FindReference(nameScope, "calendar")));
                eventFrame.SetBinding(View.MarginProperty,
                    new Binding("Dates",
                        converter: (IValueConverter)FindResource("EventLocalDateConverter"),
                        converterParameter: FindReference(nameScope, "calendar")));

                var contentGrid = new Grid();
                // The star row takes the cell height minus the fixed 4-unit row that holds the
                // strip.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Star) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4d) });

                svgImage.SetValue(global::FFImageLoading.Forms.CachedImage.SourceProperty,
                    new global::FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://ElroVo.Resources.event_background.svg"));
                // The background is visible only when LocalEventStateConverter returns true for
                // the item with the parameter "NEW".
                svgImage.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(".",
                        converter: (IValueConverter)FindResource("LocalEventStateConverter"),
                        converterParameter: "NEW"));
                svgImage.VerticalOptions = LayoutOptions.FillAndExpand;
                svgImage.HorizontalOptions = LayoutOptions.FillAndExpand;
                // The background spans both rows, so it also sits behind the strip, which is added
                // later and draws on top of it.
                Grid.SetRowSpan(svgImage, 2);
                svgImage.Aspect = Aspect.AspectFill;
                contentGrid.Children.Add(svgImage);

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(16d, 8d)
                };

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("ShortDescription"));
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                descriptionLabel.VerticalTextAlignment = TextAlignment.Center;
                descriptionLabel.Style = (Style)FindResource("body_dark");
                // The cast unboxes the resource, so "navy" must be found: a null result throws
                // here, unlike the converter casts.
                descriptionLabel.TextColor = (Color)FindResource("navy");
                headerLayout.Children.Add(descriptionLabel);

                var datesLabel = new Label();
                // The date range is hidden when Dates.AllDay is true.
                datesLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Dates.AllDay", converter: (IValueConverter)FindResource("NegateBooleanConverter")));
                datesLabel.LineBreakMode = LineBreakMode.TailTruncation;
                datesLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                datesLabel.Margin = new Thickness(8d, 0d, 0d, 0d);
                datesLabel.VerticalTextAlignment = TextAlignment.Center;
                datesLabel.Style = (Style)FindResource("headings_subtitle");
                datesLabel.TextColor = (Color)FindResource("dark_gray");

                // The label text is "start - end", and each date is formatted by
                // DateFormatConverter with the parameter "M".
                var datesText = new FormattedString();
                var startSpan = new Span();
                startSpan.SetBinding(Span.TextProperty,
                    new Binding("Dates.StartDate",
                        converter: (IValueConverter)FindResource("DateFormatConverter"),
                        converterParameter: "M"));
                datesText.Spans.Add(startSpan);
                var separatorSpan = new Span { Text = " - " };
                datesText.Spans.Add(separatorSpan);
                var endSpan = new Span();
                endSpan.SetBinding(Span.TextProperty,
                    new Binding("Dates.EndDate",
                        converter: (IValueConverter)FindResource("DateFormatConverter"),
                        converterParameter: "M"));
                datesText.Spans.Add(endSpan);
                datesLabel.FormattedText = datesText;
                headerLayout.Children.Add(datesLabel);
                // No row is set on the header, so it stays in row 0 above the strip.
                contentGrid.Children.Add(headerLayout);

                var eventStrip = new BoxView();
                eventStrip.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("Type", converter: (IValueConverter)FindResource("EventColorConverter")));
                Grid.SetRow(eventStrip, 1);
                contentGrid.Children.Add(eventStrip);

                eventFrame.Content = contentGrid;
                rootGrid.Children.Add(eventFrame);
                return rootGrid;
            }

            /// <summary>
            /// Searches parentValues in order, nearest first, and then the application resources.
            /// It returns the first match or null. Parents that are not VisualElements are skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                {
                    return applicationValue;
                }

                return null;
            }

            /// <summary>
            /// Tries the given scope first and then each parent's own name scope in order. A parent
            /// with no scope is passed over, and null is returned when no scope knows the name.
            /// </summary>
            private object FindReference(INameScope scope, string name)
            {
                var value = scope.FindByName(name);
                if (value != null)
                {
                    return value;
                }

                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        var parentScope = NameScope.GetNameScope(bindable);
                        value = parentScope?.FindByName(name);
                        if (value != null)
                        {
                            return value;
                        }
                    }
                }

                return null;
            }
        }
    }
}
