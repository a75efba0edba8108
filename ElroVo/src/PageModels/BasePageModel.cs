/*
 * Shared base for the app's page models. The constructor resolves services from AppContainer, sets
 * the initial connection and loading texts, and builds commands for back navigation, the main
 * menu, the overlay and each menu entry. Every bindable property raises PropertyChanged only when
 * its value actually changes. Menu commands log a tracker event and then replace the app's root
 * through App.SwitchTo, while PushPageModel and PopPageModel move within the current navigation
 * stack on the main thread. The shared _isOpening flag drops a push that is requested while
 * another push is still awaiting, and navigation exceptions are reported instead of thrown.
 */
using System;
using System.Threading.Tasks;
using FormsToolkit;
using ElroVo.PageModels.MIT;
using ElroVo.PageModels.Restaurant;
using ElroVo.PageModels.Shared;
using Talteto.Models.Enums;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Helpers;
using Xamarin.Essentials;
using Command = Xamarin.Forms.Command;
using Application = Xamarin.Forms.Application;

namespace ElroVo.PageModels
{
    public class BasePageModel : Talteto.Shared.PageModels.BasePageModel
    {
        /// <summary>
        /// Set while a push is awaiting, so a second push requested meanwhile (for example a double
        /// tap) is ignored rather than queued. It is only read and written inside main-thread
        /// callbacks, so the check and the set cannot interleave with another push.
        /// </summary>
        private bool _isOpening;
        private Overlay errorOverlay;
        private Overlay isBusyOverlay;
        private Overlay permissionsOverlay;
        private string errorTitle;
        private string errorMessage;
        private string errorButtonText;
        private System.Windows.Input.ICommand overlayButtonCommand;
        private System.Windows.Input.ICommand errorButtonCommand;

        private System.Windows.Input.ICommand backCommand;
        private System.Windows.Input.ICommand mainNavigationCommand;
        private System.Windows.Input.ICommand primaryCommand;
        private System.Windows.Input.ICommand secondaryCommand;
        private System.Windows.Input.ICommand closeErrorCommand;

        private bool isBusy;
        private bool isLoading;
        private bool isSaving;
        private string isLoadingText;
        private string isSavingText;
        private bool isConnected;
        private bool isAuthenticated;
        private bool isNotAuthenticated;
        private bool hasCachedData;
        private bool isErrorVisible;

        private System.Windows.Input.ICommand openProductCatalogCommand;
        private System.Windows.Input.ICommand openClaimsCommand;
        private System.Windows.Input.ICommand openTemplatesCommand;
        private System.Windows.Input.ICommand openDeliveriesCommand;
        private System.Windows.Input.ICommand openNewsStreamCommand;
        private System.Windows.Input.ICommand openEventsCommand;
        private System.Windows.Input.ICommand openDocumentsCommand;
        private System.Windows.Input.ICommand openReturnsCommand;
        private System.Windows.Input.ICommand openInventoryCommand;
        #region Properties

        /// <summary>
        /// Every setter in this region follows the same pattern: it returns early when the new
        /// value equals the stored one, so bindings are not notified and views do not re-render for
        /// no-op assignments.
        /// </summary>
        public override Overlay ErrorOverlay
        {
            get { return this.errorOverlay; }
            set
            {
                if (object.Equals(this.errorOverlay, value))
                    return;

                this.errorOverlay = value;
                this.RaisePropertyChanged("ErrorOverlay");
            }
        }

        public override Overlay IsBusyOverlay
        {
            get { return this.isBusyOverlay; }
            set
            {
                if (object.Equals(this.isBusyOverlay, value))
                    return;

                this.isBusyOverlay = value;
                this.RaisePropertyChanged("IsBusyOverlay");
            }
        }

        public override Overlay PermissionsOverlay
        {
            get { return this.permissionsOverlay; }
            set
            {
                if (object.Equals(this.permissionsOverlay, value))
                    return;

                this.permissionsOverlay = value;
                this.RaisePropertyChanged("PermissionsOverlay");
            }
        }

        public override string ErrorTitle
        {
            get { return this.errorTitle; }
            set
            {
                if (string.Equals(this.errorTitle, value, StringComparison.Ordinal))
                    return;

                this.errorTitle = value;
                this.RaisePropertyChanged("ErrorTitle");
            }
        }

        public override string ErrorMessage
        {
            get { return this.errorMessage; }
            set
            {
                if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                    return;

                this.errorMessage = value;
                this.RaisePropertyChanged("ErrorMessage");
            }
        }

