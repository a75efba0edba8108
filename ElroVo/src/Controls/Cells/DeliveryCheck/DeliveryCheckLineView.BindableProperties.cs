/*
 * Declares bindable properties on this partial view so that bindings can supply two Command
 * objects and a parameter; each defaults to null and binds two-way.
 */
using Xamarin.Forms;

namespace ElroVo.Controls.Cells.DeliveryCheck
{
    public partial class DeliveryCheckLineView : ContentView
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(Command), typeof(DeliveryCheckLineView), null, BindingMode.TwoWay);

        public static readonly BindableProperty SecondCommandProperty =
            BindableProperty.Create("SecondCommand", typeof(Command), typeof(DeliveryCheckLineView), null, BindingMode.TwoWay);

        /// <summary>
        /// Typed as object, so a binding may supply any value here, including null.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(DeliveryCheckLineView), null, BindingMode.TwoWay);
    }
}
