/*
 * Registers the bindable properties that configure the shared page chrome of BaseContentPage:
 * title bar, primary, secondary and back buttons, counter badge, connection status, overlay
 * buttons, content placement and menu. Each field is a static BindableProperty keyed by the name
 * of its instance property, so bindings, styles and XAML setters address it by that name. Every
 * property except DebugMode names a static callback that Xamarin.Forms invokes when the stored
 * value changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

using Talteto.Models.Enums;

namespace ElroVo.Pages
{
	public partial class BaseContentPage : ContentPage
	{
      /// <summary>
      /// Xamarin.Forms runs a propertyChanged callback only when a new value differs from the
      /// current one, so a page left at these defaults never triggers its callback; any chrome work
      /// a callback does for a non-default value does not happen for the default.
      /// </summary>
      public static readonly BindableProperty ShowSecondaryButtonProperty = BindableProperty.Create(nameof(ShowSecondaryButton), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowSecondaryButtonChanged);
      public static readonly BindableProperty SecondaryButtonIconProperty = BindableProperty.Create(nameof(SecondaryButtonIcon), typeof(string), typeof(BaseContentPage), string.Empty, propertyChanged: OnSecondaryButtonIconChanged);
      public static readonly BindableProperty ShowPrimaryButtonProperty = BindableProperty.Create(nameof(ShowPrimaryButton), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowPrimaryButtonChanged);
      public static readonly BindableProperty PrimaryButtonIconProperty = BindableProperty.Create(nameof(PrimaryButtonIcon), typeof(string), typeof(BaseContentPage), string.Empty, propertyChanged: OnPrimaryButtonIconChanged);
      /// <summary>
      /// CounterText and ShowCounter are separate properties, so setting the text does not by
      /// itself change ShowCounter; both start empty and false.
      /// </summary>
      public static readonly BindableProperty CounterTextProperty = BindableProperty.Create(nameof(CounterText), typeof(string), typeof(BaseContentPage), string.Empty, propertyChanged: OnCounterTextChanged);
      public static readonly BindableProperty ShowCounterProperty = BindableProperty.Create(nameof(ShowCounter), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowCounterPropertyChanged);
      /// <summary>
      /// Both counter colours default to default(Color), while ButtonBackgroundColor and
      /// HeaderBackgroundColor below default to Color.Transparent.
      /// </summary>
      public static readonly BindableProperty CounterBackgroundColorProperty = BindableProperty.Create(nameof(CounterBackgroundColor), typeof(Color), typeof(BaseContentPage), default(Color), propertyChanged: OnCounterBackgroundColorPropertyChanged);
      public static readonly BindableProperty CounterTextColorProperty = BindableProperty.Create(nameof(CounterTextColor), typeof(Color), typeof(BaseContentPage), default(Color), propertyChanged: OnCounterTextColorPropertyChanged);
      public static readonly BindableProperty ShowConnectionStatusProperty = BindableProperty.Create(nameof(ShowConnectionStatus), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowConnectionStatusPropertyChanged);
      /// <summary>
      /// The overlay close button and the overlay primary button each have their own visibility
      /// flag, and both default to false.
      /// </summary>
      public static readonly BindableProperty ShowOverlayCloseButtonProperty = BindableProperty.Create(nameof(ShowOverlayCloseButton), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowOverlayCloseButtonPropertyChanged);
		public static readonly BindableProperty ShowOverlayPrimaryButtonProperty = BindableProperty.Create(nameof(ShowOverlayPrimaryButton), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowOverlayPrimaryButtonPropertyChanged);
      /// <summary>
      /// Style defaults to null, so the overlay primary button has no style from this property
      /// until one is set.
      /// </summary>
      public static readonly BindableProperty OverlayPrimaryButtonStyleProperty = BindableProperty.Create(nameof(OverlayPrimaryButtonStyle), typeof(Style), typeof(BaseContentPage), null, propertyChanged: OnOverlayPrimaryButtonStylePropertyChanged);
      /// <summary>
      /// Unlike the other string properties here, which default to string.Empty, the overlay button
      /// text defaults to null.
      /// </summary>
      public static readonly BindableProperty OverlayPrimaryButtonTextProperty = BindableProperty.Create(nameof(OverlayPrimaryButtonText), typeof(string), typeof(BaseContentPage), null, propertyChanged: OnOverlayPrimaryButtonTextPropertyChanged);
      /// <summary>
      /// The declared type is Command rather than ICommand, so only a Command or a subclass can be
      /// stored; a value of any other ICommand type fails the bindable property's type check.
      /// </summary>
      public static readonly BindableProperty OverlayPrimaryButtonCommandProperty = BindableProperty.Create(nameof(OverlayPrimaryButtonCommand), typeof(Command), typeof(BaseContentPage), null, propertyChanged: OnOverlayPrimaryButtonCommandPropertyChanged);
      /// <summary>
      /// DebugMode is the only property registered without a propertyChanged callback, so changing
      /// it triggers nothing here; its value matters only where it is read.
      /// </summary>
      public static readonly BindableProperty DebugModeProperty = BindableProperty.Create(nameof(DebugMode), typeof(bool), typeof(BaseContentPage), false);
      public static readonly BindableProperty BasePageTitleProperty = BindableProperty.Create(nameof(BasePageTitle), typeof(string), typeof(BaseContentPage), string.Empty, propertyChanged: OnBasePageTitleChanged);
      public static readonly BindableProperty ShowBackButtonProperty = BindableProperty.Create(nameof(ShowBackButton), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnShowBackButtonChanged);
		public static readonly BindableProperty ButtonBackgroundColorProperty = BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(BaseContentPage), Color.Transparent, propertyChanged: OnButtonBackgroundColorChanged);
		/// <summary>
		/// Declared as int with default 0, so the stored size is a whole number.
		/// </summary>
		public static readonly BindableProperty ButtonFontSizeProperty = BindableProperty.Create(nameof(ButtonFontSize), typeof(int), typeof(BaseContentPage), 0, propertyChanged: OnButtonFontSizeChanged);
      /// <summary>
      /// The title bar mode starts as TitleBarMode.Language, so explicitly assigning Language does
      /// not invoke OnTitleBarModePropertyChanged.
      /// </summary>
      public static readonly BindableProperty TitleBarModeProperty = BindableProperty.Create(nameof(TitleBarMode), typeof(TitleBarMode), typeof(BaseContentPage), TitleBarMode.Language, propertyChanged: OnTitleBarModePropertyChanged);
      /// <summary>
      /// ShowTitleBar is the only bool here that defaults to true, so its callback runs only when a
      /// page hides the title bar or shows it again after hiding it.
      /// </summary>
      public static readonly BindableProperty ShowTitleBarProperty = BindableProperty.Create(nameof(ShowTitleBar), typeof(bool), typeof(BaseContentPage), true, propertyChanged: OnShowTitleBarPropertyChanged);
      public static readonly BindableProperty IsModalProperty = BindableProperty.Create(nameof(IsModal), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnIsModalPropertyChanged);
      public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnHasShadowPropertyChanged);
      public static readonly BindableProperty ContentShouldGoUnderTitleBarProperty = BindableProperty.Create(nameof(ContentShouldGoUnderTitleBar), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnContentShouldGoUnderTitleBarPropertyChanged);
      public static readonly BindableProperty ContentShouldGoUnderMenuBarProperty = BindableProperty.Create(nameof(ContentShouldGoUnderMenuBar), typeof(bool), typeof(BaseContentPage), false, propertyChanged: OnContentShouldGoUnderMenuBarPropertyChanged);
      public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(BaseContentPage), Color.Transparent, propertyChanged: OnHeaderBackgroundColorPropertyChanged);
		/// <summary>
		/// MenuMode starts as MenuMode.None, so its callback runs only once a page selects a
		/// different mode.
		/// </summary>
		public static readonly BindableProperty MenuModeProperty = BindableProperty.Create(nameof(MenuMode), typeof(MenuMode), typeof(BaseContentPage), MenuMode.None, propertyChanged: OnMenuModePropertyChanged);
    }
}
