/*
 * Builds a base page whose look is driven by properties. Each bindable-backed property reads and
 * writes through GetValue/SetValue and sends a change notification only when the value really
 * differs. Each static handler takes (bindable, oldValue, newValue), returns unless the object is
 * a BaseContentPage, and copies newValue onto one or more named child views from the page's XAML,
 * such as the title label, the header buttons, the counter badge, the connection status and the
 * overlay button. The layout handler moves the content, loading and saving grids between rows and
 * reads ContentShouldGoUnderTitleBar at that moment, so that flag needs its final value before
 * ContentShouldGoUnderMenuBar changes. The class is marked obsolete in favour of BasePage.
 */
using System;
using System.Collections.Generic;
using Talteto.Models;
using Talteto.Models.Enums;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages
{
    /// <summary>
    /// A base content page governing the default views for all pages.
    /// </summary>
    [Obsolete("Please use BasePage instead. This will stick around for a bit to see if missed anything somewhere while converting over.")]
    public partial class BaseContentPage : ContentPage
    {
        bool _isMenuOpen;
        protected IStatusBar _statusBar;

        double _taskMenuHeight;
        readonly IConnectivityService _connectivityService;
        readonly ITrackerService _trackerService;

        Rectangle? _initialMenuPosition;
        Rectangle? _offscreenMenuPosition;
        Rectangle? _initialMainMenuPosition;
        Rectangle? _closeMainMenuPosition;

        Color? _savedStatusBarColor;
        Color? _savedNavigationBarColor;
        double _lastX;
        double _lastY;

        private bool hasLightStatusBar;
        /// <summary>
        /// A plain CLR property, not bindable, with no handler in this class. It notifies listeners
        /// under its own name only when the stored bool actually flips, so assigning the same value
        /// twice raises nothing.
        /// </summary>
        public bool HasLightStatusBar
        {
            get => hasLightStatusBar;
            set 
            {
                if (hasLightStatusBar == value) return;
                hasLightStatusBar = value;
                OnPropertyChanged(nameof(HasLightStatusBar));
            }
        }

        /// <summary>
        /// Exposes the Children list of BaseContentGrid. Views added here land in the grid that
        /// OnContentShouldGoUnderMenuBarPropertyChanged moves between rows, so they follow the
        /// ContentShouldGoUnder settings.
        /// </summary>
        public IList<View> BasePageContent => this.BaseContentGrid.Children;

        /// <summary>
        /// Like BasePageContent, these hand out the Children lists of the overlay grid and the
        /// overlay button container, so adding to them places views inside those containers.
        /// </summary>
        public IList<View> BaseOverlayContent => BaseOverlayContentGrid.Children;
        public IList<View> BaseOverlayButtons => BaseOverlayButtonsContent.Children;

        /// <summary>
        /// Equal values return early, so SetValue and the extra OnPropertyChanged run only on a
        /// real change. The setter never touches SecondaryButton itself;
        /// OnShowSecondaryButtonChanged is the code that sets its visibility.
        /// </summary>
        public bool ShowSecondaryButton
        {
            get => (bool)GetValue(ShowSecondaryButtonProperty);
            set
            {
                if (ShowSecondaryButton == value) return;
                SetValue(ShowSecondaryButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public string SecondaryButtonIcon
        {
            get => (string)GetValue(SecondaryButtonIconProperty);
            set
            {
                // Ordinal comparison treats strings that differ only in letter case, such as "a"
                // and "A", as different, so such a change is stored and notified.
                if (string.Equals(SecondaryButtonIcon, value, StringComparison.Ordinal)) return;
                SetValue(SecondaryButtonIconProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Static handler: does nothing for null or for any object that is not a BaseContentPage
        /// (derived pages pass the is test), then shows or hides SecondaryButton from the new bool.
        /// </summary>
        private static void OnShowSecondaryButtonChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            baseContentPage.SecondaryButton.IsVisible = (bool)newValue;
        }

        private static void OnSecondaryButtonIconChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage)) return;

            // The secondary icon goes to RightButtonIcon, while the primary icon goes to
            // LeftButtonIcon in OnPrimaryButtonIconChanged.
            baseContentPage.RightButtonIcon.Text = (string)newValue;
        }

        public bool ShowPrimaryButton
        {
            get => (bool)GetValue(ShowPrimaryButtonProperty);
            set
            {
                if (ShowPrimaryButton == value) return;
                SetValue(ShowPrimaryButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public string PrimaryButtonIcon
        {
            get => (string)GetValue(PrimaryButtonIconProperty);
            set
            {
                if (string.Equals(PrimaryButtonIcon, value, StringComparison.Ordinal)) return;
                SetValue(PrimaryButtonIconProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets PrimaryButton visibility from the new bool, but only while no back button is
        /// requested.
        /// </summary>
        private static void OnShowPrimaryButtonChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;
            // While ShowBackButton is true, the primary button's visibility is left as it is, so
            // ShowPrimaryButton = true has no visible effect then. OnShowBackButtonChanged sets
            // only BackButton, so clearing ShowBackButton later does not reapply this flag.
            if (baseContentPage.ShowBackButton) return;

            baseContentPage.PrimaryButton.IsVisible = (bool)newValue;
        }

        private static void OnPrimaryButtonIconChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // A null icon string sets the label's Text to null; no default glyph is substituted.
            baseContentPage.LeftButtonIcon.Text = (string)newValue;
        }

        public string CounterText
        {
            get => (string)GetValue(CounterTextProperty);
            set
            {
                // Same ordinal rule as the icon properties: a change in letter case alone, such as
                // "3a" to "3A", still updates the counter.
                if (string.Equals(CounterText, value, StringComparison.Ordinal)) return;
                SetValue(CounterTextProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowCounter
        {
            get => (bool)GetValue(ShowCounterProperty);
            set
            {
                if (ShowCounter == value) return;
                SetValue(ShowCounterProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Color is a struct, so == compares the two colours by value; a separately built colour
        /// with the same components is treated as unchanged and skips the update.
        /// </summary>
        public Color CounterBackgroundColor
        {
            get => (Color)GetValue(CounterBackgroundColorProperty);
            set
            {
                if (CounterBackgroundColor == value) return;
                SetValue(CounterBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public Color CounterTextColor
        {
            get => (Color)GetValue(CounterTextColorProperty);
            set
            {
                if (CounterTextColor == value) return;
                SetValue(CounterTextColorProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The counter badge is split into parts. CounterLabel takes the text and the text colour,
        /// CounterBackground takes the fill, and Counter is the container whose visibility
        /// ShowCounter controls.
        /// </summary>
        private static void OnCounterTextColorPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            baseContentPage.CounterLabel.TextColor = (Color)newValue;
        }

        private static void OnCounterBackgroundColorPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            baseContentPage.CounterBackground.BackgroundColor = (Color)newValue;
        }

        private static void OnCounterTextChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // The new string is assigned as is, with no formatting or truncation; a count of 12
            // must arrive as the text "12".
            baseContentPage.CounterLabel.Text = (string)newValue;
        }

        private static void OnShowCounterPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // Hides the whole Counter container rather than the label, so the text and its
            // background appear and disappear together.
            baseContentPage.Counter.IsVisible = (bool)newValue;
        }

        public bool ShowConnectionStatus
        {
            get => (bool)GetValue(ShowConnectionStatusProperty);
            set
            {
                if (ShowConnectionStatus == value) return;
                SetValue(ShowConnectionStatusProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnShowConnectionStatusPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // Only visibility is handled here; the contents of ConnectionStatus are not changed by
            // this class.
            baseContentPage.ConnectionStatus.IsVisible = (bool)newValue;
        }

        public bool ShowOverlayCloseButton
        {
            get => (bool)GetValue(ShowOverlayCloseButtonProperty);
            set
            {
                if (ShowOverlayCloseButton == value) return;
                SetValue(ShowOverlayCloseButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowOverlayPrimaryButton
        {
            get => (bool)GetValue(ShowOverlayPrimaryButtonProperty);
            set
            {
                if (ShowOverlayPrimaryButton == value) return;
                SetValue(ShowOverlayPrimaryButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public Style OverlayPrimaryButtonStyle
        {
            get => (Style)GetValue(OverlayPrimaryButtonStyleProperty);
            set
            {
                // The static object.Equals counts two nulls as equal and otherwise defers to the
                // Style's own Equals, so clearing an already null style does nothing.
                if (Equals(OverlayPrimaryButtonStyle, value)) return;
                SetValue(OverlayPrimaryButtonStyleProperty, value);
                OnPropertyChanged();
            }
        }

        public string OverlayPrimaryButtonText
        {
            get => (string)GetValue(OverlayPrimaryButtonTextProperty);
            set
            {
                if (string.Equals(OverlayPrimaryButtonText, value, StringComparison.Ordinal)) return;
                SetValue(OverlayPrimaryButtonTextProperty, value);
                OnPropertyChanged();
            }
        }

        public Command OverlayPrimaryButtonCommand
        {
            get => (Command)GetValue(OverlayPrimaryButtonCommandProperty);
            set
            {
                // Command identity is decided by Equals, so assigning the same Command instance
                // again does not notify.
                if (Equals(OverlayPrimaryButtonCommand, value)) return;
                SetValue(OverlayPrimaryButtonCommandProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnShowOverlayCloseButtonPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // Shows or hides the overlay's close button; the overlay primary button is toggled
            // separately by ShowOverlayPrimaryButton.
            baseContentPage.OverlayCloseButton.IsVisible = (bool)newValue;
        }

        private static void OnShowOverlayPrimaryButtonPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            baseContentPage.OverlayPrimaryButton.IsVisible = (bool)newValue;
        }

        private static void OnOverlayPrimaryButtonStylePropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // Replaces the button's whole Style, so setters from the previous style no longer
            // apply unless the new style repeats them.
            baseContentPage.OverlayPrimaryButton.Style = (Style)newValue;
        }

        private static void OnOverlayPrimaryButtonTextPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // The null-conditional ToString turns a null value into null Text instead of throwing.
            baseContentPage.OverlayPrimaryButton.Text = newValue?.ToString();
        }

        private static void OnOverlayPrimaryButtonCommandPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;

            if (!(bindable is BaseContentPage baseContentPage))
            {
                return;
            }

            // Tapping OverlayPrimaryButton runs whatever Command was last assigned here; a null
            // value leaves the button with no command.
            baseContentPage.OverlayPrimaryButton.Command = (Command)newValue;
        }

        public bool DebugMode
        {
            // No handler in this class reacts to DebugMode; the value is only stored and notified.
            get => (bool)GetValue(DebugModeProperty);
            set
            {
                if (DebugMode == value) return;
                SetValue(DebugModeProperty, value);
                OnPropertyChanged();
            }
        }

        public string BasePageTitle
        {
            get => (string)GetValue(BasePageTitleProperty);
            // The title is stored exactly as given; only the label shows it in upper case, through
            // OnBasePageTitleChanged.
            set
            {
                if (string.Equals(BasePageTitle, value, StringComparison.Ordinal)) return;
                SetValue(BasePageTitleProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowBackButton
        {
            // Besides showing BackButton, this flag blocks OnShowPrimaryButtonChanged, so the back
            // and primary buttons are not both driven visible by the flags.
            get => (bool)GetValue(ShowBackButtonProperty);
            set
            {
                if (ShowBackButton == value) return;
                SetValue(ShowBackButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public Color ButtonBackgroundColor
        {
            // One colour serves all three header buttons; OnButtonBackgroundColorChanged writes it
            // to BackButton, PrimaryButton and SecondaryButton alike.
            get => (Color)GetValue(ButtonBackgroundColorProperty);
            set
            {
                if (ButtonBackgroundColor == value) return;
                SetValue(ButtonBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public int ButtonFontSize
        {
            // Stored as int; OnButtonFontSizeChanged widens it to the labels' double FontSize, so
            // fractional sizes cannot be expressed here.
            get => (int)GetValue(ButtonFontSizeProperty);
            set
            {
                if (ButtonFontSize == value) return;
                SetValue(ButtonFontSizeProperty, value);
                OnPropertyChanged();
            }
        }

        public TitleBarMode TitleBarMode
        {
            // Besides its own uses, this value is read by OnIsModalPropertyChanged, which passes
            // it to SetTitleBarMode again.
            get => (TitleBarMode)GetValue(TitleBarModeProperty);
            set
            {
                if (TitleBarMode == value) return;
                SetValue(TitleBarModeProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowTitleBar
        {
            get => (bool)GetValue(ShowTitleBarProperty);
            set
            {
                if (ShowTitleBar == value) return;
                SetValue(ShowTitleBarProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsModal
        {
            // A change here calls SetTitleBarMode with the current TitleBarMode, so a modal change
            // goes through the same path as a mode change.
            get => (bool)GetValue(IsModalProperty);
            set
            {
                if (IsModal == value) return;
                SetValue(IsModalProperty, value);
                OnPropertyChanged();
            }
        }

        public bool HasShadow
        {
            // Applied to HeaderPanel's HasShadow by OnHasShadowPropertyChanged.
            get => (bool)GetValue(HasShadowProperty);
            set
            {
                if (HasShadow == value) return;
                SetValue(HasShadowProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ContentShouldGoUnderTitleBar
        {
            // Nothing in this class reacts when only this flag changes.
            // OnContentShouldGoUnderMenuBarPropertyChanged reads it when the menu-bar flag
            // changes, so set this one first.
            get => (bool)GetValue(ContentShouldGoUnderTitleBarProperty);
            set
            {
                if (ContentShouldGoUnderTitleBar == value) return;
                SetValue(ContentShouldGoUnderTitleBarProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ContentShouldGoUnderMenuBar
        {
            // Changing this flag repositions the content, loading and saving grids, using the
            // title-bar flag's value at that moment.
            get => (bool)GetValue(ContentShouldGoUnderMenuBarProperty);
            set
            {
                if (ContentShouldGoUnderMenuBar == value) return;
                SetValue(ContentShouldGoUnderMenuBarProperty, value);
                OnPropertyChanged();
            }
        }

        public Color HeaderBackgroundColor
        {
            // No handler in this class applies this colour; it is only stored and notified.
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set
            {
                if (HeaderBackgroundColor == value) return;
                SetValue(HeaderBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public MenuMode MenuMode
        {
            // Stored and notified only; no handler in this class reacts to MenuMode.
            get => (MenuMode)GetValue(MenuModeProperty);
            set
            {
                if (MenuMode == value) return;
                SetValue(MenuModeProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnButtonBackgroundColorChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // The same colour goes to all three header buttons, so they cannot differ through this
            // property.
            baseContentPage.BackButton.BackgroundColor = (Color)newValue;
            baseContentPage.PrimaryButton.BackgroundColor = (Color)newValue;
            baseContentPage.SecondaryButton.BackgroundColor = (Color)newValue;
        }

        private static void OnButtonFontSizeChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // The int new value is widened to double for each icon label, so all three icons share
            // one size, for example 20 becomes 20.0.
            baseContentPage.BackButtonIcon.FontSize = (int)newValue;
            baseContentPage.LeftButtonIcon.FontSize = (int)newValue;
            baseContentPage.RightButtonIcon.FontSize = (int)newValue;
        }

        private static void OnBasePageTitleChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // ToUpper follows the current culture, and the null-conditional keeps a null title as
            // null text. Example: "Settings" is shown as "SETTINGS".
            baseContentPage.TitleLabel.Text = ((string)newValue)?.ToUpper();
        }

        private static void OnShowBackButtonChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // Only BackButton visibility is set; PrimaryButton is not shown or hidden again when
            // this flag changes.
            baseContentPage.BackButton.IsVisible = (bool)newValue;
        }

        private static void OnHasShadowPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // The header shadow follows HasShadow directly; no other header property is changed.
            baseContentPage.HeaderPanel.HasShadow = (bool)newValue;
        }

        private static void OnIsModalPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // Calls SetTitleBarMode with the current mode so that a change in IsModal takes effect
            // the same way a change in TitleBarMode does.
            baseContentPage.SetTitleBarMode(baseContentPage.TitleBarMode);
        }

        /// <summary>
        /// Places the content grid and its loading and saving overlays in the page's row grid. The
        /// start row comes from ContentShouldGoUnderTitleBar (0 under the title bar, else 2), and
        /// the span grows by one row when the content should also go under the menu bar. All three
        /// grids get the same row and span, so the overlays always cover exactly the content area.
        /// The callback fires only when this flag changes.
        /// </summary>
        private static void OnContentShouldGoUnderMenuBarPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable == null) return;
            if (!(bindable is BaseContentPage baseContentPage)) return;

            // This allows us to more easily set the titlebar and menu bar to display on top of the content
            // without altering the xaml too much
            if ((bool)newValue)
            {
                // Menu bar and title bar both covered: start at row 0 and span 4, so rows 0 to 3
                // hold the content.
                if (baseContentPage.ContentShouldGoUnderTitleBar)
                {
                    Grid.SetRow(baseContentPage.BaseContentGrid, 0);
                    Grid.SetRow(baseContentPage.LoadingGrid, 0);
                    Grid.SetRow(baseContentPage.SavingGrid, 0);
                    Grid.SetRowSpan(baseContentPage.BaseContentGrid, 4);
                    Grid.SetRowSpan(baseContentPage.LoadingGrid, 4);
                    Grid.SetRowSpan(baseContentPage.SavingGrid, 4);
                }
                else
                {
                    // Menu bar covered but not the title bar: start at row 2 and span 2, so rows 2
                    // and 3 hold the content and the rows above stay clear.
                    Grid.SetRow(baseContentPage.BaseContentGrid, 2);
                    Grid.SetRow(baseContentPage.LoadingGrid, 2);
                    Grid.SetRow(baseContentPage.SavingGrid, 2);
                    Grid.SetRowSpan(baseContentPage.BaseContentGrid, 2);
                    Grid.SetRowSpan(baseContentPage.LoadingGrid, 2);
                    Grid.SetRowSpan(baseContentPage.SavingGrid, 2);
                }
            }
            else
            {
                if (baseContentPage.ContentShouldGoUnderTitleBar)
                {
                    // Title bar covered but not the menu bar: start at row 0 and span 3, so rows 0
                    // to 2 hold the content and row 3 stays clear.
                    Grid.SetRow(baseContentPage.BaseContentGrid, 0);
                    Grid.SetRow(baseContentPage.LoadingGrid, 0);
                    Grid.SetRow(baseContentPage.SavingGrid, 0);
                    Grid.SetRowSpan(baseContentPage.BaseContentGrid, 3);
                    Grid.SetRowSpan(baseContentPage.LoadingGrid, 3);
                    Grid.SetRowSpan(baseContentPage.SavingGrid, 3);
                }
                else
                {
                    // Neither bar covered: row 2 with span 1, so the content fills only the row
                    // between the bars.
                    Grid.SetRow(baseContentPage.BaseContentGrid, 2);
                    Grid.SetRow(baseContentPage.LoadingGrid, 2);
                    Grid.SetRow(baseContentPage.SavingGrid, 2);
                    Grid.SetRowSpan(baseContentPage.BaseContentGrid, 1);
                    Grid.SetRowSpan(baseContentPage.LoadingGrid, 1);
                    Grid.SetRowSpan(baseContentPage.SavingGrid, 1);
                }
            }
        }
    }
}
