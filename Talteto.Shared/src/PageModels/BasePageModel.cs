/*
 * Base page model that adds shared overlays, bindable error and busy state, common commands and
 * connectivity events on top of FreshMvvm for derived page models. Each bindable property raises a
 * change notification only when its value actually changes. Overlays are built in SetupOverlays,
 * which Init calls. ShowOverlay shows one by copying its template and content into the
 * selected-overlay properties before turning visibility on, and hiding clears them again. Dialog
 * helpers go through the protected services and take their texts from GetTranslationForKey, which
 * returns an empty string here until a derived class overrides it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Talteto.Shared.PageModels
{
    /// <summary>
    /// Every property here except IsLoading is virtual, so a subclass can override its behaviour.
    /// </summary>
    public class BasePageModel : FreshBasePageModel
    {
        #region Events
        /// <summary>
        /// These are raised only through OnConnectionRestored and OnConnectionLost; because they
        /// are protected, only derived classes can subscribe.
        /// </summary>
        protected event EventHandler ConnectionRestored;
        protected event EventHandler ConnectionLost;
        #endregion

        #region Services
        /// <summary>
        /// This class never assigns these services, so the dialog helpers and ShowOverlay's catch
        /// need _dialogService and _errorReportingService set before they run.
        /// </summary>
        protected IContextService _contextService;
        protected IDialogService _dialogService;
        protected IConnectivityService _connectivityService;
        protected IErrorReportingService _errorReportingService;
        protected ITrackerService _trackerService;
        protected IPermissionService _permissionService;
        protected ITranslationService _translationsService;
        #endregion

        #region Variables
        private bool isOverlayVisible;
        private bool isErrorVisible;
        private Xamarin.Forms.ControlTemplate selectedOverlayTemplate;
        private Xamarin.Forms.View selectedOverlayContent;
        private Overlay errorOverlay;
        private Overlay isBusyOverlay;
        private Overlay permissionsOverlay;

        private string errorTitle;
        private string errorMessage;
        private string errorButtonText;
        private string overlayTitle;
        private string overlayDescription;

        /// <summary>
        /// The colours are read once per instance, by resource key, when the page model is
        /// constructed; Color is a value type, so the fields hold copies.
        /// </summary>
        private Color overlayHeaderBackgroundColor = ResourceFinder.Get<Color>("white");
        private Color overlayIconBackgroundColor = ResourceFinder.Get<Color>("wise_blue");
        private Color overlayIconTextColor = ResourceFinder.Get<Color>("white");

        private string overlayImage;
        private string overlayIcon;
        private string overlayAnimatedIcon;
        private string overlayButtonText;
        private bool hasLightOverlayHeader;
        private bool hasAnimatedIcon;

        private bool isLoading;

        private ICommand overlayButtonCommand;
        private ICommand errorButtonCommand;
        private ICommand backCommand;
        private ICommand mainNavigationCommand;
        private ICommand primaryCommand;
        private ICommand secondaryCommand;
        private ICommand closeOverlayCommand;
        private ICommand closeErrorCommand;
        private ICommand retryCommand;
        #endregion

        #region Properties
        public virtual bool IsOverlayVisible
        {
            get { return isOverlayVisible; }
            set
            {
                // Returning early on an unchanged value avoids a redundant notification and skips
                // the clearing below.
                if (isOverlayVisible == value)
                {
                    return;
                }

                isOverlayVisible = value;

                RaisePropertyChanged("IsOverlayVisible");

                // Hiding clears the template and content, so the next ShowOverlay always supplies
                // fresh ones and a hidden overlay keeps no old view bound.
                if (!isOverlayVisible)
                {
                    SelectedOverlayTemplate = null;
                    SelectedOverlayContent = null;
                }
            }
        }

        /// <summary>
        /// In this class only CloseErrorCommand changes this flag; ShowErrorOverlay goes through
        /// IsOverlayVisible instead.
        /// </summary>
        public virtual bool IsErrorVisible
        {
            get { return isErrorVisible; }
            set
            {
                if (isErrorVisible == value)
                {
                    return;
                }

                isErrorVisible = value;

                RaisePropertyChanged("IsErrorVisible");
            }
        }

        public virtual Xamarin.Forms.ControlTemplate SelectedOverlayTemplate
        {
            get { return selectedOverlayTemplate; }
            set
            {
                // object.Equals compares by reference unless the type overrides Equals, and it
                // also handles a null old value.
                if (object.Equals(selectedOverlayTemplate, value))
                {
                    return;
                }

                selectedOverlayTemplate = value;

                RaisePropertyChanged("SelectedOverlayTemplate");
            }
        }

        public virtual Xamarin.Forms.View SelectedOverlayContent
        {
            get { return selectedOverlayContent; }
            set
            {
                if (object.Equals(selectedOverlayContent, value))
                {
                    return;
                }

                selectedOverlayContent = value;

                RaisePropertyChanged("SelectedOverlayContent");
            }
        }

        public virtual Overlay ErrorOverlay
        {
            get { return errorOverlay; }
            set
            {
                if (object.Equals(errorOverlay, value))
                {
                    return;
                }

                errorOverlay = value;

                RaisePropertyChanged("ErrorOverlay");
            }
        }

        public virtual Overlay IsBusyOverlay
        {
            get { return isBusyOverlay; }
            set
            {
                if (object.Equals(isBusyOverlay, value))
                {
                    return;
                }

                isBusyOverlay = value;

                RaisePropertyChanged("IsBusyOverlay");
            }
        }

        public virtual Overlay PermissionsOverlay
        {
            get { return permissionsOverlay; }
            set
            {
                if (object.Equals(permissionsOverlay, value))
                {
                    return;
                }

                permissionsOverlay = value;

                RaisePropertyChanged("PermissionsOverlay");
            }
        }

        public virtual string ErrorTitle
        {
            get { return errorTitle; }
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // change and raises the notification.
                if (!string.Equals(errorTitle, value, StringComparison.Ordinal))
                {
                    errorTitle = value;
                    RaisePropertyChanged("ErrorTitle");
                }
            }
        }

        public virtual string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (!string.Equals(errorMessage, value, StringComparison.Ordinal))
                {
                    errorMessage = value;
                    RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        public virtual string ErrorButtonText
        {
            get { return errorButtonText; }
            set
            {
                if (!string.Equals(errorButtonText, value, StringComparison.Ordinal))
                {
                    errorButtonText = value;
                    RaisePropertyChanged("ErrorButtonText");
                }
            }
        }

        public virtual string OverlayTitle
        {
            get { return overlayTitle; }
            set
            {
                if (!string.Equals(overlayTitle, value, StringComparison.Ordinal))
                {
                    overlayTitle = value;
                    RaisePropertyChanged("OverlayTitle");
                }
            }
        }

        public virtual string OverlayDescription
        {
            get { return overlayDescription; }
            set
            {
                if (!string.Equals(overlayDescription, value, StringComparison.Ordinal))
                {
                    overlayDescription = value;
                    RaisePropertyChanged("OverlayDescription");
                }
            }
        }

        /// <summary>
        /// Color's equality operator compares its components, so setting an equal colour does
        /// nothing.
        /// </summary>
        public virtual Color OverlayHeaderBackgroundColor
        {
            get => overlayHeaderBackgroundColor;
            set
            {
                if (overlayHeaderBackgroundColor == value)
                {
                    return;
                }

                overlayHeaderBackgroundColor = value;

                RaisePropertyChanged(nameof(OverlayHeaderBackgroundColor));
            }
        }

        public virtual Color OverlayIconBackgroundColor
        {
            get => overlayIconBackgroundColor;
            set
            {
                if (overlayIconBackgroundColor == value)
                {
                    return;
                }

                overlayIconBackgroundColor = value;

                RaisePropertyChanged(nameof(OverlayIconBackgroundColor));
            }
        }

        public virtual Color OverlayIconTextColor
        {
            get => overlayIconTextColor;
            set
            {
                if (overlayIconTextColor == value)
                {
                    return;
                }

                overlayIconTextColor = value;

                RaisePropertyChanged(nameof(OverlayIconTextColor));
            }
        }

        public virtual string OverlayImage
        {
            get { return overlayImage; }
            set
            {
                if (!string.Equals(overlayImage, value, StringComparison.Ordinal))
                {
                    overlayImage = value;
                    RaisePropertyChanged("OverlayImage");
                }
            }
        }

        public virtual string OverlayIcon
        {
            get { return overlayIcon; }
            set
            {
                if (!string.Equals(overlayIcon, value, StringComparison.Ordinal))
                {
                    overlayIcon = value;
                    RaisePropertyChanged("OverlayIcon");
                }
            }
        }

        public virtual string OverlayAnimatedIcon
        {
            get { return overlayAnimatedIcon; }
            set
            {
                if (!string.Equals(overlayAnimatedIcon, value, StringComparison.Ordinal))
                {
                    overlayAnimatedIcon = value;
                    RaisePropertyChanged("OverlayAnimatedIcon");
                }
            }
        }

        public virtual string OverlayButtonText
        {
            get { return overlayButtonText; }
            set
            {
                if (!string.Equals(overlayButtonText, value, StringComparison.Ordinal))
                {
                    overlayButtonText = value;
                    RaisePropertyChanged("OverlayButtonText");
                }
            }
        }

        public virtual bool HasLightOverlayHeader
        {
            get { return hasLightOverlayHeader; }
            set
            {
                if (hasLightOverlayHeader == value)
                {
                    return;
                }

                hasLightOverlayHeader = value;

                RaisePropertyChanged("HasLightOverlayHeader");
            }
        }

        public virtual bool HasAnimatedIcon
        {
            get { return hasAnimatedIcon; }
            set
            {
                if (hasAnimatedIcon == value)
                {
                    return;
                }

                hasAnimatedIcon = value;

                RaisePropertyChanged("HasAnimatedIcon");
            }
        }

        /// <summary>
        /// Unlike the other properties, this one is not virtual, so derived classes cannot override
        /// it.
        /// </summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                if (isLoading == value)
                {
                    return;
                }

                isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// With change notification, a derived class can replace a command after binding and the
        /// view picks up the new instance.
        /// </summary>
        public virtual ICommand OverlayButtonCommand
        {
            get { return overlayButtonCommand; }
            set
            {
                if (object.Equals(overlayButtonCommand, value))
                {
                    return;
                }

                overlayButtonCommand = value;

                RaisePropertyChanged("OverlayButtonCommand");
            }
        }

        public virtual ICommand ErrorButtonCommand
        {
            get { return errorButtonCommand; }
            set
            {
                if (object.Equals(errorButtonCommand, value))
                {
                    return;
                }

                errorButtonCommand = value;

                RaisePropertyChanged("ErrorButtonCommand");
            }
        }

        public virtual ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (object.Equals(backCommand, value))
                {
                    return;
                }

                backCommand = value;

                RaisePropertyChanged("BackCommand");
            }
        }

        public virtual ICommand MainNavigationCommand
        {
            get { return mainNavigationCommand; }
            set
            {
                if (object.Equals(mainNavigationCommand, value))
                {
                    return;
                }

                mainNavigationCommand = value;

                RaisePropertyChanged("MainNavigationCommand");
            }
        }

        public virtual ICommand PrimaryCommand
        {
            get { return primaryCommand; }
            set
            {
                if (object.Equals(primaryCommand, value))
                {
                    return;
                }

                primaryCommand = value;

                RaisePropertyChanged("PrimaryCommand");
            }
        }

        public virtual ICommand SecondaryCommand
        {
            get { return secondaryCommand; }
            set
            {
                if (object.Equals(secondaryCommand, value))
                {
                    return;
                }

                secondaryCommand = value;

                RaisePropertyChanged("SecondaryCommand");
            }
        }

        public virtual ICommand CloseOverlayCommand
        {
            get { return closeOverlayCommand; }
            set
            {
                if (object.Equals(closeOverlayCommand, value))
                {
                    return;
                }

                closeOverlayCommand = value;

                RaisePropertyChanged("CloseOverlayCommand");
            }
        }

        public virtual ICommand CloseErrorCommand
        {
            get { return closeErrorCommand; }
            set
            {
                if (object.Equals(closeErrorCommand, value))
                {
                    return;
                }

                closeErrorCommand = value;

                RaisePropertyChanged("CloseErrorCommand");
            }
        }

        public virtual ICommand RetryCommand
        {
            get { return retryCommand; }
            set
            {
                if (object.Equals(retryCommand, value))
                {
                    return;
                }

                retryCommand = value;

                RaisePropertyChanged("RetryCommand");
            }
        }
        #endregion

        #region Translation methods
        /// <summary>
        /// Returns an empty string in this class, so every button, title and alert text built below
        /// stays blank unless a derived class overrides this.
        /// </summary>
        public virtual string GetTranslationForKey(string key)
        {
            return string.Empty;
        }

        /// <summary>
        /// Ignores both the key and the values and returns an empty string until a derived class
        /// overrides it.
        /// </summary>
        public virtual string GetFormattedTranslationForKey(string key, params object[] values)
        {
            return string.Empty;
        }
        #endregion

        public BasePageModel()
        {
            // Setting the flag to false also clears the selected template and content through the
            // IsOverlayVisible setter.
            CloseOverlayCommand = new Command(() => IsOverlayVisible = false);

            CloseErrorCommand = new Command(() => IsErrorVisible = false);
        }

        #region Lifecycle
        /// <summary>
        /// FreshMvvm calls this with the navigation data when the page model is pushed.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            // The overlays exist only after this runs; a derived Init that skips base.Init leaves
            // them null, and showing one then makes ShowOverlay throw on overlay.Template, which
            // its catch reports.
            SetupOverlays();
        }
        #endregion

        #region Permission handling methods
        public async Task<bool> ShowPermissionsDialog(string title = null, string message = null)
        {
            // The service takes the message before the title, and the yes and no labels come from
            // translation; the result is whatever the confirm dialog returns.
            return await _dialogService.ConfirmAsync(message,
                                                     title,
                                                     GetTranslationForKey("generic.alert.yes.label"),
                                                     GetTranslationForKey("generic.alert.no.label"));
        }
        #endregion

        #region Overlay handling methods
        public void ShowErrorOverlay(string title, string message, ICommand errorButtonCommand = null, string errorButtonText = null)
        {
            ErrorTitle = title;
            ErrorMessage = message;
            // A null or empty button text falls back to the translated retry label in upper case;
            // ToUpper uses the current culture.
            ErrorButtonText = string.IsNullOrEmpty(errorButtonText) ? GetTranslationForKey("general.error.retry.button").ToUpper() : errorButtonText;
            // A null command is stored as it is, which leaves the error button without an action.
            ErrorButtonCommand = errorButtonCommand;

            // Only the generic overlay flag is set on this path; IsErrorVisible is left unchanged.
            ShowOverlay(ErrorOverlay);
        }

        public void ShowIsBusyOverlay(string title)
        {
            OverlayTitle = title;
            // All overlays share OverlayTitle, so this replaces whatever title was set before.
            ShowOverlay(IsBusyOverlay);
        }

        public void ShowErrorMessage(string title, string message)
        {
            // The alert task is not awaited, so this method returns before the user dismisses the
            // alert.
            _dialogService.ShowAlertAsync(message, title, GetTranslationForKey("generic.alert.ok.button"));
        }

        /// <summary>
        /// Virtual so that a derived class can replace or extend the overlays; each one gets its
        /// own ControlTemplate and an empty StackLayout as content, and the permissions overlay
        /// reuses the error template.
        /// </summary>
        protected virtual void SetupOverlays()
        {
            ErrorOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ErrorOverlayTemplate)),
                Content = new StackLayout()
            };
            IsBusyOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(BusyOverlayTemplate)),
                Content = new StackLayout()
            };
            PermissionsOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(ErrorOverlayTemplate)),
                Content = new StackLayout()
            };
        }

        public void ShowOverlay(Overlay overlay)
        {
            try
            {
                // The template and content are set before the flag, so the view has both when it
                // becomes visible.
                SelectedOverlayTemplate = overlay.Template;
                SelectedOverlayContent = overlay.Content;
                IsOverlayVisible = true;
            }
            catch (Exception e)
            {
                // The exception is reported and swallowed, so callers do not see it; if it came
                // before the flag was set, the overlay stays hidden.
                _errorReportingService.ReportError(e);
            }
        }
        #endregion

        #region Connectivity methods
        /// <summary>
        /// This is public so that code outside the class can raise the protected event; with no
        /// subscribers, the null-conditional call does nothing.
        /// </summary>
        public void OnConnectionRestored(EventArgs e)
        {
            ConnectionRestored?.Invoke(this, e);
        }

        public void OnConnectionLost(EventArgs e)
        {
            ConnectionLost?.Invoke(this, e);
        }
        #endregion

        #region Message methods
        protected async Task ShowOfflineMessage()
        {
            // The alert is awaited, so the caller resumes only after the alert's task completes.
            await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.error.appofflinemessage.label"),
                                                GetTranslationForKey("generic.error.appofflinetitle.label"),
                                                GetTranslationForKey("generic.alert.ok.button"));
        }

        protected async Task ShowGenericErrorMessage()
        {
            // Same as the offline message, but with the generic error title and text.
            await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.error.erroroccurredmessage.label"),
                                                    GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                    GetTranslationForKey("generic.alert.ok.button"));
        }
        #endregion
    }
}
