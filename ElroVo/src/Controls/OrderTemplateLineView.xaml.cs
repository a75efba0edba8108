/*
 * Gives one order-template line a set of bindable commands, flags and a quantity, and animates an
 * overlay panel in or out when ShowOverlay changes. Each property reads and writes its value
 * through GetValue and SetValue on its bindable property. OnShowOverlayChanged has the shape of a
 * bindable-property change callback, and it picks ShowOverlayBox or HideOverlayBox from the new
 * bool value. Both helpers marshal their animation onto the UI thread through MainThread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class OrderTemplateLineView : StackLayout
    {
        /// <summary>
        /// The setter uses the same guard as every command property here: when the incoming command
        /// equals the current one, it returns early, so SetValue and the extra OnPropertyChanged
        /// notification are skipped.
        /// </summary>
        public Command ManualChangeCommand
        {
            get => (Command)GetValue(ManualChangeCommandProperty);
            set
            {
                // This is the static object.Equals, so a null on either side is handled without an
                // exception, and assigning null when the value is already null does nothing.
                if (Equals(ManualChangeCommand, value))
                {
                    return;
                }

                SetValue(ManualChangeCommandProperty, value);
                OnPropertyChanged(nameof(ManualChangeCommand));
            }
        }

        public Command UpdateQuantityCommand
        {
            get => (Command)GetValue(UpdateQuantityCommandProperty);
            set
            {
                if (Equals(UpdateQuantityCommand, value))
                {
                    return;
                }

                SetValue(UpdateQuantityCommandProperty, value);
                OnPropertyChanged(nameof(UpdateQuantityCommand));
            }
        }

        public Command AddQuantityCommand
        {
            get => (Command)GetValue(AddQuantityCommandProperty);
            set
            {
                if (Equals(AddQuantityCommand, value))
                {
                    return;
                }

                SetValue(AddQuantityCommandProperty, value);
                OnPropertyChanged(nameof(AddQuantityCommand));
            }
        }

        public Command RemoveQuantityCommand
        {
            get => (Command)GetValue(RemoveQuantityCommandProperty);
            set
            {
                if (Equals(RemoveQuantityCommand, value))
                {
                    return;
                }

                SetValue(RemoveQuantityCommandProperty, value);
                OnPropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        public Command ToggleOverlayCommand
        {
            get => (Command)GetValue(ToggleOverlayCommandProperty);
            set
            {
                if (Equals(ToggleOverlayCommand, value))
                {
                    return;
                }

                SetValue(ToggleOverlayCommandProperty, value);
                OnPropertyChanged(nameof(ToggleOverlayCommand));
            }
        }

        public Command ItemSelectedCommand
        {
            get => (Command)GetValue(ItemSelectedCommandProperty);
            set
            {
                if (Equals(ItemSelectedCommand, value))
                {
                    return;
                }

                SetValue(ItemSelectedCommandProperty, value);
                OnPropertyChanged(nameof(ItemSelectedCommand));
            }
        }

        public Command RemoveFromBasketCommand
        {
            get => (Command)GetValue(RemoveFromBasketCommandProperty);
            set
            {
                if (Equals(RemoveFromBasketCommand, value))
                {
                    return;
                }

                SetValue(RemoveFromBasketCommandProperty, value);
                OnPropertyChanged(nameof(RemoveFromBasketCommand));
            }
        }

        /// <summary>
        /// The getter casts the stored object to bool, so the value held for this property must be
        /// a bool. The same applies to the int cast in Quantity.
        /// </summary>
        public bool ShowOverlay
        {
            get => (bool)GetValue(ShowOverlayProperty);
            set
            {
                if (ShowOverlay == value)
                {
                    return;
                }

                SetValue(ShowOverlayProperty, value);
                OnPropertyChanged(nameof(ShowOverlay));
            }
        }

        public bool CanBeOrdered
        {
            get => (bool)GetValue(CanBeOrderedProperty);
            set
            {
                if (CanBeOrdered == value)
                {
                    return;
                }

                SetValue(CanBeOrderedProperty, value);
                OnPropertyChanged(nameof(CanBeOrdered));
            }
        }

        public bool ShowAmount
        {
            get => (bool)GetValue(ShowAmountProperty);
            set
            {
                if (ShowAmount == value)
                {
                    return;
                }

                SetValue(ShowAmountProperty, value);
                OnPropertyChanged(nameof(ShowAmount));
            }
        }

        /// <summary>
        /// The guard compares the int values directly. Setting the same number again, for example 3
        /// after 3, raises no notification.
        /// </summary>
        public int Quantity
        {
            get => (int)GetValue(QuantityProperty);
            set
            {
                if (Quantity == value)
                {
                    return;
                }

                SetValue(QuantityProperty, value);
                OnPropertyChanged(nameof(Quantity));
            }
        }

        /// <summary>
        /// The callback ignores a null bindable, any object that is not an OrderTemplateLineView,
        /// and any new value that is not a bool. oldValue is never read, so the direction of the
        /// animation depends only on the new value.
        /// </summary>
        static void OnShowOverlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                //check if inputtype is known
                if (bindable is OrderTemplateLineView control)
                {
                    //check new value is bool
                    if (newValue is bool showOverlay)
                    {
                        // The helpers start their animations without awaiting them, so this
                        // callback returns before the animation has finished.
                        if (showOverlay)
                            control.ShowOverlayBox();
                        else
                            control.HideOverlayBox();
                    }
                }
            }

        }


        /// <summary>
        /// Animations and visibility changes run on the main thread. The fade takes 400 ms and the
        /// slide, 1000 units to the right, takes 800 ms. WhenAll therefore completes after about
        /// 800 ms.
        /// </summary>
        void HideOverlayBox() => MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await Task.WhenAll(
                BaseOverlayColor.FadeTo(0, 400, Easing.CubicInOut),
                QuantityView.TranslateTo(1000, 0, 800, Easing.CubicInOut));
            // The overlay is hidden only after both animations end. Setting IsVisible to false
            // first would cut the fade off instantly.
            BaseOverlayColor.IsVisible = false;
        });

        /// <summary>
        /// The overlay becomes visible before the fade starts, because fading an invisible element
        /// would show nothing. It then fades to 0.4 opacity rather than 1, so the line beneath
        /// stays partly visible. At the same time, QuantityView slides back from its offset to x =
        /// 0, and both animations last 400 ms.
        /// </summary>
        void ShowOverlayBox() => MainThread.InvokeOnMainThreadAsync(async () =>
        {
            BaseOverlayColor.IsVisible = true;
            await Task.WhenAll(
                BaseOverlayColor.FadeTo(0.4, 400, Easing.CubicInOut),
                QuantityView.TranslateTo(0, 0, 400, Easing.CubicInOut));
        });

    }
}
