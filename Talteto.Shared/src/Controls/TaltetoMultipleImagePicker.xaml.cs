/*
 * Lets a bound command remove an image. A tap gesture declared in the view's markup calls the tap
 * handler, which passes the tap's parameter to RemoveImageCommand.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoMultipleImagePicker : ContentView
    {
        public ICommand RemoveImageCommand
        {
            get { return (ICommand)GetValue(RemoveImageCommandProperty); }
            set
            {
                // Returns early on an equal value, so no extra change notification is raised.
                if (object.Equals(RemoveImageCommand, value))
                    return;

                SetValue(RemoveImageCommandProperty, value);
                OnPropertyChanged(nameof(RemoveImageCommand));
            }
        }

        /// <summary>
        /// The default binding mode is two-way, and the value is null until a command is bound.
        /// </summary>
        public static BindableProperty RemoveImageCommandProperty =
           BindableProperty.Create(
               propertyName: nameof(RemoveImageCommand),
               returnType: typeof(ICommand),
               declaringType: typeof(TaltetoMaterialEditor),
               defaultValue: default(ICommand),
               defaultBindingMode: BindingMode.TwoWay);

        public TaltetoMultipleImagePicker()
        {
            InitializeComponent();

        }
        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // A tap does nothing when no command is bound or the event is not a TappedEventArgs;
            // otherwise the gesture's parameter goes to Execute.
            if (RemoveImageCommand != null)
            {
                if (e is TappedEventArgs args)
                {
                    RemoveImageCommand.Execute(args.Parameter);
                }
            }
        }
    }
}
