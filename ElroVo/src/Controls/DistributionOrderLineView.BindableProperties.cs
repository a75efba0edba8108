/*
 * Registers the bindable properties of DistributionOrderLineView, so a page can bind commands,
 * flags and a quantity onto the control. Six properties hold Command objects, three hold booleans
 * and one holds an int. Every one defaults to two-way binding, so values set inside the control
 * flow back to the bound source. Each registration takes nameof of a CLR property of the same
 * name, which is how the binding system pairs the field with its wrapper.
 */
using Xamarin.Forms;

using Talteto.Shared.ViewModels;
using Talteto.Shared.Converters;

namespace ElroVo.Controls
{
    public partial class DistributionOrderLineView : ContentView
    {
        /// <summary>
        /// Command properties start null, so the control has nothing to run until a command is
        /// bound.
        /// </summary>
        public static BindableProperty ManualChangeCommandProperty = BindableProperty.Create(
          nameof(ManualChangeCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty UpdateQuantityCommandProperty = BindableProperty.Create(
          nameof(UpdateQuantityCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty AddQuantityCommandProperty = BindableProperty.Create(
          nameof(AddQuantityCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty RemoveQuantityCommandProperty = BindableProperty.Create(
          nameof(RemoveQuantityCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty ToggleOverlayCommandProperty = BindableProperty.Create(
          nameof(ToggleOverlayCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(
          nameof(ItemSelectedCommand),
          typeof(Command),
          typeof(DistributionOrderLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Only this property registers a change callback, so only a change to ShowOverlay runs
        /// code inside the control.
        /// </summary>
        public static BindableProperty ShowOverlayProperty = BindableProperty.Create(
          nameof(ShowOverlay),
          typeof(bool),
          typeof(DistributionOrderLineView),
          defaultValue: false,
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnShowOverlayChanged);

        /// <summary>
        /// CanBeOrdered and ShowAmount both default to true and stay on until a binding sets them
        /// false.
        /// </summary>
        public static BindableProperty CanBeOrderedProperty = BindableProperty.Create(
         nameof(CanBeOrdered),
         typeof(bool),
         typeof(DistributionOrderLineView),
         defaultValue: true,
         defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty ShowAmountProperty = BindableProperty.Create(
         nameof(ShowAmount),
         typeof(bool),
         typeof(DistributionOrderLineView),
         defaultValue: true,
         defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Quantity starts at zero, and two-way mode lets a change made inside the control reach
        /// the bound source.
        /// </summary>
        public static BindableProperty QuantityProperty = BindableProperty.Create(
          nameof(Quantity),
          typeof(int),
          typeof(DistributionOrderLineView),
          defaultValue: 0,
          defaultBindingMode: BindingMode.TwoWay);
    }
}
