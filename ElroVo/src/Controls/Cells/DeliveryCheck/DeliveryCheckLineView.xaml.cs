/*
 * A Xamarin.Forms view, with its markup compiled at build time, that exposes two commands and one
 * parameter as bindable values a page can set or bind.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.DeliveryCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryCheckLineView : ContentView
    {

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set
            {
                // Returns early when the new value equals the stored one, so assigning the same
                // command again raises no change notification.
                if (Equals(Command, value))
                    return;

                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }
        public Command SecondCommand
        {
            get { return (Command)GetValue(SecondCommandProperty); }
            set
            {
                if (Equals(SecondCommand, value))
                    return;

                SetValue(SecondCommandProperty, value);
                OnPropertyChanged(nameof(SecondCommand));
            }
        }
        /// <summary>
        /// Stored untyped, so any object can be bound; the same equality check skips redundant
        /// sets.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set
            {
                if (Equals(CommandParameter, value))
                    return;

                SetValue(CommandParameterProperty, value);
                OnPropertyChanged(nameof(CommandParameter));
            }
        }

        public DeliveryCheckLineView()
        {
            // Builds the child elements declared in the compiled markup.
            this.InitializeComponent();
        }
    }
}
