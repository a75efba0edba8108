/*
 * Declares a routing effect that platform code resolves through the id given to the base
 * constructor. It also declares three attached bindable properties that XAML can set on any
 * BindableObject: a pressed-state Style, an ICommand and that command's parameter. The static Get
 * and Set pairs only read and write those properties, and nothing else in this class uses the
 * values.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.Effects
{
    public class PressedStateEffect : RoutingEffect
    {
        /// <summary>
        /// Each of the three attached properties defaults to null, so a view on which it was never
        /// set yields null from its getter.
        /// </summary>
        public static readonly BindableProperty PressedStateStyleProperty =
            BindableProperty.CreateAttached("PressedStateStyle", typeof(Style), typeof(PressedStateEffect), default(Style));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(PressedStateEffect), default(ICommand));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(PressedStateEffect), default(object));

        /// <summary>
        /// The string passed here is the effect id that Xamarin.Forms matches against an exported
        /// platform effect when this effect is added to a view.
        /// </summary>
        public PressedStateEffect() : base("Talteto.Shared.PressedStateEffect")
        {

        }

        public static Style GetPressedStateStyle(BindableObject view)
        {
            return (Style)view.GetValue(PressedStateStyleProperty);
        }

        public static void SetPressedStateStyle(BindableObject view, Style value)
        {
            view.SetValue(PressedStateStyleProperty, value);
        }

        public static ICommand GetCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(CommandProperty);
        }

        public static void SetCommand(BindableObject view, ICommand value)
        {
            view.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(BindableObject view)
        {
            return view.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(BindableObject view, object value)
        {
            view.SetValue(CommandParameterProperty, value);
        }
    }
}
