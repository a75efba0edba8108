/*
 * A Xamarin.Forms view, built from its XAML, that exposes two command properties a parent can bind
 * so that the view can trigger delivery-line selection and quantity changes. Each command is
 * stored in a static BindableProperty with a null default and two-way binding, and each setter
 * stores the value and raises change notification only when the value differs.
 */
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.Controls.Cells.Deliveries
{
    public partial class DeliveryLineClaimDoneView : ContentView
    {
        /// <summary>
        /// The registered name matches the CLR property, so XAML bindings resolve to this
        /// BindableProperty.
        /// </summary>
        public static readonly BindableProperty DeliveryLineSelectedCommandProperty =
            BindableProperty.Create("DeliveryLineSelectedCommand", typeof(ICommand), typeof(DeliveryLineClaimDoneView), null, BindingMode.TwoWay);
        public ICommand DeliveryLineSelectedCommand
        {
            get { return (ICommand)GetValue(DeliveryLineSelectedCommandProperty); }
            set
            {
                // Assigning the same command again returns early, so no extra change notification
                // is raised.
                if (Equals(DeliveryLineSelectedCommand, value))
                    return;

                SetValue(DeliveryLineSelectedCommandProperty, value);
                OnPropertyChanged("DeliveryLineSelectedCommand");
            }
        }

        public static readonly BindableProperty ChangeQuantityCommandProperty =
            BindableProperty.Create("ChangeQuantityCommand", typeof(ICommand), typeof(DeliveryLineClaimDoneView), null, BindingMode.TwoWay);
        public ICommand ChangeQuantityCommand
        {
            get { return (ICommand)GetValue(ChangeQuantityCommandProperty); }
            set
            {
                if (Equals(ChangeQuantityCommand, value))
                    return;

                SetValue(ChangeQuantityCommandProperty, value);
                OnPropertyChanged("ChangeQuantityCommand");
            }
        }

		/// <summary>
		/// Loads the XAML layout, so the view's child elements exist once construction finishes.
		/// </summary>
		public DeliveryLineClaimDoneView() => InitializeComponent();
	}
}
