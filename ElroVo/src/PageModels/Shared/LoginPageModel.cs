/*
 * Drives sign-in. After an authenticator returns a token, the user's details are stored in
 * settings and the app contexts for that user are fetched. Navigation then goes to the
 * authenticated page, to onboarding, or to a context picker. SignIn depends on TryLoginAsync
 * having stored DisplayableId before the context lookup reads it. Offline attempts show an offline
 * message instead. Two more commands open the privacy statement in a browser or push the contact
 * page.
 */
using FreshMvvm;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Helpers;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class LoginPageModel : BasePageModel
    {
        #region Fields

        private readonly ITaltetoEnvironment _environment;

        private readonly ISessionService _sessionService;

        private readonly IGdprService _gdprService;

        #endregion

        #region Properties

        public ICommand LoginCommand { get; }

        public ICommand ShowLegalNoticeCommand { get; }

        public ICommand ContactCommand { get; }

        #endregion

        #region Constructors

        public LoginPageModel(ITaltetoEnvironment environment, ISessionService sessionService, IGdprService gdprService)
        {
            _environment = environment;
            _sessionService = sessionService;
            _gdprService = gdprService;

            LoginCommand = new Command(async () => await SignIn());
            ShowLegalNoticeCommand = new Command(async () => await ShowLegalNotice());
            ContactCommand = new Command(async () => await ShowContact());
        }

        #endregion

        #region Methods

		/// <summary>
		/// IsBusy is set only after the connection check passes, and the finally clears it on every
		/// path. A failure during the context step is only reported; other exceptions also show a
		/// cannot-login alert.
		/// </summary>
		private async Task SignIn()
		{
			try
			{
				if (IsConnected)
				{
					IsBusy = true;

					if (await TryLoginAsync())
					{
						(Application.Current as App)?.SetAnalyticsUser();

						try
						{
							// TryLoginAsync has just written DisplayableId. The lookup is keyed by
							// that user, the application key and the environment key.
							var contexts = await _contextService.GetContextAsync(Talteto.Shared.Settings.DisplayableId, ElroVo.Helpers.Constants.TaltetoApplicationKey, _environment.TaltetoEnvironmentKey);

							// Only a single context skips the picker; zero contexts and several
							// contexts both lead to the context picker.
							switch (contexts.Count())
							{
								//One app context available --> directly skip to authenticated page
								case 1:
									var firstContext = contexts.FirstOrDefault();

									await _sessionService.SwitchContext(firstContext);

									var gdprStatement = await _gdprService.GetGdprAcceptanceState();

                                    // We need the new privacy policy popup if the terms setting is not shown (new install) or if we set a new one from the response
									var showPolicyPopUp = ElroVo.Helpers.Settings.IsOnboardingShownSet && !ElroVo.Helpers.Settings.IsOnboardingShown || (gdprStatement.HasToBeAcknowledged == true && !string.IsNullOrEmpty(gdprStatement.DeployKey) && !string.IsNullOrEmpty(gdprStatement.ReleaseKey));

									// Because && binds tighter than ||, the condition reads
									// (IsOnboardingShownSet && !IsOnboardingShown) ||
									// (acknowledgement required and both DeployKey and ReleaseKey
									// present). The GDPR statement is passed to the onboarding
									// page.
									if (showPolicyPopUp) 
                                    {
										(Application.Current as App)?.SwitchTo<OnboardingPageModel>(true, gdprStatement);
                                    }
                                    else
                                    {
                                        // This expression is the second half of the popup
                                        // condition. Reaching this branch means that half was
                                        // false, so the value is false and IsOnboardingShown is
                                        // stored as true.
                                        var showPolicyAfterStart = gdprStatement.HasToBeAcknowledged == true && !string.IsNullOrEmpty(gdprStatement.DeployKey) && !string.IsNullOrEmpty(gdprStatement.ReleaseKey);
										ElroVo.Helpers.Settings.IsOnboardingShown = !showPolicyAfterStart;
										(Application.Current as App)?.SwitchToAuthenticatedPage();
									}
									break;

								//No or multiple app contexts available --> pick one context
								default:
									(Application.Current as App)?.SwitchToContextPicker();
									break;
							}
						}
						catch (Exception exc)
						{
							_errorReportingService.ReportError(exc);
						}
					}
				}
				else
				{
					await ShowOfflineMessage();
				}
			}
			catch (Exception exc)
			{
                // A cancelled sign-in is not reported as an error.
                if (!(exc is AdalException adalExpction && adalExpction.ErrorCode == AdalError.AuthenticationCanceled))
				{
					_errorReportingService.ReportError(exc);
					await _dialogService.ShowAlertAsync(GetTranslationForKey("login.alert.cannotlogin.label"), GetTranslationForKey("generic.error.erroroccurredtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
				}
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Resolves the authenticator from the container on each call. A null result shows the
		/// cannot-login alert and returns false. Any exception is reported and also returns false
		/// rather than propagating to SignIn.
		/// </summary>
		private async Task<bool> TryLoginAsync()
        {
            try
            {
                var authenticator = AppContainer.Resolve<IAuthenticator>();

                var result = await authenticator.Authenticate(
                    _environment.Authority,
                    _environment.TaltetoServiceResourceId,
                    _environment.ClientId,
                    _environment.ReturnUri);

                if (result == null)
                {
                    await _dialogService.ShowAlertAsync(
                        GetTranslationForKey("login.alert.cannotlogin.label"),
                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                        GetTranslationForKey("generic.alert.ok.button"));

                    return false;
                }

                // The token and user details are stored before returning true. The current context
                // is then cleared, so the context chosen next replaces any left from an earlier
                // session.
                Talteto.Shared.Settings.AuthToken = result.AccessToken;
                Talteto.Shared.Settings.UserId = result.UserInfo.UniqueId;
                Talteto.Shared.Settings.DisplayableId = result.UserInfo.DisplayableId;
                ElroVo.Helpers.Settings.GivenName = result.UserInfo.GivenName;
                _contextService.ClearCurrentContext();

                return true;
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
            }

            return false;
        }

        /// <summary>
        /// Opens the environment's privacy statement address in the system-preferred browser mode,
        /// and only when the device is online.
        /// </summary>
        private async Task ShowLegalNotice()
        {
            if (IsConnected)
            {
                await Browser.OpenAsync(_environment.PrivacyStatementAddress, BrowserLaunchMode.SystemPreferred);
            }
            else
            {
                await ShowOfflineMessage();
            }
        }

        private async Task ShowContact()
        {
            await PushPageModel<ContactPageModel>(null);
        }

        #endregion
    }
}
