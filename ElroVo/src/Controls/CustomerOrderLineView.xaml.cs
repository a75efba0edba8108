/*
 * Backs a Xamarin.Forms order-line view whose commands, flags and quantity are stored as bindable
 * properties so a page can bind to them. Each setter ignores a value equal to the current one and
 * otherwise stores it and raises a change notification. OnShowOverlayChanged turns a new boolean
 * into showing or hiding an overlay. Both overlay paths run their animations on the main thread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class CustomerOrderLineView : ContentView
    {
        public Command ManualChangeCommand
        {
            get => (Command)GetValue(ManualChangeCommandProperty);
            set
            {
                // Assigning a value equal to the current command stores nothing and raises no
                // notification; every setter below follows the same pattern.
                if (Equals(ManualChangeCommand, value))
                    return;
                SetValue(ManualChangeCommandProperty, value);
                // With no argument, OnPropertyChanged reports the calling property's name, here
                // ManualChangeCommand.
                OnPropertyChanged();
            }
        }

        public Command UpdateQuantityCommand
        {
            get => (Command)GetValue(UpdateQuantityCommandProperty);
            set
            {
                if (Equals(UpdateQuantityCommand, value))
                    return;
                SetValue(UpdateQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command AddQuantityCommand
        {
            get => (Command)GetValue(AddQuantityCommandProperty);
            set
            {
                if (Equals(AddQuantityCommand, value))
                    return;
                SetValue(AddQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command RemoveQuantityCommand
        {
            get => (Command)GetValue(RemoveQuantityCommandProperty);
            set
            {
                if (Equals(RemoveQuantityCommand, value))
                    return;
                SetValue(RemoveQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }
        
        public Command ToggleOverlayCommand
        {
            get => (Command)GetValue(ToggleOverlayCommandProperty);
            set
            {
                if (Equals(ToggleOverlayCommand, value))
                    return;
                SetValue(ToggleOverlayCommandProperty, value);
                OnPropertyChanged();
            }
        }
        
        public Command ItemSelectedCommand
        {
            get => (Command)GetValue(ItemSelectedCommandProperty);
            set
            {
                if (Equals(ItemSelectedCommand, value))
                    return;
                SetValue(ItemSelectedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowOverlay
        {
            get => (bool)GetValue(ShowOverlayProperty);
            set
            {
                if (ShowOverlay == value)
                    return;
                SetValue(ShowOverlayProperty, value);
                OnPropertyChanged();
            }
        }
        
        public bool CanBeOrdered
        {
            get => (bool)GetValue(CanBeOrderedProperty);
            set
            {
                if (CanBeOrdered == value)
                    return;
                SetValue(CanBeOrderedProperty, value);
                OnPropertyChanged();
            }
        }
        
        public bool ShowAmount
        {
            get => (bool)GetValue(ShowAmountProperty);
            set
            {
                if (ShowAmount == value)
                    return;
                SetValue(ShowAmountProperty, value);
                OnPropertyChanged();
            }
        }
        
        public int Quantity
        {
            get => (int)GetValue(QuantityProperty);
            set
            {
                // Setting Quantity to 3 when it is already 3 returns here, so bound listeners hear
                // nothing.
                if (Quantity == value)
                    return;
                SetValue(QuantityProperty, value);
                OnPropertyChanged();
            }
        }
        
        
        
        /// <summary>
        /// Returns without effect when the bindable is null, is not this view type, or the new
        /// value is not a bool; otherwise true shows the overlay and false hides it.
        /// </summary>
        static void OnShowOverlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable == null)
                return;
            if (!(bindable is CustomerOrderLineView orderLineView))
                return;
            if (!(newValue is bool show))
                return;
            if (show)
                orderLineView.ShowOverlayBox();
            else
                orderLineView.HideOverlayBox();
        } 
        
        public CustomerOrderLineView()
        {
            // Builds the XAML elements, so BaseOverlayColor and QuantityView can be used by the
            // overlay methods only after this call.
            InitializeComponent();
        }
        
        private void HideOverlayBox()
        {
            // The returned task is not awaited, so HideOverlayBox returns before the animations
            // finish.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // The fade to opacity 0 takes 400 ms and the slide of QuantityView 1000 units to
                // the right takes 800 ms; WhenAll waits for the longer one, so the next step runs
                // about 800 ms after the start.
                await Task.WhenAll(
                    BaseOverlayColor.FadeTo(0, 400, Easing.CubicInOut),
                    QuantityView.TranslateTo(1000, 0, 800, Easing.CubicInOut)
                );
                // The overlay is made invisible only after it has faded out, so it does not vanish
                // abruptly.
                BaseOverlayColor.IsVisible = false;
            });
        }

        private void ShowOverlayBox()
        {
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // Made visible first so the fade-in below can be seen.
                BaseOverlayColor.IsVisible = true;
                // Fades the overlay to 0.4 opacity while sliding QuantityView back to offset 0,
                // both over 400 ms.
                await Task.WhenAll(
                    BaseOverlayColor.FadeTo(0.4d, 400, Easing.CubicInOut),
                    QuantityView.TranslateTo(0, 0, 400, Easing.CubicInOut)
                );
            });
        }
    }
}
