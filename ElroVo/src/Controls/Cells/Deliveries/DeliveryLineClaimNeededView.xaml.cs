/*
 * Displays one delivery line that may need a claim, as a Xamarin.Forms view. The line comes from
 * the binding context and is kept privately. Three command properties are set from outside through
 * bindings, and IsClaimable, IsAdded and IsRemoved are read from the current line. Assigning a
 * different line raises change notifications for those flags. IsClaimable also requires the
 * delivery-claim permission, which is looked up lazily from the app container.
 */
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Deliveries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryLineClaimNeededView : ContentView
    {
        /// <summary>
        /// Stays null until CanUseDeliveryClaim is first read, then is cached for later reads.
        /// </summary>
        private Talteto.Shared.Services.Interfaces.IPermissionService _permissionService;

        #region Commands

        public static readonly BindableProperty StartClaimCommandProperty = BindableProperty.Create(
            "StartClaimCommand", typeof(System.Windows.Input.ICommand), typeof(DeliveryLineClaimNeededView), default(System.Windows.Input.ICommand), BindingMode.OneWay, null, null, null, null);

        public System.Windows.Input.ICommand StartClaimCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)this.GetValue(StartClaimCommandProperty);
            }

            set
            {
                // An equal command is ignored, so assigning the same instance again sets nothing
                // and raises no extra notification.
                if (object.Equals(this.StartClaimCommand, value))
                    return;

                this.SetValue(StartClaimCommandProperty, value);
                this.OnPropertyChanged();
            }
        }

        public static readonly BindableProperty DeliveryLineSelectedCommandProperty = BindableProperty.Create(
"DeliveryLineSelectedCommand", typeof(System.Windows.Input.ICommand), typeof(DeliveryLineClaimNeededView), default(System.Windows.Input.ICommand), BindingMode.OneWay, null, null, null, null);

        public System.Windows.Input.ICommand DeliveryLineSelectedCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)this.GetValue(DeliveryLineSelectedCommandProperty);
            }

            set
            {
                if (object.Equals(this.DeliveryLineSelectedCommand, value))
                    return;

                this.SetValue(DeliveryLineSelectedCommandProperty, value);
                this.OnPropertyChanged();
            }
        }

        public static readonly BindableProperty ChangeQuantityCommandProperty = BindableProperty.Create(
"ChangeQuantityCommand", typeof(System.Windows.Input.ICommand), typeof(DeliveryLineClaimNeededView), default(System.Windows.Input.ICommand), BindingMode.OneWay, null, null, null, null);

        public System.Windows.Input.ICommand ChangeQuantityCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)this.GetValue(ChangeQuantityCommandProperty);
            }

            set
            {
                if (object.Equals(this.ChangeQuantityCommand, value))
                    return;

                this.SetValue(ChangeQuantityCommandProperty, value);
                this.OnPropertyChanged();
            }
        }

        #endregion

        private DeliveryLine _deliveryLine;
        /// <summary>
        /// Private, so bindings use the derived flags rather than the line itself. The flags have
        /// no backing fields of their own, which is why the setter raises their names explicitly
        /// when the line changes.
        /// </summary>
        private DeliveryLine DeliveryLine
        {
            get
            {
                return _deliveryLine;
            }
            set
            {
                if (object.Equals(_deliveryLine, value))
                    return;

                _deliveryLine = value;
                this.OnPropertyChanged("IsClaimable");
                this.OnPropertyChanged("IsAdded");
                this.OnPropertyChanged("IsRemoved");
                this.OnPropertyChanged();
            }
        }

        public bool CanUseDeliveryClaim
        {
            get
            {
                // If the container returns null, resolution is tried again on the next read.
                if (_permissionService == null)
                    _permissionService = AppContainer.Resolve<Talteto.Shared.Services.Interfaces.IPermissionService>();
                
                // A null service falls through to false, so the view behaves as if the permission
                // is missing.
                return _permissionService?.HasPermission(TaltetoPermissionLists.DeliveryClaimPermissions) ?? false;
            }
        }

        public bool IsClaimable
        {
            get
            {
                // A null line makes the left side null, and null == true is false, so no line
                // means not claimable.
                return DeliveryLine?.NeedsClaim == true && this.CanUseDeliveryClaim;
            }
        }

        public bool IsAdded
        {
            get
            {
                // The null check makes a missing line report false instead of throwing.
                return DeliveryLine != null && DeliveryLine.IsAdded;
            }
        }

        public bool IsRemoved
        {
            get
            {
                return DeliveryLine != null && DeliveryLine.IsRemoved;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context gives a null line, so all three flags become false. A context that is
            // not a DeliveryLine makes this direct cast throw InvalidCastException.
            this.DeliveryLine = (DeliveryLine)this.BindingContext;
        }

        public DeliveryLineClaimNeededView()
        {
            InitializeComponent();
        }
    }
}
