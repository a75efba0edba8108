using Talteto.Shared.Behaviors;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemPicker : ContentView
    {

        public ItemPicker()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each item must expose a Value property, which the row template shows as the label text.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
           BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemPicker), null);

        public static readonly BindableProperty ItemSelectedProperty =
            BindableProperty.Create(nameof(ItemSelected), typeof(ICommand), typeof(ItemPicker), null, BindingMode.OneWay);

        public ICommand ItemSelected
        {
            get => (ICommand)GetValue(ItemSelectedProperty);
            set
            {
                if (Equals(ItemSelected, value))
                    return;

                SetValue(ItemSelectedProperty, value);
                OnPropertyChanged(nameof(ItemSelected));
            }
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set
            {
                if (Equals(ItemsSource, value))
                    return;

                SetValue(ItemsSourceProperty, value);
                OnPropertyChanged(nameof(ItemsSource));
            }
        }


        /// <summary>
        /// Default mode is OneWay, so a page binding only pushes a selection in; the inner ListView
        /// writes taps back here (one way: it clears its selection on every pick, so a value pushed
        /// into it would bounce back and forth), and a page that wants them must bind with Mode=TwoWay.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ItemPicker), null, BindingMode.OneWay);

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            // XAML bindings call SetValue directly and skip this setter, so the equality check
            // only guards assignments from code.
            set
            {
                if (Equals(SelectedItem, value))
                    return;

                SetValue(SelectedItemProperty, value);
                OnPropertyChanged(nameof(SelectedItem));
            }
        }
    }
}
