/*
 * Builds the profile screen in code: a frame with title bar, menu and overlay, a header with the
 * avatar, name, address and key, a scrolling form of six entries, and logout and save buttons.
 * Every changing value comes from bindings against the page model (ProfileData, ContextData,
 * IsConnected and the commands). Every colour, style, converter and template comes from
 * FindResource. CreateEntry and CreatePopupAction build the repeated form fields and overlay rows,
 * and Translate fixes every label when the tree is built.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FreshMvvm;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using ElroVo.Controls;
using ElroVo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BasePage
    {
        /// <summary>
        /// Builds the whole view tree in code; bindings resolve against the BindingContext assigned
        /// later, so paths like "IsConnected" only take effect once a page model is set.
        /// </summary>
        private void InitializeComponent()
        {
            var appFrame = new AppFrame();
            appFrame.BackgroundColor = (Color)FindResource("white");
            appFrame.SetValue(AppFrame.ContentShouldGoUnderMenuBarProperty, true);
            appFrame.SetValue(AppFrame.ContentShouldGoUnderTitleBarProperty, true);
            appFrame.SetValue(AppFrame.ShowPrimaryButtonProperty, true);
            appFrame.SetValue(AppFrame.PrimaryButtonIconProperty, "\uE921");
            appFrame.SetValue(AppFrame.MenuModeProperty, MenuMode.Light);
            appFrame.SetValue(AppFrame.ShowSecondaryButtonProperty, true);
            appFrame.SetValue(AppFrame.SecondaryButtonIconProperty, "\uE90C");
            appFrame.SetValue(AppFrame.ShowTitleBarProperty, true);
            appFrame.SetValue(AppFrame.TitleBarModeProperty, TitleBarMode.Transparent);
            appFrame.Title = Translate("profile.page.title.label", true);
            appFrame.SetBinding(AppFrame.ShowOverlayProperty, "IsOverlayVisible");
            appFrame.OverlayControlTemplate = (ControlTemplate)FindResource("DefaultMenuOverlayTemplate");

            var contentGrid = new Grid
            {
                Margin = new Thickness(0, -80, 0, 0),
                Padding = new Thickness(0, 0, 0, 56),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(new CachedImage
            {
                DownsampleToViewSize = true,
                Source = ImageSource.FromFile("profile_gradient.png"),
                Margin = new Thickness(0, 0, 0, 20),
                HorizontalOptions = LayoutOptions.Fill,
                Aspect = Aspect.AspectFill
            });

            var profileGrid = new Grid
            {
                Padding = new Thickness(24, 160, 24, 32),
                ColumnSpacing = 16,
                Margin = new Thickness(0, 0, 0, 24),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(100) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var avatarGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(avatarGrid, 0);
            var avatarTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            avatarTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeProfilePictureCommand");
            avatarGrid.GestureRecognizers.Add(avatarTap);

            var avatarImage = new CachedImage
            {
                ErrorPlaceholder = ImageSource.FromFile("unknownavatar.png"),
                Aspect = Aspect.AspectFit,
                WidthRequest = 85,
                HeightRequest = 85
            };
            avatarImage.SetBinding(CachedImage.SourceProperty, new Binding("ProfileData.ImageData", converter: (IValueConverter)FindResource("Base64ImageToSourceConverter")));
            avatarImage.Transformations.Add(new CircleTransformation { BorderSize = 20, BorderHexColor = "#FFFFFF" });
            avatarGrid.Children.Add(avatarImage);

            var placeholderImage = new CachedImage
            {
                Source = ImageSource.FromFile("unknownavatar.png"),
                ErrorPlaceholder = ImageSource.FromFile("unknownavatar.png"),
                Aspect = Aspect.AspectFit,
                WidthRequest = 85,
                HeightRequest = 85
            };
            placeholderImage.SetBinding(IsVisibleProperty, new Binding("ProfileData.ImageData", converter: (IValueConverter)FindResource("VisibilityNullConverter")));
            placeholderImage.Transformations.Add(new CircleTransformation { BorderSize = 20, BorderHexColor = "#FFFFFF" });
            avatarGrid.Children.Add(placeholderImage);

            var changePictureButton = new Button
            {
                CornerRadius = 12,
                Margin = new Thickness(56, 0, 0, 0),
                Padding = new Thickness(0),
                BackgroundColor = (Color)FindResource("navy"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 24,
                WidthRequest = 24,
                Text = "\uE91E",
                Style = (Style)FindResource("button_icon")
            };
            changePictureButton.SetBinding(Button.CommandProperty, "ChangeProfilePictureCommand");
            avatarGrid.Children.Add(changePictureButton);
            profileGrid.Children.Add(avatarGrid);

            var detailsLayout = new StackLayout { Margin = new Thickness(0, 0, 24, 0) };
            Grid.SetColumn(detailsLayout, 1);

            var nameLabel = new Label
            {
                MaxLines = 2,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("headings_h1_light"),
                HorizontalOptions = LayoutOptions.Start
            };
            nameLabel.SetBinding(Label.TextProperty, "ProfileData.FullName");
            detailsLayout.Children.Add(nameLabel);

            var addressLabel = new Label
            {
                Style = (Style)FindResource("body_light"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            var citySpan = new Span();
            citySpan.SetBinding(Span.TextProperty, new Binding("ContextData.City", stringFormat: "{0},"));
            var streetSpan = new Span();
            streetSpan.SetBinding(Span.TextProperty, "ContextData.Street");
            addressLabel.FormattedText = new FormattedString
            {
                Spans = { citySpan, new Span { Text = " " }, streetSpan }
            };
            detailsLayout.Children.Add(addressLabel);

            var keyLabel = new Label
            {
                Style = (Style)FindResource("body_light"),
                HorizontalOptions = LayoutOptions.Start
            };
            keyLabel.SetBinding(Label.TextProperty, new Binding("ContextData.ClocKey", stringFormat: "#{0}"));
            detailsLayout.Children.Add(keyLabel);
            profileGrid.Children.Add(detailsLayout);
            headerGrid.Children.Add(profileGrid);

            var switchContextButton = new Button
            {
                Text = Translate("profile.context.switch.button", true),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center
            };
            switchContextButton.SetBinding(Button.CommandProperty, "SwitchContextCommand");
            headerGrid.Children.Add(switchContextButton);
            contentGrid.Children.Add(headerGrid);

            var formGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(formGrid, 1);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 0);
            var formLayout = new StackLayout
            {
                Padding = new Thickness(32),
                Spacing = 20
            };

            var negateConverter = (IValueConverter)FindResource("NegateBooleanConverter");

            var firstNameEntry = CreateEntry("profile.form.firstname.label", "ProfileData.FirstName", true);
            firstNameEntry.ValidationText = Translate("profile.validation.firstname.label");
            firstNameEntry.SetBinding(TaltetoMaterialEntry.IsErrorProperty, new Binding("ProfileData.IsFirstNameValid", converter: negateConverter));
            firstNameEntry.SetBinding(IsEnabledProperty, "IsConnected");
            formLayout.Children.Add(firstNameEntry);

            var lastNameEntry = CreateEntry("profile.form.lastname.label", "ProfileData.LastName", true);
            lastNameEntry.ValidationText = Translate("profile.validation.lastname.label");
            lastNameEntry.SetBinding(TaltetoMaterialEntry.IsErrorProperty, new Binding("ProfileData.IsLastNameValid", converter: negateConverter));
            lastNameEntry.SetBinding(IsEnabledProperty, "IsConnected");
            formLayout.Children.Add(lastNameEntry);

            var emailEntry = CreateEntry("profile.form.email.label", "ProfileData.Email", true);
            emailEntry.ValidationText = Translate("profile.validation.email.label");
            emailEntry.SetBinding(TaltetoMaterialEntry.IsErrorProperty, new Binding("ProfileData.IsEmailValid", converter: negateConverter));
            emailEntry.SetBinding(IsEnabledProperty, "IsConnected");
            emailEntry.SetValue(TaltetoMaterialEntry.KeyboardProperty, Keyboard.Email);
            formLayout.Children.Add(emailEntry);

            var accountEntry = CreateEntry("profile.form.accountname.label", "ProfileData.LoginEmail", false);
            accountEntry.IsEnabled = false;
            accountEntry.SetValue(TaltetoMaterialEntry.KeyboardProperty, Keyboard.Email);
            formLayout.Children.Add(accountEntry);

            var mobilePhoneEntry = CreateEntry("profile.form.mobilephone.label", "ProfileData.MobilePhoneNumber", false);
            mobilePhoneEntry.SetBinding(IsEnabledProperty, "IsConnected");
            mobilePhoneEntry.SetValue(TaltetoMaterialEntry.KeyboardProperty, Keyboard.Telephone);
            formLayout.Children.Add(mobilePhoneEntry);

            var phoneEntry = CreateEntry("profile.form.phone.label", "ProfileData.PhoneNumber", false);
            phoneEntry.SetBinding(IsEnabledProperty, "IsConnected");
            phoneEntry.SetValue(TaltetoMaterialEntry.KeyboardProperty, Keyboard.Telephone);
            formLayout.Children.Add(phoneEntry);

            scrollView.Content = formLayout;
            formGrid.Children.Add(scrollView);

            var buttonsLayout = new StackLayout
            {
                Margin = new Thickness(24, 16, 24, 0),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(buttonsLayout, 1);

            var logoutButton = new Button
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 24),
                Style = (Style)FindResource("button_line"),
                Text = Translate("profile.context.logout.button", true)
            };
            logoutButton.SetBinding(Button.CommandProperty, "LogoutCommand");
            buttonsLayout.Children.Add(logoutButton);

            var saveButton = new Button
            {
                Style = (Style)FindResource("button_blue"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 24),
                Text = Translate("generic.info.save.button", true)
            };
            saveButton.SetBinding(IsEnabledProperty, "IsConnected");
            saveButton.SetBinding(Button.CommandProperty, "SaveCommand");
            saveButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsConnected"),
                Value = "false",
                Setters =
                {
                    new Setter { Property = StyleProperty, Value = FindResource("button_disabled") }
                }
            });
            buttonsLayout.Children.Add(saveButton);
            formGrid.Children.Add(buttonsLayout);
            contentGrid.Children.Add(formGrid);

            appFrame.SetValue(AppFrame.ContentProperty, contentGrid);

            var overlayLayout = new StackLayout();
            overlayLayout.Children.Add(CreatePopupAction("profile.popup.selectfromlibrary.label", "ChoosePictureCommand"));
            overlayLayout.Children.Add(CreatePopupAction("profile.popup.takephoto.label", "TakePictureCommand"));
            appFrame.SetValue(AppFrame.OverlayContentProperty, overlayLayout);

            Content = appFrame;
        }

        /// <summary>
        /// Callers must set ValidationText, the negated Is...Valid binding for IsError and the
        /// IsEnabled binding after this returns. A new field that skips them never shows an error
        /// and stays editable when IsConnected is false.
        /// </summary>
        private static TaltetoMaterialEntry CreateEntry(string placeholderKey, string textPath, bool isRequired)
        {
            var entry = new TaltetoMaterialEntry
            {
                Placeholder = Translate(placeholderKey),
                VerticalOptions = LayoutOptions.Center
            };
            // IsRequired only marks the field; validity comes from the IsError bindings set by
            // callers.
            entry.SetValue(TaltetoMaterialEntry.IsRequiredProperty, isRequired);
            entry.SetBinding(TaltetoMaterialEntry.TextProperty, textPath);
            return entry;
        }

        /// <summary>
        /// The single tap recognizer sits on the whole row, so tapping either the title or the icon
        /// runs the command at commandPath on the row's binding context.
        /// </summary>
        private static StackLayout CreatePopupAction(string titleKey, string commandPath)
        {
            var action = new StackLayout { Style = (Style)FindResource("popup_action_container") };
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            action.GestureRecognizers.Add(tap);

            action.Children.Add(new Label
            {
                Text = Translate(titleKey),
                Style = (Style)FindResource("popup_action_title"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            });
            // EndAndExpand takes the row's spare width, pushing the icon to the far end whatever
            // the title's length.
            action.Children.Add(new Label
            {
                Margin = new Thickness(24, 0, 0, 0),
                Text = "\uE91B",
                Style = (Style)FindResource("label_icon"),
                FontSize = 10,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand
            });
            return action;
        }

        private static string Translate(string key, bool upperCase = false)
        {
            var extension = new TranslateExtension { Text = key, ConvertToUpperCase = upperCase };
            // ProvideValue is called with a null service provider, so the extension must not
            // depend on one; the translated string is read once at build time and does not change
            // if the language changes later.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }

        private static object FindResource(string key)
        {
            // Throws KeyNotFoundException if the key is not in the application resources, so every
            // key used on this page must exist before the page is constructed.
            return Application.Current.Resources[key];
        }
    }
}
