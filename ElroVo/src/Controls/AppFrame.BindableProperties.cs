/*
 * Registers the bindable properties of the AppFrame grid control as static fields, each tied
 * through nameof to the instance member of the same name, so XAML bindings and styles can set
 * title bar, button, toast, overlay, image carousel, menu and counter state. Several fields attach
 * a static propertyChanged callback, which Xamarin.Forms runs only after a value different from
 * the current one is stored. The rest only hold values for the control's other members to read.
 * Strings default to empty rather than null, commands and views default to null, and most flags
 * default to false.
 */
using System.Windows.Input;
using FFImageLoading.Forms;
using FreshMvvm;
using Talteto.Models.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AppFrame : Grid
	{
		/// <summary>
		/// Like the secondary and back button flags below, this defaults to false, so a page has to
		/// opt in to each button.
		/// </summary>
		public static readonly BindableProperty ShowPrimaryButtonProperty = BindableProperty.Create(nameof(ShowPrimaryButton), typeof(bool), typeof(AppFrame), default(bool));

		public static readonly BindableProperty PrimaryButtonIconProperty = BindableProperty.Create(nameof(PrimaryButtonIcon), typeof(string), typeof(AppFrame), string.Empty);

		public static readonly BindableProperty ShowSecondaryButtonProperty = BindableProperty.Create(nameof(ShowSecondaryButton), typeof(bool), typeof(AppFrame), default(bool));

		public static readonly BindableProperty SecondaryButtonIconProperty = BindableProperty.Create(nameof(SecondaryButtonIcon), typeof(string), typeof(AppFrame), string.Empty);

		public static readonly BindableProperty ShowBackButtonProperty = BindableProperty.Create(nameof(ShowBackButton), typeof(bool), typeof(AppFrame), default(bool));
       
		/// <summary>
		/// Starts transparent, and the callback runs only when a different colour is assigned, so
		/// assigning Transparent again does nothing.
		/// </summary>
		public static readonly BindableProperty ButtonBackgroundColorProperty = BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(AppFrame), Color.Transparent,
			propertyChanged: OnButtonBackgroundColorChanged);
        
		public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(AppFrame), string.Empty);

		/// <summary>
		/// Unlike most flags here, ShowTitleBar and ShowTitleBarShadow default to true, so a page
		/// sets them to false to opt out.
		/// </summary>
		public static readonly BindableProperty ShowTitleBarProperty = BindableProperty.Create(nameof(ShowTitleBar), typeof(bool), typeof(AppFrame), true);
        
		public static readonly BindableProperty ShowTitleBarShadowProperty = BindableProperty.Create(nameof(ShowTitleBarShadow), typeof(bool), typeof(AppFrame), true);

		/// <summary>
		/// Starts in BackgroundColor mode, and each change to a different mode calls
		/// OnTitleBarModePropertyChanged with both the old and the new value.
		/// </summary>
		public static readonly BindableProperty TitleBarModeProperty = BindableProperty.Create(nameof(TitleBarMode), typeof(TitleBarMode), typeof(AppFrame), TitleBarMode.BackgroundColor,
			propertyChanged: OnTitleBarModePropertyChanged);

		public static readonly BindableProperty IsModalProperty = BindableProperty.Create(nameof(IsModal), typeof(bool), typeof(AppFrame), false,
			propertyChanged: OnIsModalPropertyChanged);

		public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(AppFrame), false,
			propertyChanged: OnIsModalPropertyChanged);
        
		public static readonly BindableProperty UsesSafeAreasProperty = BindableProperty.Create(nameof(UsesSafeAreas), typeof(bool), typeof(AppFrame), false,
			propertyChanged: OnUsesSafeAreasPropertyChanged);
        
		public static readonly BindableProperty ShowImageCarouselProperty = BindableProperty.Create(nameof(ShowImageCarousel), typeof(bool), typeof(AppFrame), false,
			propertyChanged: OnShowImageCarouselPropertyChanged);

		public static readonly BindableProperty CloseImageOverlayCommandProperty = BindableProperty.Create(nameof(CloseImageOverlayCommand), typeof(ICommand), typeof(AppFrame), null);

		public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(System.Collections.Generic.IList<string>), typeof(Talteto.Shared.Controls.ImageCarousel), null);

		public static readonly BindableProperty ToastIconProperty = BindableProperty.Create(nameof(ToastIcon), typeof(string), typeof(AppFrame), string.Empty);

		public static readonly BindableProperty ToastMessageProperty = BindableProperty.Create(nameof(ToastMessage), typeof(string), typeof(AppFrame), string.Empty);

		public static readonly BindableProperty ToastCommandProperty = BindableProperty.Create(nameof(ToastCommand), typeof(ICommand), typeof(AppFrame), null);

		/// <summary>
		/// This is the only property here created with BindingMode.TwoWay, so when the control
		/// itself assigns ShowToast, the new value is written back to the bound source as well.
		/// </summary>
		public static readonly BindableProperty ShowToastProperty = BindableProperty.Create(nameof(ShowToast), typeof(bool), typeof(AppFrame), false, BindingMode.TwoWay,
			propertyChanged: OnShowToastPropertyChanged);

		public static readonly BindableProperty ToastDurationProperty = BindableProperty.Create(nameof(ToastDuration), typeof(int), typeof(AppFrame), default(int));

		public static readonly BindableProperty ToastMarginProperty = BindableProperty.Create(nameof(ToastMargin), typeof(Thickness), typeof(AppFrame), default(Thickness));

		public static readonly BindableProperty ToastBackgroundColorProperty = BindableProperty.Create(nameof(ToastBackgroundColor), typeof(Color), typeof(AppFrame), default(Color));

		/// <summary>
		/// Content and OverlayContent take a View, default to null and register no change callback.
		/// </summary>
		public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(AppFrame), null);

		public static readonly BindableProperty OverlayContentProperty = BindableProperty.Create(nameof(OverlayContent), typeof(View), typeof(AppFrame), null);

		public static readonly BindableProperty OverlayControlTemplateProperty = BindableProperty.Create(nameof(OverlayControlTemplate), typeof(ControlTemplate), typeof(AppFrame), null);

		/// <summary>
		/// The two content-placement flags default to false and each has its own callback, so each
		/// one can be toggled without touching the other.
		/// </summary>
		public static readonly BindableProperty ContentShouldGoUnderTitleBarProperty = BindableProperty.Create(nameof(ContentShouldGoUnderTitleBar), typeof(bool), typeof(AppFrame), default(bool),
			propertyChanged: OnContentShouldGoUnderTitleBarPropertyChanged);
        
		public static readonly BindableProperty ContentShouldGoUnderMenuBarProperty = BindableProperty.Create(nameof(ContentShouldGoUnderMenuBar), typeof(bool), typeof(AppFrame), default(bool),
			propertyChanged: OnContentShouldGoUnderMenuBarPropertyChanged);

		/// <summary>
		/// default(MenuMode) is the enum's zero value, whichever member that is.
		/// </summary>
		public static readonly BindableProperty MenuModeProperty = BindableProperty.Create(nameof(MenuMode), typeof(MenuMode), typeof(AppFrame), default(MenuMode),
			propertyChanged: OnMenuModePropertyChanged);

		public static readonly BindableProperty ShowOverlayProperty = BindableProperty.Create(nameof(ShowOverlay), typeof(bool), typeof(AppFrame), false,
			propertyChanged: OnShowOverlayPropertyChanged);

		public static readonly BindableProperty SecondaryCommandProperty = BindableProperty.Create(nameof(SecondaryCommand), typeof(ICommand), typeof(AppFrame), null);

        /// <summary>
        /// Each of the four counter properties has its own callback, so changing the text,
        /// visibility or either colour only triggers the handler for that one value; CounterText
        /// starts empty and ShowCounter starts false.
        /// </summary>
        public static readonly BindableProperty CounterTextProperty = BindableProperty.Create(nameof(CounterText), typeof(string), typeof(AppFrame), string.Empty, propertyChanged: OnCounterTextChanged);
        
        public static readonly BindableProperty ShowCounterProperty = BindableProperty.Create(nameof(ShowCounter), typeof(bool), typeof(AppFrame), false, propertyChanged: OnShowCounterPropertyChanged);

        public static readonly BindableProperty CounterBackgroundColorProperty = BindableProperty.Create(nameof(CounterBackgroundColor), typeof(Color), typeof(AppFrame), default(Color), propertyChanged: OnCounterBackgroundColorPropertyChanged);

        public static readonly BindableProperty CounterTextColorProperty = BindableProperty.Create(nameof(CounterTextColor), typeof(Color), typeof(AppFrame), default(Color), propertyChanged: OnCounterTextColorPropertyChanged);

    }
}
