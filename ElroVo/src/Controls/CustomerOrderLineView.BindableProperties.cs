/*
 * Registers the bindable properties of the order-line view: six command slots, an overlay flag
 * with a change callback, two visibility flags and an integer quantity. Every property is created
 * with TwoWay as its default binding mode, so changes made inside the view flow back to the bound
 * source without the binding having to ask for it.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    public partial class CustomerOrderLineView : ContentView
    {
        #region BindableProperties

        /// <summary>
        /// Each command property starts as null, so the view has no action until a binding or
        /// caller supplies a Command.
        /// </summary>
        public static BindableProperty ManualChangeCommandProperty = BindableProperty.Create(nameof(ManualChangeCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        public static BindableProperty UpdateQuantityCommandProperty = BindableProperty.Create(nameof(UpdateQuantityCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        public static BindableProperty AddQuantityCommandProperty = BindableProperty.Create(nameof(AddQuantityCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        public static BindableProperty RemoveQuantityCommandProperty = BindableProperty.Create(nameof(RemoveQuantityCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        public static BindableProperty ToggleOverlayCommandProperty = BindableProperty.Create(nameof(ToggleOverlayCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        public static BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(nameof(ItemSelectedCommand), typeof(Command), typeof(CustomerOrderLineView), null, BindingMode.TwoWay);
        /// <summary>
        /// Xamarin.Forms calls OnShowOverlayChanged only when the stored value actually changes.
        /// Setting false again on the default false does not trigger it.
        /// </summary>
        public static BindableProperty ShowOverlayProperty = BindableProperty.Create(nameof(ShowOverlay), typeof(bool), typeof(CustomerOrderLineView), false, BindingMode.TwoWay, propertyChanged: OnShowOverlayChanged);
        /// <summary>
        /// Defaults to true, so a line can be ordered unless a binding sets it otherwise.
        /// </summary>
        public static BindableProperty CanBeOrderedProperty = BindableProperty.Create(nameof(CanBeOrdered), typeof(bool), typeof(CustomerOrderLineView), defaultValue: true, defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty ShowAmountProperty = BindableProperty.Create(nameof(ShowAmount), typeof(bool), typeof(CustomerOrderLineView), true, BindingMode.TwoWay);
        /// <summary>
        /// No validateValue or coerceValue is registered, so any int, including a negative one, is
        /// stored as given, starting from 0.
        /// </summary>
        public static BindableProperty QuantityProperty = BindableProperty.Create(nameof(Quantity), typeof(int), typeof(CustomerOrderLineView), 0, BindingMode.TwoWay);

        #endregion BindableProperties
    }
}
