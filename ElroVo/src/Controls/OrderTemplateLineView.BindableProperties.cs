/*
 * Declares the bindable properties of OrderTemplateLineView, so that a page or template can bind
 * commands, flags and a quantity to each order line through Xamarin.Forms data binding. Each field
 * registers one property with BindableProperty.Create. Its name comes from nameof, so the
 * registered name stays tied to the matching CLR property. Every property here uses TwoWay
 * binding, so a value changed on the view is written back to the bound source as well as read from
 * it.
 */
using Xamarin.Forms;

namespace ElroVo.Controls
{
	public partial class OrderTemplateLineView : StackLayout
	{
        /// <summary>
        /// The seven command properties, this one included, are typed as Command and default to
        /// null, so each stays empty until a binding or setter supplies a command.
        /// </summary>
        public static BindableProperty ManualChangeCommandProperty = BindableProperty.Create(
            propertyName: nameof(ManualChangeCommand),
            returnType: typeof(Command),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay
            );
        public static BindableProperty UpdateQuantityCommandProperty = BindableProperty.Create(
            propertyName: nameof(UpdateQuantityCommand),
            returnType: typeof(Command),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay
            );
        /// <summary>
        /// Add and remove quantity are registered as separate commands, so increment and decrement
        /// can be bound to different handlers.
        /// </summary>
        public static BindableProperty AddQuantityCommandProperty = BindableProperty.Create(
            propertyName: nameof(AddQuantityCommand), 
            returnType: typeof(Command), 
            declaringType: typeof(OrderTemplateLineView), 
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay
            );
        public static BindableProperty RemoveQuantityCommandProperty = BindableProperty.Create(
            propertyName: nameof(RemoveQuantityCommand),
            returnType: typeof(Command),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay
            );
        public static BindableProperty ToggleOverlayCommandProperty = BindableProperty.Create(
          propertyName: nameof(ToggleOverlayCommand),
          returnType: typeof(Command),
          declaringType: typeof(OrderTemplateLineView),
          defaultValue: null,
          defaultBindingMode: BindingMode.TwoWay
          );
        public static BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(
            propertyName: nameof(ItemSelectedCommand),
            returnType: typeof(Command),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay
            );
        public static BindableProperty RemoveFromBasketCommandProperty = BindableProperty.Create(
           propertyName: nameof(RemoveFromBasketCommand),
           returnType: typeof(Command),
           declaringType: typeof(OrderTemplateLineView),
           defaultValue: null,
           defaultBindingMode: BindingMode.TwoWay
           );
        /// <summary>
        /// Xamarin.Forms calls OnShowOverlayChanged with the old and new values whenever this value
        /// changes; with a false default, no call happens until the value first becomes true.
        /// </summary>
        public static BindableProperty ShowOverlayProperty = BindableProperty.Create(
            propertyName: nameof(ShowOverlay),
            returnType: typeof(bool),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnShowOverlayChanged
            );
        /// <summary>
        /// Defaults to true, so a line counts as orderable unless a binding sets it to false;
        /// ShowAmount below follows the same rule.
        /// </summary>
        public static BindableProperty CanBeOrderedProperty = BindableProperty.Create(
            propertyName: nameof(CanBeOrdered),
            returnType: typeof(bool),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay
            );
        public static BindableProperty ShowAmountProperty = BindableProperty.Create(
            propertyName: nameof(ShowAmount),
            returnType: typeof(bool),
            declaringType: typeof(OrderTemplateLineView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay
            );
        /// <summary>
        /// An int starting at 0, so a new line shows no quantity; TwoWay mode copies changes made
        /// here back to the source.
        /// </summary>
        public static BindableProperty QuantityProperty = BindableProperty.Create(
            propertyName: nameof(Quantity),
            returnType: typeof(int),
            declaringType: typeof(OrderTemplateLineView), 
            defaultValue: 0,
            defaultBindingMode: BindingMode.TwoWay
            );
    }
}