        public override string ErrorButtonText
        {
            get { return this.errorButtonText; }
            set
            {
                if (string.Equals(this.errorButtonText, value, StringComparison.Ordinal))
                    return;

                this.errorButtonText = value;
                this.RaisePropertyChanged("ErrorButtonText");
            }
        }

        public override System.Windows.Input.ICommand OverlayButtonCommand
        {
            get { return this.overlayButtonCommand; }
            set
            {
                if (object.Equals(this.overlayButtonCommand, value))
                    return;

                this.overlayButtonCommand = value;
                this.RaisePropertyChanged("OverlayButtonCommand");
            }
        }

        public override System.Windows.Input.ICommand ErrorButtonCommand
        {
            get { return this.errorButtonCommand; }
            set
            {
                if (object.Equals(this.errorButtonCommand, value))
                    return;

                this.errorButtonCommand = value;
                this.RaisePropertyChanged("ErrorButtonCommand");
            }
        }

        public override System.Windows.Input.ICommand BackCommand
        {
            get { return this.backCommand; }
            set
            {
                if (object.Equals(this.backCommand, value))
                    return;

                this.backCommand = value;
                this.RaisePropertyChanged("BackCommand");
            }
        }

        public override System.Windows.Input.ICommand MainNavigationCommand
        {
            get { return this.mainNavigationCommand; }
            set
            {
                if (object.Equals(this.mainNavigationCommand, value))
                    return;

                this.mainNavigationCommand = value;
                this.RaisePropertyChanged("MainNavigationCommand");
            }
        }

        public override System.Windows.Input.ICommand PrimaryCommand
        {
            get { return this.primaryCommand; }
            set
            {
                if (object.Equals(this.primaryCommand, value))
                    return;

                this.primaryCommand = value;
                this.RaisePropertyChanged("PrimaryCommand");
            }
        }

        public override System.Windows.Input.ICommand SecondaryCommand
        {
            get { return this.secondaryCommand; }
            set
            {
                if (object.Equals(this.secondaryCommand, value))
                    return;

                this.secondaryCommand = value;
                this.RaisePropertyChanged("SecondaryCommand");
            }
        }

