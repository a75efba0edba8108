/*
 * Sets up the shared page chrome: the header, the loading and saving overlays, a connection
 * indicator and a slide-up task menu. Bindable-property callbacks turn title-bar, menu and header
 * settings into grid rows, spans, colors and visibility. The constructor applies the initial modes
 * itself, and the two SizeChanged handlers record the menu rectangles that ToggleTaskMenu later
 * animates between. OnAppearing subscribes to the "ConnectivityChanged" and "ToggleTaskMenu"
 * messages and binds to the BindingContext; OnDisappearing removes those subscriptions. The menu
 * must be laid out before it is toggled, because ToggleTaskMenu reads the stored rectangles
 * through .Value.
 */
using System;
using System.Threading.Tasks;
using FormsToolkit;
using Talteto.Shared.Converters;
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Talteto.Models.Enums;

namespace ElroVo.Pages
{
    public partial class BaseContentPage : ContentPage
    {
        /// <summary>
        /// Backing field for StartColor; null means no color has been set.
        /// </summary>
        Color? asa;
        Color? asb;
        /// <summary>
        /// Hold the total pan offset of the current gesture: reset on Started, overwritten while
        /// Running and read on Completed.
        /// </summary>
        double x, y;

        /// <summary>
        /// Takes the task menu height from its laid-out content once that is known.
        /// </summary>
        void EnsureMenuHeight()
        {
            // Only the first positive height is kept, and later resizes leave it alone. This is
            // called from both SizeChanged handlers and from OnAppearing, so whichever runs first
            // after layout fills it in.
            if (_taskMenuHeight <= 0 && TaskMenuContentContainer.Height > 0)
                _taskMenuHeight = TaskMenuContentContainer.Height;
        }

        /// <summary>
        /// This fires when any given content page is set so it knows whether or not to draw under the menu bar
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private static void OnContentShouldGoUnderTitleBarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The pattern check makes the callback do nothing for any bindable that is not a
            // BaseContentPage.
            if (bindable is BaseContentPage basePage)
            {
                // When content goes under the title bar, the content, loading and saving grids
                // start at row 0 so they draw behind the header rows, and both header backgrounds
                // turn transparent so that content shows through.
                if ((bool) newValue)
                {
                    basePage.BaseHeaderGrid.BackgroundColor = Color.Transparent;
                    basePage.HeaderPanel.BackgroundColor = Color.Transparent;
                    Grid.SetRow(basePage.BaseContentGrid, 0);
                    Grid.SetRow(basePage.LoadingGrid, 0);
                    Grid.SetRow(basePage.SavingGrid, 0);
                    // The span sets how far down the grids reach. From row 0, span 4 covers rows
                    // 0–3 and span 3 covers rows 0–2. The extra row is taken only when
                    // ContentShouldGoUnderMenuBar is true, and its value is read at the moment
                    // this callback fires.
                    if (basePage.ContentShouldGoUnderMenuBar)
                    {
                        Grid.SetRowSpan(basePage.BaseContentGrid, 4);
                        Grid.SetRowSpan(basePage.LoadingGrid, 4);
                        Grid.SetRowSpan(basePage.SavingGrid, 4);
                    }
                    else
                    {
                        Grid.SetRowSpan(basePage.BaseContentGrid, 3);
                        Grid.SetRowSpan(basePage.LoadingGrid, 3);
                        Grid.SetRowSpan(basePage.SavingGrid, 3);
                    }
                }
                else
                {
                    // With an opaque "white" header, the grids start at row 2 instead. The spans
                    // shrink by two so the last row matches the case above: row 2 with span 2 ends
                    // at row 3, just as row 0 with span 4 does.
                    basePage.BaseHeaderGrid.BackgroundColor = ResourceFinder.Get<Color>("white");
                    basePage.HeaderPanel.BackgroundColor = ResourceFinder.Get<Color>("white");
                    Grid.SetRow(basePage.BaseContentGrid, 2);
                    Grid.SetRow(basePage.LoadingGrid, 2);
                    Grid.SetRow(basePage.SavingGrid, 2);
                    if (basePage.ContentShouldGoUnderMenuBar)
                    {
                        Grid.SetRowSpan(basePage.BaseContentGrid, 2);
                        Grid.SetRowSpan(basePage.LoadingGrid, 2);
                        Grid.SetRowSpan(basePage.SavingGrid, 2);
                    }
                    else
                    {
                        Grid.SetRowSpan(basePage.BaseContentGrid, 1);
                        Grid.SetRowSpan(basePage.LoadingGrid, 1);
                        Grid.SetRowSpan(basePage.SavingGrid, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Fires when any given content page specifies whether or not it should show the titlebar as a control
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private static void OnShowTitleBarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BaseContentPage basePage)
            {
                // The header grid's visibility follows the new bool directly.
                basePage.BaseHeaderGrid.IsVisible = (bool) newValue;
            }
        }

        /// <summary>
        /// Fires when any given content page changes the background color of the header control
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private static void OnHeaderBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BaseContentPage basePage)
            {
                // BaseHeaderGrid.BackgroundColor is also written by the under-title-bar callback,
                // so whichever property changed last decides the header color.
                basePage.BaseHeaderGrid.BackgroundColor = (Color) newValue;
            }
        }

