/*
 * Shows the current app language on the settings page and opens the language picker, but only when
 * online. Init takes the locale of the current context, asks the localization service for the
 * matching culture, and copies its names and codes into CurrentCulture for display. Back closes
 * the modal navigation service that ProfilePageModel.OpenSettings opens this page in.
 */
using ElroVo.ViewModels;
using FreshMvvm;
using Talteto.Shared.i18n;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Talteto.Shared.Services.Interfaces;
using Talteto.Models.Enums;
using Xamarin.Essentials;

namespace ElroVo.PageModels.Shared
{
    public class SettingsPageModel : BasePageModel
    {
        private readonly ILocalizationService _localizationService;

        private CultureInfoViewModel _currentCulture;
        public CultureInfoViewModel CurrentCulture
        {
            get => _currentCulture;
            set
            {
                if (Equals(_currentCulture, value))
                {
                    return;
                }

                _currentCulture = value;
                RaisePropertyChanged();
            }
        }

        public ICommand LanguagePickerTappedCommand { get; }

        public SettingsPageModel(ILocalizationService localizationService)
        {
            _localizationService = localizationService;

            LanguagePickerTappedCommand = new Command(async () => await OpenLanguagePicker());
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Falls back to an empty string when there is no current context, context data or
            // locale.
            string currentLocal = _contextService.GetCurrentContext()?.ContextData?.Locale ?? string.Empty;
            var currentCulture = _localizationService.GetCurrentCultureInfo(currentLocal);
            // Copies only the display fields the page binds to, not the culture object itself.
            CurrentCulture = new CultureInfoViewModel
            {
                EnglishName = currentCulture.EnglishName,
                NativeName = currentCulture.NativeName,
                TwoLetterCode = currentCulture.TwoLetterISOLanguageName,
                Name = currentCulture.Name
            };
        }

        private async Task OpenLanguagePicker()
        {
            // Offline, an alert using the settings translation keys replaces the picker.
            if (!IsConnected)
            {
                await _dialogService.ShowAlertAsync(GetTranslationForKey("settings.language.offlinemessage.label"),
                                                    GetTranslationForKey("settings.language.offlinetitle.label"),
                                                    GetTranslationForKey("settings.language.offlineok.label"));
            }
            else
            {
                await PushPageModel<PickLanguagePageModel>(null, false);
            }
        }

        protected override async Task Back(object data)
        {
            // Pops the whole modal navigation service, not a single page, because settings runs
            // inside its own modal navigation page.
            await this.CoreMethods.PopModalNavigationService(true);
        }
    }
}
