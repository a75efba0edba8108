/*
 * Hosts a XAML-defined view and exposes a bindable command property that a parent can fill through
 * a binding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Deliveries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryLineHistoryView : ContentView
    {
        #region Properties

        /// <summary>
        /// Defaults to null and binds two-way unless a binding says otherwise; bindings write
        /// through SetValue on this field, not through the wrapper property below.
        /// </summary>
        public static readonly BindableProperty DeliveryLineSelectedCommandProperty = BindableProperty.Create(nameof(DeliveryLineSelectedCommand), typeof(System.Windows.Input.ICommand), typeof(DeliveryLineView), null, BindingMode.TwoWay);

        public System.Windows.Input.ICommand DeliveryLineSelectedCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(DeliveryLineSelectedCommandProperty);
            }
            set
            {
                // Skips storing and notifying when code reassigns the same command.
                if (Equals(DeliveryLineSelectedCommand, value))
                    return;
                SetValue(DeliveryLineSelectedCommandProperty, value);
                OnPropertyChanged(nameof(DeliveryLineSelectedCommand));
            }
        }

        #endregion

        public DeliveryLineHistoryView()
        {
            // Loads the compiled XAML layout; named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
