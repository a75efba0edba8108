/*
 * A Xamarin.Forms view whose layout comes from compiled XAML, exposing a bindable command so a
 * containing page can supply what runs when a delivery line is selected.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Deliveries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryLineHistoryClaimView : ContentView
    {
        /// <summary>
        /// The default is null and binding is one-way, with no validation or change callbacks.
        /// </summary>
        public static readonly BindableProperty DeliveryLineSelectedCommandProperty =
         BindableProperty.Create("DeliveryLineSelectedCommand",
             typeof(System.Windows.Input.ICommand),
             typeof(DeliveryLineView),
             null,
             BindingMode.OneWay,
             null, null, null, null, null);
        public System.Windows.Input.ICommand DeliveryLineSelectedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(DeliveryLineSelectedCommandProperty);
            set
            {
                // Assigning an equal command returns early, so no redundant PropertyChanged is
                // raised.
                if (Object.Equals(DeliveryLineSelectedCommand, value))
                {
                    return;
                }

                SetValue(DeliveryLineSelectedCommandProperty, value);
                OnPropertyChanged(nameof(DeliveryLineSelectedCommand));
            }
        }
        public DeliveryLineHistoryClaimView()
        {
            // This builds the XAML-defined children, so they exist only after this call.
            InitializeComponent();
        }
    }
}
