/*
 * Drives the visual states of AppFrame: the title bar counter badge, the title bar colour mode,
 * the main menu, and the animated overlay, toast and task menu. Each counter property wrapper
 * stores its value in a bindable property, and the static callbacks copy new values onto the
 * matching child views. The overlay and toast methods make views visible before animating them in,
 * and hide them only after animating them out. The two SizeChanged handlers cache menu positions
 * once, and ToggleTaskMenu reads those cached values through .Value, so it relies on both handlers
 * having run first.
 */
using System;
using System.Threading.Tasks;
using Talteto.Models.Enums;
using Talteto.Shared.Arguments;
using Talteto.Shared.Extensions;
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public partial class AppFrame
    {
        #region Properties

        #region TitleBar

        /// <summary>
        /// The setter returns early when the text is unchanged, so SetValue and the extra
        /// PropertyChanged notification only happen on a real change.
        /// </summary>
        public string CounterText
        {
            get => (string)GetValue(CounterTextProperty);
            set
            {
                // Ordinal comparison is case-sensitive and ignores culture, so "Ab" to "ab" counts
                // as a change, while null to null does not.
                if (string.Equals(CounterText, value, StringComparison.Ordinal))
                    return;

                SetValue(CounterTextProperty, value);
                OnPropertyChanged(nameof(CounterText));
            }
        }

        public bool ShowCounter
        {
            get => (bool)GetValue(ShowCounterProperty);
            set
            {
                if (ShowCounter == value)
                    return;

                SetValue(ShowCounterProperty, value);
                OnPropertyChanged(nameof(ShowCounter));
            }
        }

        public Color CounterBackgroundColor
        {
            get => (Color)GetValue(CounterBackgroundColorProperty);
            set
            {
                if (CounterBackgroundColor == value)
                    return;

                SetValue(CounterBackgroundColorProperty, value);
                OnPropertyChanged(nameof(CounterBackgroundColor));
            }
        }

        public Color CounterTextColor
        {
            get => (Color)GetValue(CounterTextColorProperty);
            set
            {
                if (CounterTextColor == value)
                    return;

                SetValue(CounterTextColorProperty, value);
                OnPropertyChanged(nameof(CounterTextColor));
            }
        }

        /// <summary>
        /// Copies the new colour onto CounterLabel; a bindable that is not an AppFrame is ignored
        /// rather than cast.
        /// </summary>
        private static void OnCounterTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is AppFrame view)
                view.CounterLabel.TextColor = (Color)newValue;
        }

        private static void OnCounterBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is AppFrame view)
                view.CounterBackground.BackgroundColor = (Color)newValue;
        }

        /// <summary>
        /// Pushes the new text straight into CounterLabel, so the label always shows the last
        /// stored value, including null.
        /// </summary>
        private static void OnCounterTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is AppFrame view)
                view.CounterLabel.Text = (string)newValue;
        }

        /// <summary>
        /// Shows or hides the whole Counter view, not just its label.
        /// </summary>
        private static void OnShowCounterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is AppFrame view)
                view.Counter.IsVisible = (bool)newValue;
        }

        protected void SetTitleBarMode(TitleBarMode newValue)
        {
            switch (newValue)
            {
                case TitleBarMode.BeamingInfo:
                    HeaderShadow.Opacity = 1;
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
                    BackButton.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButton.FontSize = IsModal ? 16 : 22;
                    BackButton.TextColor = ResourceFinder.Get<Color>("navy");
                    PrimaryButton.TextColor = ResourceFinder.Get<Color>("navy");
                    SecondaryButton.TextColor = ResourceFinder.Get<Color>("navy");
                    break;
                // This is the only branch that touches BaseHeaderGrid's background, so switching
                // from here to another mode leaves it transparent.
                case TitleBarMode.BackgroundInfo:
                    HeaderShadow.Opacity = 0;
                    BaseHeaderGrid.BackgroundColor = Color.Transparent;
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("white");
                    BackButton.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButton.FontSize = IsModal ? 16 : 22;
                    BackButton.TextColor = ResourceFinder.Get<Color>("white");
                    PrimaryButton.TextColor = ResourceFinder.Get<Color>("white");
                    SecondaryButton.TextColor = ResourceFinder.Get<Color>("white");
                    break;
                case TitleBarMode.Light:
                    HeaderShadow.Opacity = 1;
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("white");
                    BackButton.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButton.FontSize = IsModal ? 16 : 22;
                    BackButton.TextColor = ResourceFinder.Get<Color>("white");
                    PrimaryButton.TextColor = ResourceFinder.Get<Color>("white");
                    SecondaryButton.TextColor = ResourceFinder.Get<Color>("white");
                    break;
                default:
                    HeaderShadow.Opacity = 1;
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("navy");
                    BackButton.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButton.FontSize = IsModal ? 16 : 22;
                    BackButton.TextColor = ResourceFinder.Get<Color>("navy");
                    PrimaryButton.TextColor = ResourceFinder.Get<Color>("navy");
                    SecondaryButton.TextColor = ResourceFinder.Get<Color>("navy");
                    break;
            }
        }


        /// <summary>
        /// A value other than Disabled or Enabled leaves the menu's visibility as it was.
        /// </summary>
        private void SetMenuMode(MenuMode newValue)
        {
            switch (newValue)
            {
                case MenuMode.Disabled:
                    MainMenuContainer.IsVisible = false;
                    break;
                case MenuMode.Enabled:
                    MainMenuContainer.IsVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Visibility is set first so the scale and fade can render. WhenAll waits for the longer
        /// 300 ms scale, so the event fires after both animations finish.
        /// </summary>
        protected async Task ShowOverlayView()
        {
            Overlay.IsVisible = true;
            BaseOverlayGrid.IsVisible = true;
            await Task.WhenAll(Overlay.ScaleTo(1, 300, Easing.CubicInOut), BaseOverlayGrid.FadeTo(1, 100, Easing.Linear));

            OnOverlayVisibilityChanged(new OverlayVisibilityEventArgs(true));
        }

        /// <summary>
        /// Both animations run to completion before anything is hidden, so the views shrink and
        /// fade while still on screen.
        /// </summary>
        protected async Task HideOverlayView()
        {
            await Task.WhenAll(Overlay.ScaleTo(0, 300, Easing.CubicInOut), BaseOverlayGrid.FadeTo(0, 100, Easing.Linear));
            // An overlay shown again meanwhile (its animations cut this one short) stays visible.
            if (ShowOverlay)
                return;
            Overlay.IsVisible = false;
            BaseOverlayGrid.IsVisible = false;

            // The service may not be registered, in which case the null-conditional call skips
            // keyboard dismissal.
            DependencyService.Get<IForceKeyboardDismissalService>()?.DismissKeyboard();

            OnOverlayVisibilityChanged(new OverlayVisibilityEventArgs(false));
        }

        /// <summary>
        /// WhenAll over a single task simply awaits the bounce scale-in.
        /// </summary>
        protected async Task ShowToastView()
        {
            Toast.IsVisible = true;
            await Task.WhenAll(Toast.ScaleTo(1, 300, Easing.BounceOut));
        }

        /// <summary>
        /// With a positive duration this method only waits and then clears ShowToast, running no
        /// animation itself on that path. With zero or a negative value it scales the toast out and
        /// hides it.
        /// </summary>
        protected async Task HideToastView(int duration = 0)
        {
            if (duration > 0)
            {
                await Task.Delay(duration);
                ShowToast = false;
            }
            else
            {
                await Task.WhenAll(Toast.ScaleTo(0, 300, Easing.CubicInOut));
                Toast.IsVisible = false;
            }
        }

        /// <summary>
        /// IsMenuOpen is flipped before any await, so a pan or a second tap during the animation
        /// already sees the new state. ContinueWith with an async lambda yields a nested task, so
        /// the outer await ends once the second button's scale has started, not when it finishes.
        /// </summary>
        protected async Task ToggleTaskMenu()
        {
            if (IsMenuOpen)
            {
                IsMenuOpen = false;
                await Task.WhenAll(
                    BackgroundOverlay.FadeTo(0, 100, Easing.Linear),
                    MainMenuContainer.TranslateTo(_initialMainMenuPosition.Value.X, 0, 300, Easing.CubicInOut),
                    TaskMenuContentContainer.TranslateTo(_offscreenMenuPosition.Value.X, _offscreenMenuPosition.Value.Y, 300, Easing.CubicInOut),
                    TaskMenuButton.ScaleTo(0, 300, Easing.CubicInOut))
                    .ContinueWith(async obj => await MainMenuButton.ScaleTo(1, 300, Easing.CubicInOut));
                // After closing, taps go through to ContentGrid again, and the task menu container
                // is hidden.
                TaskMenuContainer.InputTransparent = true;
                ContentGrid.InputTransparent = false;
                TaskMenuContainer.IsVisible = false;
            }
            else
            {
                // The container must be visible before its content slides in, or the animation
                // would not be seen.
                TaskMenuContainer.IsVisible = true;
                IsMenuOpen = true;
                // Dims the background to 0.7, pushes the main menu down by twice its height,
                // slides the content to a translation of 0,0, and swaps the two menu buttons.
                await Task.WhenAll(
                    BackgroundOverlay.FadeTo(0.7, 100, Easing.Linear),
                    MainMenuContainer.TranslateTo(_closeMainMenuPosition.Value.X, _closeMainMenuPosition.Value.Y, 300, Easing.CubicInOut),
                    TaskMenuContentContainer.TranslateTo(_initialMenuPosition.Value.X, _initialMenuPosition.Value.Y, 300, Easing.CubicInOut),
                    MainMenuButton.ScaleTo(0, 300, Easing.CubicInOut))
                    .ContinueWith(async obj => await TaskMenuButton.ScaleTo(1, 300, Easing.CubicInOut));
                // While the menu is open, ContentGrid ignores input, so touches reach only the
                // task menu.
                TaskMenuContainer.InputTransparent = false;
                ContentGrid.InputTransparent = true;

                // Only opening is tracked; closing sends no event.
                _trackerService.TrackEvent("navigation", "open menu");
            }
        }

        /// <summary>
        /// The task is not awaited, so the handler returns as soon as the animations start.
        /// </summary>
        public void Handle_ToggleTaskMenu(object sender, EventArgs e)
        {
            ToggleTaskMenu();
        }

        /// <summary>
        /// Pans are ignored unless the menu is open; a qualifying downward swipe closes it through
        /// ToggleTaskMenu.
        /// </summary>
        public void Handle_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (!IsMenuOpen)
            {
                return;
            }
            switch (e.StatusType)
            {
                // Offsets are reset at the start, so a gesture with no Running updates closes
                // nothing.
                case GestureStatus.Started:
                    x = 0;
                    y = 0;
                    break;
                case GestureStatus.Running:
                    // Each update carries the total offset, so the latest one is kept.
                    x = e.TotalX;
                    y = e.TotalY;
                    break;
                case GestureStatus.Completed:
                    // For example, x=15 and y=40 gives 15<=40 and 40>20, so the menu closes; x=50
                    // and y=30 is mostly horizontal and is ignored.
                    var xAbs = Math.Abs(x);
                    var yAbs = Math.Abs(y);
                    // Positive Y is downward. A swipe counts only when it is mostly vertical and
                    // the offset is more than 20 down.
                    if (xAbs <= yAbs && y > 20)
                    {
                        ToggleTaskMenu();
                    }
                    break;
            }
        }

        /// <summary>
        /// Positions are captured only on the first size change, and later resizes keep the cached
        /// values. For example, bounds (0,500,360,60) give a close position of (0,620,360,60).
        /// </summary>
        private void MainMenuContainer_SizeChanged(object sender, EventArgs e)
        {
            if (_initialMainMenuPosition != null || _closeMainMenuPosition != null)
            {
                return;
            }

            _initialMainMenuPosition = MainMenuContainer.Bounds;
            _closeMainMenuPosition = new Rectangle(
                _initialMainMenuPosition.Value.X,
                _initialMainMenuPosition.Value.Y + 2 * _initialMainMenuPosition.Value.Height,
                _initialMainMenuPosition.Value.Width,
                _initialMainMenuPosition.Value.Height);
        }

        /// <summary>
        /// The on-screen position is a translation of 0,0 with height _taskMenuHeight. The
        /// off-screen Y is the container height plus _taskMenuHeight; for example, 400+300 gives
        /// 700.
        /// </summary>
        private void TaskMenuContentContainer_SizeChanged(object sender, EventArgs e)
        {
            if (_initialMenuPosition != null || _offscreenMenuPosition != null)
            {
                return;
            }

            _initialMenuPosition = new Rectangle(0, 0, TaskMenuContentContainer.Bounds.Width, _taskMenuHeight);
            _offscreenMenuPosition = new Rectangle(new Point(_initialMenuPosition.Value.X, TaskMenuContentContainer.Bounds.Height + _taskMenuHeight), _initialMenuPosition.Value.Size);
            // A zero-length translation moves the content off screen at once, so the first open
            // slides it up from below.
            TaskMenuContentContainer.TranslateTo(_offscreenMenuPosition.Value.X, _offscreenMenuPosition.Value.Y, 0, Easing.Linear);
            TaskMenuContainer.IsVisible = false;
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// The null-conditional call makes raising the event a no-op when there are no subscribers.
        /// </summary>
        public void OnOverlayVisibilityChanged(OverlayVisibilityEventArgs e)
        {
            OverlayVisibilityChanged?.Invoke(this, e);
        }

        #endregion
    }
}
