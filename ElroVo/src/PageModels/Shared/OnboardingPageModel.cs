/*
 * Drives an onboarding screen that shows two translated wizard steps, opens the privacy statement
 * in a browser when a connection is available, and records acceptance of a GDPR statement. Init
 * stores the statement passed to it and fills the step list. AcceptGdpr relies on that stored
 * statement, so Init has to receive a GdprStatement before acceptance can reach the service. A
 * successful acceptance is announced through the "GdprAccepted" message rather than by navigating.
 * Closing the onboarding saves a settings flag and hands control to the application's
 * authenticated page.
 */
using Talteto.Models.Shared;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Helpers;
using ElroVo.ViewModels;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class OnboardingPageModel : BasePageModel
    {
        private readonly IGdprService _gdprService;

        private readonly ITaltetoEnvironment _environment;

        /// <summary>
        /// Set only in Init when initData is a GdprStatement; until then it is null, and AcceptGdpr
        /// reads its keys directly.
        /// </summary>
        private GdprStatement _gdpr;

        private bool _gdprAccepted;

        /// <summary>
        /// AcceptGdpr checks this before doing anything; while it is false, only the please-accept
        /// alert is shown.
        /// </summary>
        public bool GdprAccepted
        {
            get => _gdprAccepted;
            set
            {
                if (_gdprAccepted == value) return;
                _gdprAccepted = value;
                RaisePropertyChanged();
            }
        }

        public string GivenName => Settings.GivenName;

        /// <summary>
        /// Appends a chevron to the translated label, so a label "Read statement" becomes "Read
        /// statement ›".
        /// </summary>
        public string PrivacyStatementText => $"{GetTranslationForKey("onboarding.gdpr.read.label")} ›";

        private ICommand _acceptGdprCommand;

        public ICommand AcceptGdprCommand
        {
            get => _acceptGdprCommand;
            set
            {
                if (Equals(_acceptGdprCommand, value)) return;
                _acceptGdprCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _closeOnboardingCommand;

        public ICommand CloseOnboardingCommand
        {
            get => _closeOnboardingCommand;
            set
            {
                if (Equals(_closeOnboardingCommand, value)) return;
                _closeOnboardingCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _openGdprCommand;

        public ICommand OpenGdprCommand
        {
            get => _openGdprCommand;
            set
            {
                if (Equals(_openGdprCommand, value)) return;
                _openGdprCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty collection so bindings have a non-null source before Init; Init then
        /// replaces its contents instead of assigning a new instance.
        /// </summary>
        private ObservableRangeCollection<OnboardingItem> _onboardingItems = new ObservableRangeCollection<OnboardingItem>();
        public ObservableRangeCollection<OnboardingItem> OnboardingItems
        {
            get => _onboardingItems;
            set
            {
                if (Equals(_onboardingItems, value)) return;
                _onboardingItems = value;
                RaisePropertyChanged();
            }
        }
        private bool _isAcceptingGdpr;

        /// <summary>
        /// True only while an accepted statement is being processed; the finally block in
        /// AcceptGdpr resets it on every path, including exceptions.
        /// </summary>
        public bool IsAcceptingGdpr
        {
            get => _isAcceptingGdpr;
            set
            {
                if (_isAcceptingGdpr == value) return;
                _isAcceptingGdpr = value;
                RaisePropertyChanged();
            }
        }

        public OnboardingPageModel(IGdprService gdprService, ITaltetoEnvironment environment)
        {
            _environment = environment;

            _gdprService = gdprService;

            CloseOnboardingCommand = new Command(CloseOnboarding);

            // Both async commands run without the caller awaiting them; AcceptGdpr catches its own
            // exceptions.
            AcceptGdprCommand = new Command(async x => await AcceptGdpr());

            OpenGdprCommand = new Command(async x => await OpenGdpr());
        }

        private async Task OpenGdpr()
        {
            // When offline, the browser is not opened and the offline message is shown instead.
            if (IsConnected)
            {
                await Browser.OpenAsync(_environment.PrivacyStatementAddress);
            }
            else
            {
                await ShowOfflineMessage();
            }

        }

        private async Task AcceptGdpr()
        {
            try
            {
                if (GdprAccepted)
                {
                    IsAcceptingGdpr = true;
                    // The service is called only when both keys are non-blank; if either is blank
                    // (for example DeployKey ""), acceptance is announced without calling the
                    // service.
                    if (!string.IsNullOrWhiteSpace(_gdpr.DeployKey)
                        && !string.IsNullOrWhiteSpace(_gdpr.ReleaseKey))
                    {
                        var success = await _gdprService.AcceptGdprStatement(_gdpr.DeployKey, _gdpr.ReleaseKey);
                        if (success)
                        {
                            FormsToolkit.MessagingService.Current.SendMessage("GdprAccepted");
                        }
                        else
                        {
                            // A false result gets the same alert as the exception path, but
                            // nothing is reported as an error.
                            await _dialogService.ShowAlertAsync(
                                GetTranslationForKey("onboarding.gdpr.couldntaccept.label"),
                                GetTranslationForKey("generic.warning.warningtitle.label"),
                                GetTranslationForKey("generic.alert.ok.button"));
                        }
                    }
                    else
                    {
                        FormsToolkit.MessagingService.Current.SendMessage("GdprAccepted");
                    }
                }
                else
                {
                    await _dialogService.ShowAlertAsync(
                        GetTranslationForKey("onboarding.gdpr.pleaseaccept.label"),
                        GetTranslationForKey("generic.warning.warningtitle.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception e)
            {
                // Any exception, including a missing statement or a failing service call, is
                // reported and then shown as the couldn't-accept alert.
                _errorReportingService.ReportError(e);
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("onboarding.gdpr.couldntaccept.label"),
                    GetTranslationForKey("generic.warning.warningtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsAcceptingGdpr = false;
            }
        }

        private void CloseOnboarding()
        {
            // Saves the flag before switching pages; the cast expects Application.Current to be
            // this app's App class.
            Settings.IsOnboardingShown = true;
            ((App)Application.Current).SwitchToAuthenticatedPage();
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Other initData values are ignored, and whatever statement was stored before is kept.
            if (initData is GdprStatement gdpr)
            {
                _gdpr = gdpr;
            }

            // Two fixed steps, each with translated title and description and a bundled image file
            // name.
            OnboardingItems.ReplaceRange(new List<OnboardingItem>
            {
                new OnboardingItem
                {
                    Title = GetTranslationForKey("onboarding.wizard.step1title.label"),

                    Description = GetTranslationForKey("onboarding.wizard.step1description.label"),

                    ImageSource = "onboarding_visual1.png",
                },
                new OnboardingItem
                {
                    Title = GetTranslationForKey("onboarding.wizard.step2title.label"),

                    Description = GetTranslationForKey("onboarding.wizard.step2description.label"),

                    ImageSource = "onboarding_visual2.png",
                }
            });
        }
    }
}
