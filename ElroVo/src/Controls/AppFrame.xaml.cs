/*
 * Hosts a page's content in a Grid together with a title bar, back, primary and secondary buttons,
 * a task menu, a main menu, a toast, an image carousel and an overlay, and XAML children written
 * inside the frame go to its Content property. Most settings are bindable properties whose CLR
 * setters skip equal values, call SetValue and then OnPropertyChanged. Static handlers with the
 * BindableProperty change-callback signature turn new values into layout work, either by moving
 * grids between rows or by calling instance methods such as SetTitleBarMode, SetMenuMode,
 * ShowToastView and ShowOverlayView. The constructor must run InitializeComponent first, because
 * it then wires size handlers on named children and applies the starting title bar and menu modes.
 * The frame's BindingContext is copied into Content and OverlayContent whenever it changes.
 */
using FreshMvvm;
using FormsToolkit;
using Talteto.Models.Enums;
using Talteto.Shared.Arguments;
using Talteto.Shared.Controls;
using Talteto.Shared.Helpers;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Pages;
using Talteto.Shared.Services.Interfaces;
using PanCardView.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Rectangle = Xamarin.Forms.Rectangle;

namespace ElroVo.Controls
{
    [ContentProperty(nameof(Content))]
    public partial class AppFrame : Grid
    {
        /// <summary>
        /// Resolved once from the FreshMvvm IoC container in the constructor; being readonly, it
        /// cannot be swapped afterwards.
        /// </summary>
        private readonly ITrackerService _trackerService;
        private bool _isMenuOpen;

        public event EventHandler<OverlayVisibilityEventArgs> OverlayVisibilityChanged;

