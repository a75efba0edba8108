/*
 * Lays out a search field, a filter button and a count label in one row, each bound to a bindable
 * property of this control. A page binds to the control's properties instead of the inner views.
 * Every inner binding takes this control as its source, so the binding context the page sets does
 * not redirect them.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// The search bar over a list: a text field bound to SearchText and, when HasFilter, a filter
    /// button that runs OpenFilterCommand and shows FilterCount when ShowFilterCount.
    /// </summary>
    public class TaltetoSearchFilter : ContentView
    {
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(TaltetoSearchFilter), null, BindingMode.TwoWay);
        /// <summary>
        /// By default the filter button is shown and the count is hidden. Once ShowFilterCount is
        /// true, FilterCount appears as its bare number, 0 included.
        /// </summary>
        public static readonly BindableProperty HasFilterProperty = BindableProperty.Create(nameof(HasFilter), typeof(bool), typeof(TaltetoSearchFilter), true);
        public static readonly BindableProperty FilterCountProperty = BindableProperty.Create(nameof(FilterCount), typeof(int), typeof(TaltetoSearchFilter), 0);
        public static readonly BindableProperty ShowFilterCountProperty = BindableProperty.Create(nameof(ShowFilterCount), typeof(bool), typeof(TaltetoSearchFilter), false);
        public static readonly BindableProperty OpenFilterCommandProperty = BindableProperty.Create(nameof(OpenFilterCommand), typeof(ICommand), typeof(TaltetoSearchFilter));

        public string SearchText { get => (string)GetValue(SearchTextProperty); set => SetValue(SearchTextProperty, value); }
        public bool HasFilter { get => (bool)GetValue(HasFilterProperty); set => SetValue(HasFilterProperty, value); }
        public int FilterCount { get => (int)GetValue(FilterCountProperty); set => SetValue(FilterCountProperty, value); }
        public bool ShowFilterCount { get => (bool)GetValue(ShowFilterCountProperty); set => SetValue(ShowFilterCountProperty, value); }
        public ICommand OpenFilterCommand { get => (ICommand)GetValue(OpenFilterCommandProperty); set => SetValue(OpenFilterCommandProperty, value); }

        public TaltetoSearchFilter()
        {
            var entry = new Entry { Placeholder = "Search", HorizontalOptions = LayoutOptions.FillAndExpand };
            // Two-way on both ends: typing updates SearchText, which is itself two-way by default,
            // so a bound page sees every keystroke. A value set from the page also fills the
            // field.
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(SearchText), BindingMode.TwoWay, source: this));

            var filterButton = new Button { Text = "Filter" };
            // With no command bound, the button does nothing on tap; a bound command's CanExecute
            // also enables or disables the button.
            filterButton.SetBinding(Button.CommandProperty, new Binding(nameof(OpenFilterCommand), source: this));
            filterButton.SetBinding(IsVisibleProperty, new Binding(nameof(HasFilter), source: this));

            var count = new Label { VerticalTextAlignment = TextAlignment.Center };
            count.SetBinding(Label.TextProperty, new Binding(nameof(FilterCount), source: this));
            count.SetBinding(IsVisibleProperty, new Binding(nameof(ShowFilterCount), source: this));

            Padding = new Thickness(16, 8);
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { entry, filterButton, count } };
        }
    }
}