        /// <summary>
        /// Fires when any given content page specifies a titlebar mode 
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private static void OnTitleBarModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BaseContentPage basePage)
            {
                // Forwards to the instance method so the constructor can apply the same logic to
                // the starting value.
                basePage.SetTitleBarMode((TitleBarMode) newValue);
            }
        }

        /// <summary>
        /// Fires when any given content page specifies a menu mode 
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private static void OnMenuModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BaseContentPage basePage)
            {
                basePage.SetMenuMode((MenuMode)newValue);
            }
        }

        public Color? StartColor
        {
            get => asa;
            set
            {
                // Returns early on an equal value, including null against null, so no change
                // notification is raised when nothing changed.
                if (asa == value)
                    return;
                asa = value;
                OnPropertyChanged();
            }
        }

        public Color? EndColor
        {
            get => asb;
            set
            {
                if (asb == value)
                    return;
                asb = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets the correct Menu mode
        /// </summary>
        /// <param name="newValue"></param>
        private void SetMenuMode(MenuMode newValue)
        {
            // Only these two modes are handled; any other value leaves MainMenuContainer's
            // visibility as it was.
            switch (newValue)
            {
                case MenuMode.ExpandableMenu:
                    MainMenuContainer.IsVisible = false;
                    break;
                case MenuMode.LowerMenu:
                    MainMenuContainer.IsVisible = true;
                    break;
            }
        }
        
        public BaseContentPage()
        {
            // Must run first, because every named element used below is created here.
            InitializeComponent();

            _connectivityService = AppContainer.Resolve<IConnectivityService>();
            _trackerService = AppContainer.Resolve<ITrackerService>();

            //Add a size changed event for the task menu container to keep track of its height and initial position.
            TaskMenuContentContainer.SizeChanged += TaskMenuContentContainer_SizeChanged;

            // Together with the handler above, this records the rectangles that ToggleTaskMenu
            // uses.
            MainMenuContainer.SizeChanged += MainMenuContainer_SizeChanged;

            //Hide navigation bar.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            //Resolve the status bar dependency
            _statusBar = DependencyService.Get<IStatusBar>();

            //Set use safe area for iOS pages.
            SetUseSafeArea(true);

            // Property-changed callbacks fire only on a change, so the current values are applied
            // here by hand.
            SetMenuMode(MenuMode);

            SetTitleBarMode(TitleBarMode);

            //Set the overlay buttons visibility
            OverlayPrimaryButton.IsVisible = ShowOverlayPrimaryButton;
            OverlayCloseButton.IsVisible = ShowOverlayCloseButton;

            // Shows the starting connectivity state. The same glyph-and-color choice is repeated
            // in OnAppearing and in the message handler.
            ConnectionStatus.Text = _connectivityService.IsConnected ? "\uE922" : "\uE912";
            ConnectionStatus.TextColor = _connectivityService.IsConnected ? ResourceFinder.Get<Color>("fresh_green") : ResourceFinder.Get<Color>("tomato_red");

        }

        protected void SetUseSafeArea(bool useSafeArea)
        {
            // This platform configuration applies to iOS.
            On<iOS>().SetUseSafeArea(useSafeArea);
            // When no IStatusBar is resolved, the row height is left as it is. With the safe area
            // on, the status row collapses to 0; without it, the row reserves the reported status
            // bar height.
            if (_statusBar != null)
            {
                if (useSafeArea)
                {
                    StatusRowDefinition.Height = 0;
                }
                else
                {
                    StatusRowDefinition.Height = _statusBar.StatusbarHeight;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Uses the runtime type name, so each derived page is tracked under its own class
            // name.
            AppContainer.Resolve<ITrackerService>().TrackPage(GetType().Name);
            // Called again here in case the size events fired before the container had a height.
            EnsureMenuHeight();

            ConnectionStatus.Text = _connectivityService.IsConnected ? "\uE922" : "\uE912";
            ConnectionStatus.TextColor = _connectivityService.IsConnected ? ResourceFinder.Get<Color>("fresh_green") : ResourceFinder.Get<Color>("tomato_red");

            // These subscriptions are keyed to this page and removed in OnDisappearing, so only
            // pages between appearing and disappearing react to these messages.
            MessagingService.Current.Subscribe<bool>(this, "ConnectivityChanged", (service, isConnected) =>
            {
                ConnectionStatus.Text = isConnected ? "\uE922" : "\uE912"; 
                ConnectionStatus.TextColor = isConnected ? ResourceFinder.Get<Color>("fresh_green") : ResourceFinder.Get<Color>("tomato_red"); ;
            });
            MessagingService.Current.Subscribe(this, "ToggleTaskMenu", (service) => ToggleTaskMenu());

            // Bound against the BindingContext; the negating converter shows the indicator when
            // IsConnected is false.
            ConnectionIndicator.SetBinding(IsVisibleProperty, new Binding("IsConnected", converter: new NegateBooleanConverter()));
            BaseOverlayGrid.SetBinding(IsVisibleProperty, new Binding("IsOverlayVisible"));
        }

        protected override void OnDisappearing(){
            base.OnDisappearing();
            MessagingService.Current.Unsubscribe<bool>(this, "ConnectivityChanged");
            MessagingService.Current.Unsubscribe(this, "ToggleTaskMenu");
            // Hidden on leaving; the bindings set in OnAppearing drive visibility again once the
            // page reappears.
            ConnectionIndicator.IsVisible = false;
            BaseOverlayGrid.IsVisible = false;

        }

        protected void SetTitleBarMode(TitleBarMode newValue)
        {
            // The title is uppercased on every call; the null-conditional keeps a null title as
            // null.
            TitleLabel.Text = TitleLabel.Text?.ToUpper();
            switch (newValue)
            {
                case TitleBarMode.DarkWithDarkStatusAndBackground:
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("cool_gray");
                    // The back icon's glyph and size depend on IsModal: modal pages get 16 and
                    // other pages 22.
                    BackButtonIcon.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButtonIcon.FontSize = IsModal ? 16 : 22;
                    BackButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    LeftButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    RightButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    break;
                case TitleBarMode.WhiteWithWhiteStatusAndBackground:
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("white");
                    BackButtonIcon.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButtonIcon.FontSize = IsModal ? 16 : 22;
                    BackButtonIcon.TextColor = ResourceFinder.Get<Color>("white");
                    LeftButtonIcon.TextColor = ResourceFinder.Get<Color>("white");
                    RightButtonIcon.TextColor = ResourceFinder.Get<Color>("white");
                    break;
                // The default case also catches any value the cases above do not name.
                case TitleBarMode.DarkWithBlueBackground:
                default:
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("navy");
                    BackButtonIcon.Text = IsModal ? "\uE909" : "\uE94C";
                    BackButtonIcon.FontSize = IsModal ? 16 : 22;
                    BackButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    LeftButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    RightButtonIcon.TextColor = ResourceFinder.Get<Color>("navy");
                    break;
            }
        }

        protected async void ToggleTaskMenu()
        {
            // The flag flips before the animations start, so it already holds the target state
            // while they run.
            if (_isMenuOpen)
            {
                _isMenuOpen = false;
                // The four animations run in parallel, and once they finish, a continuation scales
                // the main menu button back to 1. This relies on the rectangles from the
                // SizeChanged handlers; .Value throws InvalidOperationException if they are still
                // null.
                await Task.WhenAll(BackgroundOverlay.FadeTo(0, 100, Easing.Linear),
                        MainMenuContainer.TranslateTo(_initialMainMenuPosition.Value.X, 0, 300, Easing.CubicInOut),
                        TaskMenuContentContainer.TranslateTo(_offscreenMenuPosition.Value.X, _offscreenMenuPosition.Value.Y, 300, Easing.CubicInOut),
                        TaskMenuButton.ScaleTo(0, 300, Easing.CubicInOut))
                    .ContinueWith(async obj => await MainMenuButton.ScaleTo(1, 300, Easing.CubicInOut));
                // After closing, the task menu stops taking touches, the content beneath takes
                // them again, and the container is hidden.
                TaskMenuContainer.InputTransparent = true;
                BaseContentGrid.InputTransparent = false;
                TaskMenuContainer.IsVisible = false;
            }
            else
            {
                // Made visible before the slide-in so the animation can be seen.
                TaskMenuContainer.IsVisible = true;
                _isMenuOpen = true;
                // The overlay fades to 0.7 opacity, the main menu slides to its closed rectangle
                // and the task menu content slides to its resting translation.
                await Task.WhenAll(BackgroundOverlay.FadeTo(.7, 100, Easing.Linear),
                        MainMenuContainer.TranslateTo(_closeMainMenuPosition.Value.X, _closeMainMenuPosition.Value.Y, 300, Easing.CubicInOut),
                        TaskMenuContentContainer.TranslateTo(_initialMenuPosition.Value.X, _initialMenuPosition.Value.Y, 300, Easing.CubicInOut),
                        MainMenuButton.ScaleTo(0, 300, Easing.CubicInOut))
                    .ContinueWith(async obj => await TaskMenuButton.ScaleTo(1, 300, Easing.CubicInOut));
                // While the menu is open it takes input, and the content beneath ignores touches.
                TaskMenuContainer.InputTransparent = false;
                BaseContentGrid.InputTransparent = true;
                _trackerService.TrackEvent("navigation", "open menu");
            }
        }
        
        public void Handle_ToggleTaskMenu(object sender, EventArgs e)
        {
            ToggleTaskMenu();
        }

        public void Handle_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Pans are ignored while the menu is closed.
            if ( !_isMenuOpen )
                return;
            switch (e.StatusType)
            {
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
                    double lengthX = Math.Abs(x);
                    double lengthY = Math.Abs(y);

                    // Closes only on a mostly vertical drag with a positive Y over 20. For
                    // example, X 5 and Y 40 closes the menu; X 30 and Y 25 does not, because it is
                    // mostly horizontal; and Y −40 does not.
                    if (lengthX <= lengthY && y > 20)
                        ToggleTaskMenu();
                    break;
            }
        }

        private void MainMenuContainer_SizeChanged(object sender, EventArgs e)
        {
            EnsureMenuHeight();
            // Captured once, on the first size change, and never updated afterwards. The closed
            // rectangle moves Y down by twice the height: for bounds Y 600 and height 60, the
            // closed Y is 720, which the open animation uses as its Y translation.
            if (_initialMainMenuPosition == null && _closeMainMenuPosition == null)
            {
                _initialMainMenuPosition = MainMenuContainer.Bounds;
                _closeMainMenuPosition = new Rectangle(_initialMainMenuPosition.Value.X, _initialMainMenuPosition.Value.Y + _initialMainMenuPosition.Value.Height*2, _initialMainMenuPosition.Value.Width, _initialMainMenuPosition.Value.Height);
            }
        }
        
        private void TaskMenuContentContainer_SizeChanged(object sender, EventArgs e)
        {
            EnsureMenuHeight();
            if (_initialMenuPosition == null && _offscreenMenuPosition == null)
            {
                // The resting translation is 0,0 using the measured menu height. The off-screen Y
                // is the container height plus that menu height: for a height of 400 with
                // _taskMenuHeight 400, that gives 800. If the menu height is still 0, the
                // container height alone is used.
                _initialMenuPosition =  new Rectangle(0, 0, TaskMenuContentContainer.Bounds.Width, _taskMenuHeight);
                _offscreenMenuPosition = new Rectangle( new Point(_initialMenuPosition.Value.X, TaskMenuContentContainer.Bounds.Height + _taskMenuHeight) , _initialMenuPosition.Value.Size);
                // A zero-length translation moves the menu off-screen at once, and the container
                // is hidden so the page starts with the menu closed.
                TaskMenuContentContainer.TranslateTo(_offscreenMenuPosition.Value.X, _offscreenMenuPosition.Value.Y, 0, Easing.Linear);
                TaskMenuContainer.IsVisible = false;
            }
        }
    }
}
