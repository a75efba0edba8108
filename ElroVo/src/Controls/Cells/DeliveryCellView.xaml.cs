/*
 * A Xamarin.Forms content view that loads its layout from XAML and exposes ParentContext, a
 * one-way bindable property that can hold any object.
 */
using Xamarin.Forms;

namespace ElroVo.Controls.Cells
{
    public partial class DeliveryCellView : ContentView
    {
        public static readonly BindableProperty ParentContextProperty = BindableProperty.Create(propertyName: nameof(ParentContext),
                                                                                                returnType: typeof(object),
                                                                                                declaringType: typeof(DeliveryCellView),
                                                                                                defaultValue: default(object),
                                                                                                defaultBindingMode: BindingMode.OneWay,
                                                                                                propertyChanged: OnParentContextPropertyChanged);
        public object ParentContext
        {
            get
            {
                return GetValue(ParentContextProperty);
            }
            set
            {
                // Returning early when the stored value already equals the new one skips SetValue
                // and the extra notification, which also ends the re-assignment made from the
                // change callback.
                if (object.Equals(ParentContext, value))
                {
                    return;
                }

                SetValue(ParentContextProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnParentContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This is a reference comparison, and null values are ignored. The assignment below
            // passes through the setter, finds newValue already stored, and returns early.
            if (newValue != oldValue && newValue != null)
            {
                (bindable as DeliveryCellView).ParentContext = newValue;
            }
        }

        public DeliveryCellView()
        {
            InitializeComponent();
        }
    }
}
