/*
 * Declares a Xamarin.Forms view with two ICommand properties, each backed by a BindableProperty,
 * so a containing page or cell can bind handlers for selection and quantity changes; the layout
 * comes from the XAML loaded in the constructor.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.Controls.Cells.Deliveries
{
    public partial class DeliveryLineView : ContentView
    {
        public ICommand DeliveryLineSelectedCommand
        {
            get { return (ICommand) GetValue(DeliveryLineSelectedCommandProperty); }
            set
            {
                // Skips the store and the notification when the same command is assigned again;
                // bindings write through SetValue directly, so this check runs only for
                // assignments in code.
                if (Equals(DeliveryLineSelectedCommand, value)) return;
                SetValue(DeliveryLineSelectedCommandProperty, value);
                OnPropertyChanged(nameof(DeliveryLineSelectedCommand));
            }
        }

        public ICommand ChangeQuantityCommand
        {
            get { return (ICommand) GetValue(ChangeQuantityCommandProperty); }
            set
            {
                if (Equals(ChangeQuantityCommand, value)) return;
                SetValue(ChangeQuantityCommandProperty, value);
                OnPropertyChanged(nameof(ChangeQuantityCommand));
            }
        }

        /// <summary>
        /// Registered without a default value, so the command stays null until assigned or bound.
        /// </summary>
        public static readonly BindableProperty DeliveryLineSelectedCommandProperty =
            BindableProperty.Create(nameof(DeliveryLineSelectedCommand), typeof(ICommand), typeof(DeliveryLineView));

        public static readonly BindableProperty ChangeQuantityCommandProperty =
            BindableProperty.Create(nameof(ChangeQuantityCommand), typeof(ICommand), typeof(DeliveryLineView));

        public DeliveryLineView()
        {
            // Builds the XAML-defined layout; named elements are unusable before this call.
            InitializeComponent();
        }
    }
}