        /// <summary>
        /// Plain CLR property with no BindableProperty behind it, so it can be a binding source
        /// through PropertyChanged but not a binding target; the equality check keeps
        /// PropertyChanged quiet when the state is unchanged.
        /// </summary>
        public bool IsMenuOpen
        {
            get => _isMenuOpen;
            set
            {
                if (_isMenuOpen == value)
                    return;

                _isMenuOpen = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Taken from DependencyService in the constructor, which gives null when no platform
        /// implementation is registered, so OnUsesSafeAreasPropertyChanged checks it before use.
        /// </summary>
        protected IStatusBar _statusBar;

        private readonly double _taskMenuHeight;

        private Rectangle? _initialMenuPosition;
        private Rectangle? _offscreenMenuPosition;

        private Rectangle? _initialMainMenuPosition;
        private Rectangle? _closeMainMenuPosition;

        double x, y;

        /// <summary>
        /// Every bindable property in this class follows this pattern: return on an equal value,
        /// store it with SetValue, then raise PropertyChanged under the caller's member name.
        /// Bindings write through SetValue directly and skip this setter, so per-value logic
        /// belongs in the static change handlers, not here.
        /// </summary>
        public bool ShowPrimaryButton
        {
            get => (bool)GetValue(ShowPrimaryButtonProperty);
            set
            {
                if (ShowPrimaryButton == value)
                    return;

                SetValue(ShowPrimaryButtonProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Equals compares strings by value, so assigning the same icon name again, or null over
        /// null, does nothing.
        /// </summary>
        public string PrimaryButtonIcon
        {
            get => (string)GetValue(PrimaryButtonIconProperty);
            set
            {
                if (Equals(PrimaryButtonIcon, value))
                    return;

                SetValue(PrimaryButtonIconProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowSecondaryButton
        {
            get => (bool)GetValue(ShowSecondaryButtonProperty);
            set
            {
                if (ShowSecondaryButton == value)
                    return;

                SetValue(ShowSecondaryButtonProperty, value);
                OnPropertyChanged();
            }
        }

        public string SecondaryButtonIcon
        {
            get => (string)GetValue(SecondaryButtonIconProperty);
            set
            {
                if (Equals(SecondaryButtonIcon, value))
                    return;

                SetValue(SecondaryButtonIconProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowBackButton
        {
            get => (bool)GetValue(ShowBackButtonProperty);
            set
            {
                if (ShowBackButton == value)
                    return;

                SetValue(ShowBackButtonProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Color is a struct compared by its components, so a color equal to the current one is
        /// dropped here.
        /// </summary>
        public Color ButtonBackgroundColor
        {
            get => (Color)GetValue(ButtonBackgroundColorProperty);
            set
            {
                if (ButtonBackgroundColor == value)
                    return;

                SetValue(ButtonBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                if (Equals(Title, value))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowTitleBar
        {
            get => (bool)GetValue(ShowTitleBarProperty);
            set
            {
                if (ShowTitleBar == value)
                    return;

                SetValue(ShowTitleBarProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowTitleBarShadow
        {
            get => (bool)GetValue(ShowTitleBarShadowProperty);
            set
            {
                if (ShowTitleBarShadow == value)
                    return;

                SetValue(ShowTitleBarShadowProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor applies this value through SetTitleBarMode once, because a
        /// BindableProperty's default value never raises its change callback.
        /// </summary>
        public TitleBarMode TitleBarMode
        {
            get => (TitleBarMode)GetValue(TitleBarModeProperty);
            set
            {
                if (TitleBarMode == value)
                    return;

                SetValue(TitleBarModeProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsModal
        {
            get => (bool)GetValue(IsModalProperty);
            set
            {
                if (IsModal == value)
                    return;

                SetValue(IsModalProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set
            {
                if (IsLoading == value)
                    return;

                SetValue(IsLoadingProperty, value);
                OnPropertyChanged();
            }
        }

        public bool UsesSafeAreas
        {
            get => (bool)GetValue(UsesSafeAreasProperty);
            set
            {
                if (UsesSafeAreas == value)
                    return;

                SetValue(UsesSafeAreasProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies the new color onto the back, primary and secondary buttons so all three share one
        /// background.
        /// </summary>
        private static void OnButtonBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    taskFrame.BackButton.BackgroundColor = (Color)newValue;
                    taskFrame.PrimaryButton.BackgroundColor = (Color)newValue;
                    taskFrame.SecondaryButton.BackgroundColor = (Color)newValue;
                }
            }
        }

        /// <summary>
        /// Re-runs SetTitleBarMode with the current TitleBarMode rather than anything from
        /// newValue, so the title bar is set up again whenever IsModal changes.
        /// </summary>
        private static void OnIsModalPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    taskFrame.SetTitleBarMode(taskFrame.TitleBarMode);
                }
            }
        }

        /// <summary>
        /// Hands the new mode straight to SetTitleBarMode, which does the actual title bar work.
        /// </summary>
        private static void OnTitleBarModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    taskFrame.SetTitleBarMode((TitleBarMode)newValue);
                }
            }
        }

        /// <summary>
        /// True collapses the status row to 0; false sizes it to the status bar height, for example
        /// 24 when StatusbarHeight reports 24. If no IStatusBar is available, or this runs before
        /// the constructor has resolved _statusBar, the row height is left as it is.
        /// </summary>
        private static void OnUsesSafeAreasPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame && newValue is bool value)
                {
                    if (taskFrame._statusBar != null)
                        taskFrame.StatusRowDefinition.Height = value ? 0 : taskFrame._statusBar.StatusbarHeight;
                }
            }
        }

        /// <summary>
        /// Equals on a list compares references, so assigning the same list instance again after
        /// editing its items is ignored by this setter.
        /// </summary>
        public IList<string> Images
        {
            get => (IList<string>)GetValue(ImagesProperty);
            set
            {
                if (Equals(Images, value))
                    return;

                SetValue(ImagesProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShowImageCarousel
        {
            get => (bool)GetValue(ShowImageCarouselProperty);
            set
            {
                if (ShowImageCarousel == value)
                    return;

                SetValue(ShowImageCarouselProperty, value);
                OnPropertyChanged();
            }
        }

        public System.Windows.Input.ICommand CloseImageOverlayCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(CloseImageOverlayCommandProperty);
            set
            {
                if (Equals(CloseImageOverlayCommand, value))
                    return;

                SetValue(CloseImageOverlayCommandProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True builds a fresh ImageCarousel and adds it to appFrame; false removes the first
        /// ImageCarousel found there. The carousel exists only while the flag is true, so its
        /// bindings are rebuilt on each show.
        /// </summary>
        private static void OnShowImageCarouselPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (newValue is bool value)
                {
                    if (value)
                    {
                        ImageCarousel carousel = new ImageCarousel();
                        // nameof only supplies the strings "Images" and
                        // "CloseImageOverlayCommand", and no Source is set, so these paths resolve
                        // against the carousel's inherited BindingContext, not against this
                        // frame's own Images and CloseImageOverlayCommand properties.
                        carousel.SetBinding(ImageCarousel.ImagesProperty, nameof(Images));
                        carousel.SetBinding(ImageCarousel.CloseCommandProperty, nameof(CloseImageOverlayCommand));

                        // Row 0 with a span of 5 covers rows 0 to 4, so the carousel lies over the
                        // whole frame, status and title rows included.
                        Grid.SetRow(carousel, 0);
                        Grid.SetRowSpan(carousel, 5);
                        (bindable as AppFrame).appFrame.Children.Add(carousel);
                    }
                    else
                    {
                        // A missing carousel is tolerated: FirstOrDefault returns null and nothing
                        // is removed.
                        View carousel = (bindable as AppFrame).appFrame.Children.FirstOrDefault(x => x is ImageCarousel);
                        if (carousel != null)
                            (bindable as AppFrame).appFrame.Children.Remove(carousel);
                    }
                }
            }
        }

        public Color ToastBackgroundColor
        {
            get => (Color)GetValue(ToastBackgroundColorProperty);
            set
            {
                if (ToastBackgroundColor == value)
                    return;

                SetValue(ToastBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public Thickness ToastMargin
        {
            get => (Thickness)GetValue(ToastMarginProperty);
            set
            {
                if (ToastMargin == value)
                    return;

                SetValue(ToastMarginProperty, value);
                OnPropertyChanged();
            }
        }

        public string ToastIcon
        {
            get => (string)GetValue(ToastIconProperty);
            set
            {
                if (Equals(ToastIcon, value))
                    return;

                SetValue(ToastIconProperty, value);
                OnPropertyChanged();
            }
        }

        public System.Windows.Input.ICommand ToastCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ToastCommandProperty);
            set
            {
                if (Equals(ToastCommand, value))
                    return;

                SetValue(ToastCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public string ToastMessage
        {
            get => (string)GetValue(ToastMessageProperty);
            set
            {
                if (Equals(ToastMessage, value))
                    return;

                SetValue(ToastMessageProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read only by OnShowToastPropertyChanged at the moment ShowToast turns true, so changing
        /// it while a toast is showing schedules nothing new.
        /// </summary>
        public int ToastDuration
        {
            get => (int)GetValue(ToastDurationProperty);
            set
            {
                if (ToastDuration == value)
                    return;

                SetValue(ToastDurationProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Because both this setter and the change callback react only to real changes, setting
        /// true while it is already true does not show the toast again; it has to go back to false
        /// first.
        /// </summary>
        public bool ShowToast
        {
            get => (bool)GetValue(ShowToastProperty);
            set
            {
                if (ShowToast == value)
                    return;

                SetValue(ShowToastProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True shows the toast and, for a positive ToastDuration, also calls HideToastView with
        /// that duration; false calls HideToastView with 0.
        /// </summary>
        private static void OnShowToastPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame && newValue is bool value)
                {
                    if (value)
                    {
                        taskFrame.ShowToastView();
                        
                        // A ToastDuration of 0 or less skips the timed hide call, so the toast
                        // stays until ShowToast is set to false.
                        if (taskFrame.ToastDuration > 0)
                            taskFrame.HideToastView(taskFrame.ToastDuration);
                    }
                    else
                    {
                        taskFrame.HideToastView(0);
                    }
                }
            }
        }

        public System.Windows.Input.ICommand SecondaryCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(SecondaryCommandProperty);
            set
            {
                if (Equals(SecondaryCommand, value))
                    return;

                SetValue(SecondaryCommandProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Named in the ContentProperty attribute, so elements nested inside the frame in XAML land
        /// here; OnBindingContextChanged gives it the frame's BindingContext.
        /// </summary>
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set
            {
                if (Equals(Content, value))
                    return;

                SetValue(ContentProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Receives the frame's BindingContext the same way Content does, whenever that context
        /// changes.
        /// </summary>
        public View OverlayContent
        {
            get => (View)GetValue(OverlayContentProperty);
            set
            {
                if (Equals(OverlayContent, value))
                    return;

                SetValue(OverlayContentProperty, value);
                OnPropertyChanged();
            }
        }

        public ControlTemplate OverlayControlTemplate
        {
            get => (ControlTemplate)GetValue(OverlayControlTemplateProperty);
            set
            {
                if (Equals(OverlayControlTemplate, value))
                    return;

                SetValue(OverlayControlTemplateProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Applied through SetMenuMode on a change and once in the constructor, since a default
        /// value raises no change callback.
        /// </summary>
        public MenuMode MenuMode
        {
            get => (MenuMode)GetValue(MenuModeProperty);
            set
            {
                if (MenuMode == value)
                    return;

                SetValue(MenuModeProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Works with ContentShouldGoUnderMenuBar; the two handlers below must keep producing the
        /// same row table, or the layout would depend on which flag was set last.
        /// </summary>
        public bool ContentShouldGoUnderTitleBar
        {
            get => (bool)GetValue(ContentShouldGoUnderTitleBarProperty);
            set
            {
                if (ContentShouldGoUnderTitleBar == value)
                    return;

                SetValue(ContentShouldGoUnderTitleBarProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ContentShouldGoUnderMenuBar
        {
            get => (bool)GetValue(ContentShouldGoUnderMenuBarProperty);
            set
            {
                if (ContentShouldGoUnderMenuBar == value)
                    return;

                SetValue(ContentShouldGoUnderMenuBarProperty, value);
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


        /// <summary>
        /// Places ContentGrid, LoadingGrid and SavingGrid by the same row and span, so loading and
        /// saving layers always cover exactly the content area. Rows 0 and 1 lie above the content
        /// row 2 and row 3 below it. Neither flag gives row 2 span 1; menu only gives row 2 span 2;
        /// title only gives row 0 span 3; both give row 0 span 4.
        /// </summary>
        private static void OnContentShouldGoUnderMenuBarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    if ((bool)newValue)
                    {
                        // Both flags set: start at row 0 and span 4, so the content runs from the
                        // top through row 3.
                        if (taskFrame.ContentShouldGoUnderTitleBar)
                        {
                            Grid.SetRow(taskFrame.ContentGrid, 0);
                            Grid.SetRow(taskFrame.LoadingGrid, 0);
                            Grid.SetRow(taskFrame.SavingGrid, 0);
                            Grid.SetRowSpan(taskFrame.ContentGrid, 4);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 4);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 4);
                        }
                        else
                        {
                            // Menu flag only: start at row 2 and span rows 2 and 3.
                            Grid.SetRow(taskFrame.ContentGrid, 2);
                            Grid.SetRow(taskFrame.LoadingGrid, 2);
                            Grid.SetRow(taskFrame.SavingGrid, 2);
                            Grid.SetRowSpan(taskFrame.ContentGrid, 2);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 2);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 2);
                        }
                    }
                    else
                    {
                        // Menu flag cleared, title flag set: rows 0 to 2, stopping above row 3.
                        if (taskFrame.ContentShouldGoUnderTitleBar)
                        {
                            Grid.SetRow(taskFrame.ContentGrid, 0);
                            Grid.SetRow(taskFrame.LoadingGrid, 0);
                            Grid.SetRow(taskFrame.SavingGrid, 0);
                            Grid.SetRowSpan(taskFrame.ContentGrid, 3);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 3);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 3);
                        }
                        else
                        {
                            // Neither flag: the content keeps to its own row 2.
                            Grid.SetRow(taskFrame.ContentGrid, 2);
                            Grid.SetRow(taskFrame.LoadingGrid, 2);
                            Grid.SetRow(taskFrame.SavingGrid, 2);
                            Grid.SetRowSpan(taskFrame.ContentGrid, 1);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 1);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same row table as OnContentShouldGoUnderMenuBarPropertyChanged, seen from the title bar
        /// side, plus the header background. Going under the title bar moves the three grids to row
        /// 0; otherwise they start at row 2, and the span grows by one when
        /// ContentShouldGoUnderMenuBar is also true.
        /// </summary>
        private static void OnContentShouldGoUnderTitleBarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    if ((bool)newValue)
                    {
                        // A transparent header lets content that now starts at row 0 show through
                        // behind the title bar.
                        taskFrame.BaseHeaderGrid.BackgroundColor = Color.Transparent;
                        Grid.SetRow(taskFrame.ContentGrid, 0);
                        Grid.SetRow(taskFrame.LoadingGrid, 0);
                        Grid.SetRow(taskFrame.SavingGrid, 0);

                        // Title and menu flags together: span 4 covers rows 0 to 3; title alone:
                        // span 3 stops above row 3.
                        if (taskFrame.ContentShouldGoUnderMenuBar)
                        {
                            Grid.SetRowSpan(taskFrame.ContentGrid, 4);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 4);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 4);
                        }
                        else
                        {
                            Grid.SetRowSpan(taskFrame.ContentGrid, 3);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 3);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 3);
                        }
                    }
                    else
                    {
                        // Returning to normal layout restores the header's solid background from
                        // the "white" resource.
                        taskFrame.BaseHeaderGrid.BackgroundColor = ResourceFinder.Get<Color>("white");

                        Grid.SetRow(taskFrame.ContentGrid, 2);
                        Grid.SetRow(taskFrame.LoadingGrid, 2);
                        Grid.SetRow(taskFrame.SavingGrid, 2);
                        
                        // Starting at row 2, a span of 2 reaches into row 3 when the menu flag is
                        // set; otherwise the content keeps to row 2 alone.
                        if (taskFrame.ContentShouldGoUnderMenuBar)
                        {
                            Grid.SetRowSpan(taskFrame.ContentGrid, 2);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 2);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 2);
                        }
                        else
                        {
                            Grid.SetRowSpan(taskFrame.ContentGrid, 1);
                            Grid.SetRowSpan(taskFrame.LoadingGrid, 1);
                            Grid.SetRowSpan(taskFrame.SavingGrid, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The menu layout itself is done by SetMenuMode; this only forwards the new value.
        /// </summary>
        private static void OnMenuModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame)
                {
                    taskFrame.SetMenuMode((MenuMode)newValue);
                }
            }
        }

        /// <summary>
        /// Turns the flag into a single call of ShowOverlayView or HideOverlayView; a value that is
        /// not a bool is ignored.
        /// </summary>
        private static void OnShowOverlayPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable != null)
            {
                if (bindable is AppFrame taskFrame && newValue is bool value)
                {
                    if (value)
                    {
                        taskFrame.ShowOverlayView();
                    }
                    else
                    {
                        taskFrame.HideOverlayView();
                    }   
                }
            }
        }

        /// <summary>
        /// The order matters: named elements such as TaskMenuContentContainer and MainMenuContainer
        /// exist only after InitializeComponent, and the mode setup below reads values that XAML
        /// may have set by then.
        /// </summary>
        public AppFrame()
        {
            InitializeComponent();

            // Taken from the FreshMvvm IoC container rather than a constructor parameter, so XAML
            // can create the frame with no arguments.
            _trackerService = FreshMvvm.FreshIOC.Container.Resolve<ITrackerService>();

            // The size handlers run whenever the task menu content or the main menu is laid out
            // again.
            TaskMenuContentContainer.SizeChanged += TaskMenuContentContainer_SizeChanged;
            MainMenuContainer.SizeChanged += MainMenuContainer_SizeChanged;

            // Applies the current title bar and menu modes once, since their change callbacks
            // never fire for default values.
            SetTitleBarMode(TitleBarMode);
            SetMenuMode(MenuMode);

            // Resolved after SetTitleBarMode and SetMenuMode, so a UsesSafeAreas change raised
            // before this line finds it null and leaves the status row alone.
            _statusBar = DependencyService.Get<IStatusBar>();

            // Any publisher of the "ToggleTaskMenu" message through MessagingService.Current makes
            // this frame call ToggleTaskMenu, with no check of which page sent it.
            MessagingService.Current.Subscribe("ToggleTaskMenu",
            (service) =>
            {
                ToggleTaskMenu();
            });
        }

        /// <summary>
        /// After the base update, the frame's BindingContext is copied into Content and
        /// OverlayContent so bindings inside the page content resolve against the same view model
        /// as the frame.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Content set after the last BindingContext change is not covered by this method; a
            // null view is skipped.
            if (Content != null)
                BindableObject.SetInheritedBindingContext(Content, BindingContext);

            if (OverlayContent != null)
                BindableObject.SetInheritedBindingContext(OverlayContent, BindingContext);
        }
    }
}
