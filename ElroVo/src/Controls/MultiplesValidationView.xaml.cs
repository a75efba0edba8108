using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class MultiplesValidationView : ContentView
    {
        /// <summary>
        /// The quantity the "reset to" choice hands to ManualChangeCorrectionCommand; each page binds the one its
        /// PreviousQty shows.
        /// </summary>
        public static readonly BindableProperty PreviousQuantityProperty = BindableProperty.Create(nameof(PreviousQuantity), typeof(int), typeof(MultiplesValidationView), default(int));

        public int PreviousQuantity
        {
            get => (int)GetValue(PreviousQuantityProperty);
            set => SetValue(PreviousQuantityProperty, value);
        }

        public MultiplesValidationView()
        {
            InitializeComponent();
        }
    }
}
