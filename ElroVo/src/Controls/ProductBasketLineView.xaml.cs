/*
 * Defines a reusable basket-line control for Xamarin.Forms that exposes commands and line state as
 * bindable properties, so that XAML and a parent view model can attach to them. The commands are
 * only stored here, and none of them is run by this code. ShowOverlay is the one property with
 * behaviour of its own. When it changes, OnShowOverlayChanged calls ShowOverlayBox or
 * HideOverlayBox, and each of these runs an animation on the main thread. BaseOverlayColor and
 * QuantityView are elements that InitializeComponent creates from the XAML, so the animations
 * depend on the constructor having completed.
 */
using Talteto.Models;
using Talteto.Shared.Utils;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Task = System.Threading.Tasks.Task;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductBasketLineView : ContentView
    {
        /// <summary>
        /// No default value is given, so the command stays null until something binds or assigns
        /// it. Because no change callback is registered, setting it has no effect in this class
        /// beyond storing the value.
        /// </summary>
        public static BindableProperty AddToBasketCommandProperty = BindableProperty.Create(nameof(AddToBasketCommand), typeof(Command), typeof(ProductBasketLineView));
        public Command AddToBasketCommand
        {
            get => (Command)GetValue(AddToBasketCommandProperty);
            set
            {
                // Bindings and XAML write through SetValue directly, so this guard and the extra
                // OnPropertyChanged call only run when code assigns the CLR property. All the
                // setters below follow this same pattern.
                if (Equals(AddToBasketCommand, value))
                {
                    return;
                }
                SetValue(AddToBasketCommandProperty, value);
                OnPropertyChanged(nameof(AddToBasketCommand));
            }
        }

        public static BindableProperty ManualChangeFocusedCommandProperty = BindableProperty.Create(nameof(ManualChangeFocusedCommand), typeof(Command), typeof(ProductBasketLineView));
        public Command ManualChangeFocusedCommand
        {
            get => (Command)GetValue(ManualChangeFocusedCommandProperty);
            set
            {
                if (Equals(ManualChangeFocusedCommand, value))
                {
                    return;
                }
                SetValue(ManualChangeFocusedCommandProperty, value);
                OnPropertyChanged(nameof(ManualChangeFocusedCommand));
            }
        }

        public static BindableProperty ManualChangeCommandProperty = BindableProperty.Create(nameof(ManualChangeCommand), typeof(Command), typeof(ProductBasketLineView));
        public Command ManualChangeCommand
        {
            get => (Command)GetValue(ManualChangeCommandProperty);
            set
            {
                if (Equals(ManualChangeCommand, value))
                {
                    return;
                }
                SetValue(ManualChangeCommandProperty, value);
                OnPropertyChanged(nameof(ManualChangeCommand));
            }
        }

        public static BindableProperty AddQuantityCommandProperty = BindableProperty.Create(nameof(AddQuantityCommand), typeof(Command), typeof(ProductBasketLineView));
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

        public static BindableProperty RemoveQuantityCommandProperty = BindableProperty.Create(nameof(RemoveQuantityCommand), typeof(Command), typeof(ProductBasketLineView));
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

        public static BindableProperty RemoveFromBasketCommandProperty = BindableProperty.Create(nameof(RemoveFromBasketCommand), typeof(Command), typeof(ProductBasketLineView));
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

        public static BindableProperty ToggleOverlayCommandProperty = BindableProperty.Create(nameof(ToggleOverlayCommand), typeof(Command), typeof(ProductBasketLineView));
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

        public static BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(nameof(ItemSelectedCommand), typeof(Command), typeof(ProductBasketLineView));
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

        /// <summary>
        /// The default is false, and the change callback fires only when the stored value actually
        /// changes. As a result, creating the view runs no hide animation, and the overlay's
        /// starting look comes from the XAML.
        /// </summary>
        public static BindableProperty ShowOverlayProperty = BindableProperty.Create(nameof(ShowOverlay), typeof(bool), typeof(ProductBasketLineView), false, propertyChanged: OnShowOverlayChanged);
        public bool ShowOverlay
        {
            get => (bool)GetValue(ShowOverlayProperty);
            set
            {
                // Returning early on an equal value keeps SetValue and the animation callback from
                // running again for the same state.
                if (ShowOverlay == value)
                {
                    return;
                }
                SetValue(ShowOverlayProperty, value);
                OnPropertyChanged(nameof(ShowOverlay));
            }
        }

        /// <summary>
        /// Acts as the static change handler for ShowOverlay, turning the new value into one of the
        /// two animations. Each guard returns silently, so a callback on some other BindableObject
        /// type, or with a value that is not a bool, does nothing.
        /// </summary>
        private static void OnShowOverlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable == null)
            {
                return;
            }
            if (!(bindable is ProductBasketLineView view))
            {
                return;
            }
            if (!(newValue is bool showOverlay))
            {
                return;
            }
            // true leads to ShowOverlayBox, which fades the tint in to 0.4 and slides QuantityView
            // back to its origin. false leads to HideOverlayBox.
            if (showOverlay)
            {
                view.ShowOverlayBox();
            }
            else
            {
                view.HideOverlayBox();
            }
        }

        /// <summary>
        /// Defaults to true, so a line counts as orderable unless the binding says otherwise.
        /// Nothing in this class reads it.
        /// </summary>
        public static BindableProperty CanBeOrderedProperty = BindableProperty.Create(nameof(CanBeOrdered), typeof(bool), typeof(ProductBasketLineView), true);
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

        /// <summary>
        /// Defaults to true. Like CanBeOrdered, this class stores the value but does not act on it.
        /// </summary>
        public static BindableProperty ShowAmountProperty = BindableProperty.Create(nameof(ShowAmount), typeof(bool), typeof(ProductBasketLineView), true);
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
        /// Defaults to 0. No quantity arithmetic in this class uses the step size.
        /// </summary>
        public static BindableProperty StepSizeProperty = BindableProperty.Create(nameof(StepSize), typeof(int), typeof(ProductBasketLineView), 0);
        public int StepSize
        {
            get => (int)GetValue(StepSizeProperty);
            set
            {
                if (StepSize == value)
                {
                    return;
                }
                SetValue(StepSizeProperty, value);
                OnPropertyChanged(nameof(StepSize));
            }
        }

        /// <summary>
        /// Defaults to 0. The add and remove commands above do not change this value in this class.
        /// </summary>
        public static BindableProperty QuantityProperty = BindableProperty.Create(nameof(Quantity), typeof(int), typeof(ProductBasketLineView), 0);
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

        public ProductBasketLineView()
        {
            // Builds the XAML tree and fills the named elements that the overlay methods use, such
            // as BaseOverlayColor and QuantityView.
            InitializeComponent();
        }

        private void HideOverlayBox()
        {
            // The returned task is not awaited, so the property change finishes at once and the
            // animation runs afterwards on the UI thread.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // Runs both animations in parallel and waits for the longer one. The fade to 0
                // takes 400 ms, and moving QuantityView 1000 units to the right takes 800 ms, so
                // the wait lasts about 800 ms.
                await Task.WhenAll(
                        BaseOverlayColor.FadeTo(0, 400, Easing.CubicInOut),
                        QuantityView.TranslateTo(1000, 0, 800, Easing.CubicInOut)
                    );

                // Visibility is switched off only after the fade and slide finish, so the fade can
                // still be seen. Once hidden, the tint is no longer drawn and no longer receives
                // touches.
                BaseOverlayColor.IsVisible = false;
            });
        }

        private void ShowOverlayBox()
        {
            // The show animation reverses the hide steps in the opposite order.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // The element is made visible before animating, because fading an invisible
                // element would draw nothing.
                BaseOverlayColor.IsVisible = true;

                // Both animations last 400 ms. The tint rises to 0.4 opacity rather than 1, so the
                // line stays partly visible underneath, and QuantityView returns to an offset of
                // (0, 0).
                await Task.WhenAll(
                        BaseOverlayColor.FadeTo(0.4, 400, Easing.CubicInOut),
                        QuantityView.TranslateTo(0, 0, 400, Easing.CubicInOut)
                    );
            });
        }
    }
}
