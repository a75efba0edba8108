/*
 * A content view for one distribution order line that exposes its order-line actions (manual
 * change, update, add and remove quantity, overlay toggle, item selection) as bindable commands,
 * along with the overlay, can-be-ordered, show-amount and quantity state. Every setter first
 * compares the new value with the current one and returns early on a match; otherwise it stores
 * the value through SetValue and raises a change notification. A static callback reacts to changes
 * of the overlay flag and switches between two animations that run on the main thread. Showing
 * dims a backing layer and slides the quantity panel into place, and hiding reverses both steps.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using F = Xamarin.Forms;
using Xamarin.Forms;
using Xamarin.Essentials;
using ElroVo.ViewModels;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElroVo.Helpers;

namespace ElroVo.Controls
{
    public partial class DistributionOrderLineView : ContentView
    {
        /// <summary>
        /// The equality check keeps a rebind of the same command from writing it again and raising
        /// a second notification; object.Equals also treats two nulls as equal.
        /// </summary>
        public Command ManualChangeCommand
        {
            get { return (Command)GetValue(ManualChangeCommandProperty); }
            set
            {
                if (object.Equals(this.ManualChangeCommand, value))
                    return;

                SetValue(ManualChangeCommandProperty, value);
                // With no argument, OnPropertyChanged uses the caller's member name, so the
                // notification is raised for ManualChangeCommand; the other setters follow the
                // same pattern.
                OnPropertyChanged();
            }
        }

        public Command UpdateQuantityCommand
        {
            get { return (Command)GetValue(UpdateQuantityCommandProperty); }
            set
            {
                if (object.Equals(this.UpdateQuantityCommand, value))
                    return;

                this.SetValue(UpdateQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command AddQuantityCommand
        {
            get { return (Command)GetValue(AddQuantityCommandProperty); }
            set
            {
                if (object.Equals(AddQuantityCommand, value))
                    return;

                this.SetValue(AddQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command RemoveQuantityCommand
        {
            get { return (Command)GetValue(RemoveQuantityCommandProperty); }
            set
            {
                if (object.Equals(RemoveQuantityCommand, value))
                    return;

                this.SetValue(RemoveQuantityCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command ToggleOverlayCommand
        {
            get { return (Command)GetValue(ToggleOverlayCommandProperty); }
            set
            {
                if (object.Equals(ToggleOverlayCommand, value))
                    return;

                this.SetValue(ToggleOverlayCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public Command ItemSelectedCommand
        {
            get { return (Command)GetValue(ItemSelectedCommandProperty); }
            set
            {
                if (object.Equals(ItemSelectedCommand, value))
                    return;

                this.SetValue(ItemSelectedCommandProperty, value);
                OnPropertyChanged();
            }
        }


        public bool ShowOverlay
        {
            get { return (bool)GetValue(ShowOverlayProperty); }
            set
            {
                if (this.ShowOverlay == value)
                    return;

                this.SetValue(ShowOverlayProperty, value);
                OnPropertyChanged();
            }
        }

        public bool CanBeOrdered
        {
            get { return (bool)GetValue(CanBeOrderedProperty); }
            set
            {
                if (this.CanBeOrdered == value)
                    return;

                this.SetValue(CanBeOrderedProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowAmount
        {
            get { return (bool)GetValue(ShowAmountProperty); }
            set
            {
                if (this.ShowAmount == value)
                    return;

                this.SetValue(ShowAmountProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter unboxes the stored value as int.
        /// </summary>
        public int Quantity
        {
            get { return (int)GetValue(QuantityProperty); }
            set
            {
                if (this.Quantity == value)
                    return;

                this.SetValue(QuantityProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The signature matches a bindable property's change callback. Null bindables, other view
        /// types and non-bool new values are ignored, so true shows the overlay and false hides it.
        /// </summary>
        private static void OnShowOverlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is null) return;

            if (bindable is DistributionOrderLineView view && newValue is bool)
            {
                var show = (bool)newValue;
                if (show)
                {
                    view.ShowOverlayBox();
                }
                else
                {
                    view.HideOverlayBox();
                }
            }

        }



        /// <summary>
        /// The main-thread task is not awaited, so the caller returns before the animation ends.
        /// </summary>
        private void HideOverlayBox()
        {
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // The layer fades to 0 in 400 ms while the panel slides 1000 units right over 800
                // ms, so both finish after 800 ms.
                await Task.WhenAll(
                    this.BaseOverlayColor.FadeTo(0, 400, F.Easing.CubicInOut),
                    this.QuantityView.TranslateTo(1000, 0, 800, F.Easing.CubicInOut));

                // The layer is hidden only after both animations finish, so it stays visible while
                // it fades out.
                this.BaseOverlayColor.IsVisible = false;
            });
        }

        private void ShowOverlayBox()
        {
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // The layer is made visible before the fade starts; while it is hidden, the fade
                // to 0.4 would not be seen.
                this.BaseOverlayColor.IsVisible = true;
                // Both animations take 400 ms and return the panel to x 0, so showing takes half
                // as long as hiding.
                await Task.WhenAll(
                    this.BaseOverlayColor.FadeTo(0.4, 400, F.Easing.CubicInOut),
                    this.QuantityView.TranslateTo(0, 0, 400, F.Easing.CubicInOut));
            });
        }

    }
}