        /// <summary>
        /// Backed by the closeErrorCommand field, but it raises the "CloseOverlayCommand" name,
        /// which is the name the binding uses.
        /// </summary>
        public override System.Windows.Input.ICommand CloseOverlayCommand
        {
            get { return this.closeErrorCommand; }
            set
            {
                if (object.Equals(this.closeErrorCommand, value))
                    return;

                this.closeErrorCommand = value;
                this.RaisePropertyChanged("CloseOverlayCommand");
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                    return;

                isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                if (isLoading == value)
                    return;

                isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public bool IsSaving
        {
            get { return isSaving; }
            set
            {
                if (isSaving == value)
                    return;

                isSaving = value;
                RaisePropertyChanged("IsSaving");
            }
        }

        public string IsLoadingText
        {
            get { return isLoadingText; }
            set
            {
                if (string.Equals(this.isLoadingText, value, StringComparison.Ordinal))
                    return;

                this.isLoadingText = value;
                this.RaisePropertyChanged("IsLoadingText");
            }
        }

        public string IsSavingText
        {
            get { return isSavingText; }
            set
            {
                if (string.Equals(this.isSavingText, value, StringComparison.Ordinal))
                    return;

                this.isSavingText = value;
                this.RaisePropertyChanged("IsSavingText");
            }
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set
            {
                if (isConnected == value)
                    return;

                isConnected = value;
                RaisePropertyChanged("IsConnected");
            }
        }

        public bool IsAuthenticated
        {
            get { return isAuthenticated; }
            set
            {
                if (isAuthenticated == value)
                    return;

                isAuthenticated = value;
                RaisePropertyChanged("IsAuthenticated");
            }
        }

        /// <summary>
        /// Stored separately from IsAuthenticated; setting one does not update the other, so
        /// callers must keep both in step.
        /// </summary>
        public bool IsNotAuthenticated
        {
            get { return isNotAuthenticated; }
            set
            {
                if (isNotAuthenticated == value)
                    return;

                isNotAuthenticated = value;
                RaisePropertyChanged("IsNotAuthenticated");
            }
        }

        public bool HasCachedData
        {
            get { return hasCachedData; }
            set
            {
                if (hasCachedData == value)
                    return;

                hasCachedData = value;
                RaisePropertyChanged("HasCachedData");
            }
        }

        public override bool IsErrorVisible
        {
            get { return isErrorVisible; }
            set
            {
                if (isErrorVisible == value)
                    return;

                isErrorVisible = value;
                RaisePropertyChanged("IsErrorVisible");
            }
        }

        public System.Windows.Input.ICommand OpenProductCatalogCommand
        {
            get { return openProductCatalogCommand; }
            set
            {
                if (object.Equals(this.openProductCatalogCommand, value))
                    return;

                this.openProductCatalogCommand = value;
                this.RaisePropertyChanged("OpenProductCatalogCommand");
            }
        }

        public System.Windows.Input.ICommand OpenClaimsCommand
        {
            get { return openClaimsCommand; }
            set
            {
                if (object.Equals(this.openClaimsCommand, value))
                    return;

                this.openClaimsCommand = value;
                this.RaisePropertyChanged("OpenClaimsCommand");
            }
        }

        public System.Windows.Input.ICommand OpenTemplatesCommand
        {
            get { return openTemplatesCommand; }
            set
            {
                if (object.Equals(this.openTemplatesCommand, value))
                    return;

                this.openTemplatesCommand = value;
                this.RaisePropertyChanged("OpenTemplatesCommand");
            }
        }

        public System.Windows.Input.ICommand OpenDeliveriesCommand
        {
            get { return openDeliveriesCommand; }
            set
            {
                if (object.Equals(this.openDeliveriesCommand, value))
                    return;

                this.openDeliveriesCommand = value;
                this.RaisePropertyChanged("OpenDeliveriesCommand");
            }
        }

        public System.Windows.Input.ICommand OpenNewsStreamCommand
        {
            get { return openNewsStreamCommand; }
            set
            {
                if (object.Equals(this.openNewsStreamCommand, value))
                    return;

                this.openNewsStreamCommand = value;
                this.RaisePropertyChanged("OpenNewsStreamCommand");
            }
        }

        public System.Windows.Input.ICommand OpenEventsCommand
        {
            get { return openEventsCommand; }
            set
            {
                if (object.Equals(this.openEventsCommand, value))
                    return;

                this.openEventsCommand = value;
                this.RaisePropertyChanged("OpenEventsCommand");
            }
        }

        public System.Windows.Input.ICommand OpenDocumentsCommand
        {
            get { return openDocumentsCommand; }
            set
            {
                if (object.Equals(this.openDocumentsCommand, value))
                    return;

                this.openDocumentsCommand = value;
                this.RaisePropertyChanged("OpenDocumentsCommand");
            }
        }

        public System.Windows.Input.ICommand OpenReturnsCommand
        {
            get { return openReturnsCommand; }
            set
            {
                if (object.Equals(this.openReturnsCommand, value))
                    return;

                this.openReturnsCommand = value;
                this.RaisePropertyChanged("OpenReturnsCommand");
            }
        }

        public System.Windows.Input.ICommand OpenInventoryCommand
        {
            get { return openInventoryCommand; }
            set
            {
                if (object.Equals(this.openInventoryCommand, value))
                    return;

                this.openInventoryCommand = value;
                this.RaisePropertyChanged("OpenInventoryCommand");
            }
        }

        /// <summary>
        /// Queried on every read rather than cached, so it follows context switches; it yields null
        /// when no context service was resolved.
        /// </summary>
        public ContextGroup Context
        {
            get { return _contextService?.GetCurrentContext(); }
        }

        /// <summary>
        /// Returns an empty string without a context service, but null when the service exists and
        /// has no current context.
        /// </summary>
        public string ContextImage
        {
            get
            {
                if (_contextService == null)
                    return string.Empty;

                return _contextService.GetCurrentContext()?.ContextData.CustKey;
            }
        }

        /// <summary>
        /// Uses an exact type match, so a subclass of ProfilePageModel or DashboardPageModel gets
        /// MainMenuItem.None.
        /// </summary>
        public MainMenuItem MainMenuItem
        {
            get
            {
                var pageModelType = this.GetType();

                if (pageModelType == typeof(ProfilePageModel))
                    return MainMenuItem.Profile;

                if (pageModelType == typeof(DashboardPageModel))
                    return MainMenuItem.Home;

                return MainMenuItem.None;
            }
        }

        /// <summary>
        /// Each access flag asks the permission service on every read, so a binding re-evaluates
        /// against the current permissions.
        /// </summary>
        public bool HasProductAccess => _permissionService.HasPermission("PRODUCTASSORTMENT.VIEWPRODUCTASSORTMENTMENU");
        public bool HasTemplateAccess => _permissionService.HasPermission("ORDER.VIEWORDERTEMPLATE");
        public bool HasClaimsAccess => _permissionService.HasPermission("CLAIM.VIEWCLAIMMENU");
        public bool HasDeliveriesAccess => _permissionService.HasPermission("ORDER.VIEWORDERTIMELINE");
        public bool HasNewsStreamAccess => _permissionService.HasPermission("NEWSSTREAM.VIEWNEWSSTREAMMENU");
        public bool HasEventsAccess => _permissionService.HasPermission("CALENDAR.VIEWREVISEDCALENDARMENU");
        public bool HasDocumentsAccess => _permissionService.HasPermission("DOCUMENT.VIEWDOCUMENTMENU");
        public bool HasInventoryAccess => _permissionService.HasPermission("MIT.VIEWMIT");
        /// <summary>
        /// True when either of the two permissions is granted.
        /// </summary>
        public bool HasReturnAccess =>
            _permissionService.HasPermission("PROMOQUEST.VIEWPROMOQUESTRETURN") ||
            _permissionService.HasPermission("ANNOUNCE.CHILDAIDSAFEBAG");

        /// <summary>
        /// Adds one for each of the seven flags listed. For example, product, claims and documents
        /// access with the rest denied gives 0 + 1 + 1 + 0 + 0 + 0 + 1 + 0 = 3.
        /// </summary>
        public int MainMenuCount => 
            0 + 
            (HasProductAccess ? 1 : 0) +
            (HasClaimsAccess ? 1 : 0) + 
            (HasDeliveriesAccess ? 1 : 0) +
            (HasNewsStreamAccess ? 1 : 0) +
            (HasEventsAccess ? 1 : 0) +
            (HasDocumentsAccess ? 1 : 0) +
            (HasInventoryAccess ? 1 : 0);
        
        #endregion

        /// <summary>
        /// The services must be resolved first, because the lines that follow read connectivity,
        /// look up translations through App and capture _trackerService in the command lambdas.
        /// </summary>
        public BasePageModel()
        {
            _dialogService = AppContainer.Resolve<IDialogService>();
            _connectivityService = AppContainer.Resolve<IConnectivityService>();
            _contextService = AppContainer.Resolve<IContextService>();
            _errorReportingService = AppContainer.Resolve<IErrorReportingService>();
            _trackerService = AppContainer.Resolve<ITrackerService>();
            _permissionService = AppContainer.Resolve<IPermissionService>();
            _translationsService = AppContainer.Resolve<ITranslationService>();

            IsConnected = _connectivityService.IsConnected;
            IsLoadingText = GetTranslationForKey("generic.info.loading.label");
            IsSavingText = GetTranslationForKey("generic.info.saving.label");

            // Routes through the virtual Back, so subclasses can replace the pop with their own
            // behaviour, as AboutPageModel does.
            this.BackCommand = new Command(async (x) => { await Back(x); });
            // Switches the root only when the target differs from the current page model's exact
            // type, so tapping the tab you are already on does nothing. MainMenuItem.None and any
            // other value fall through without effect.
            this.MainNavigationCommand = new Xamarin.Forms.Command<MainMenuItem>((x) =>
            {
                switch (x)
                {
                    case MainMenuItem.Profile:
                        if (typeof(ProfilePageModel) != this.GetType())
                            (Application.Current as App).SwitchTo<ProfilePageModel>();
                        break;
                    case MainMenuItem.Home:
                        if (typeof(DashboardPageModel) != this.GetType())
                            (Application.Current as App).SwitchTo<DashboardPageModel>();
                        break;
                }
            });

            // Only hides the overlay by clearing the inherited IsOverlayVisible; the error text
            // and commands stay as they are.
            this.CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
            });

            OpenReturnsCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation","open menu item","returns");
                (Application.Current as App).SwitchTo<ReturnsSelectorPageModel>();
            });
            OpenProductCatalogCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "assortment");
                (Application.Current as App).SwitchTo<ProductCatalogPageModel>();
                
            });
            OpenTemplatesCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "ordertemplates");
                (Application.Current as App).SwitchTo<TemplatesPageModel>();
            });
            OpenClaimsCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "claims");
                (Application.Current as App).SwitchTo<ClaimsPageModel>();
            });
            OpenDeliveriesCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "deliveries");
                (Application.Current as App).SwitchTo<OrdersDeliveriesPageModel>();
            });
            OpenNewsStreamCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "newsstream");
                (Application.Current as App).SwitchTo<NewsStreamPageModel>();
            });
            OpenEventsCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "events");
                (Application.Current as App).SwitchTo<EventsPageModel>();
            });
            OpenDocumentsCommand = new Command((x) =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "documents");
                (Application.Current as App).SwitchTo<DocumentsPageModel>();
            });
            OpenInventoryCommand = new MvvmHelpers.Commands.Command(() =>
            {
                _trackerService.TrackEvent("navigation", "open menu item", "documents");
                (Application.Current as App).SwitchTo<InventoryPageModel>();
            });

            // Updates IsConnected before calling the hooks, so an OnConnectionRestored or
            // OnConnectionLost override already sees the new state.
            MessagingService.Current.Subscribe<bool>("ConnectivityChanged", (service, connected) =>
            {
                IsConnected = connected;

                if (connected)
                    this.OnConnectionRestored(new EventArgs());
                else
                    this.OnConnectionLost(new EventArgs());
            });
        }

        #region Functions

        /// <summary>
        /// The data argument is passed on to the previous page model when this one is popped.
        /// </summary>
        protected virtual async Task Back(object data)
        {
            await this.PopPageModel(data);
        }
        #region Localization

        public override string GetTranslationForKey(string key)
        {
            return (Application.Current as App).GetTranslationForKey(key);
        }

        /// <summary>
        /// string.Format throws when the translation has a placeholder index beyond the supplied
        /// values, or when the text is null. Such failures are reported and the raw text is
        /// returned. For example, "{0} of {1}" with a single value comes back unformatted.
        /// </summary>
        public override string GetFormattedTranslationForKey(string key, params object[] values)
        {
            string text = (Application.Current as App).GetTranslationForKey(key);

            try
            {
                return string.Format(text, values);
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
                return text;
            }
        }

        #endregion

        /// <summary>
        /// Navigates by page-model type through FreshMvvm's CoreMethods and marshals to the main
        /// thread, so it can be called from background work.
        /// </summary>
        protected async Task PushPageModel<T>(object data = null, bool modal = false) where T : FreshMvvm.FreshBasePageModel
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    // A push requested while _isOpening is set returns without navigating and
                    // without any error.
                    if (!_isOpening)
                    {
                        _isOpening = true;
                        await base.CoreMethods.PushPageModel<T>(data, modal);
                        // Cleared only after the push completes; if the push throws, the catch
                        // block resets the flag so later pushes are not blocked for good.
                        _isOpening = false;
                    }
                }
                catch (Exception e)
                {
                    _isOpening = false;
                    _errorReportingService.ReportError(e);
                }
            });
        }

        /// <summary>
        /// Builds the page model from a runtime Type instead of a generic argument and pushes it on
        /// the navigation service named by CurrentNavigationServiceName, always non-modally and
        /// animated.
        /// </summary>
        protected async Task PushPageModel<T>(T pageModel, object data = null, bool modal = false) where T: Type
        {
            var navigationService = FreshMvvm.FreshIOC.Container.Resolve<FreshMvvm.IFreshNavigationService>(CurrentNavigationServiceName);
            // The page model is resolved and linked back to this one before the _isOpening check.
            // When a push is already running, this instance is created and then dropped.
            FreshMvvm.FreshBasePageModel pModel =
                (FreshMvvm.FreshBasePageModel) FreshMvvm.FreshIOC.Container.Resolve(pageModel);
            // These are set before ResolvePageModel, so the new page model already knows its
            // predecessor and its navigation stack when its page is built and initialised with
            // data.
            pModel.PreviousPageModel = this;
            pModel.CurrentNavigationServiceName = CurrentNavigationServiceName;
            
            var page = FreshMvvm.FreshPageModelResolver.ResolvePageModel<FreshMvvm.FreshBasePageModel>(data, pModel);

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    if (!_isOpening)
                    {
                        _isOpening = true;
                        await navigationService.PushPage(page, pModel, false, true);
                        _isOpening = false;
                    }
                }
                catch (Exception e)
                {
                    _isOpening = false;
                    _errorReportingService.ReportError(e);
                }
            });
        }

        /// <summary>
        /// Unlike the pushes, pops are not guarded by _isOpening, so two quick pops both run.
        /// </summary>
        protected async Task PopPageModel(object data = null, bool modal = false) 
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    await base.CoreMethods.PopPageModel(data, modal);
                }
                catch (Exception e)
                {
                    // When a pop fails, for example because there is nothing to pop, the error is
                    // reported and the app falls back to the dashboard as its root, so the user is
                    // not left on a dead page.
                    _errorReportingService.ReportError(e);
                    (Application.Current as App).SwitchTo<DashboardPageModel>();
                }
            });
        }

        #endregion
    }
}
