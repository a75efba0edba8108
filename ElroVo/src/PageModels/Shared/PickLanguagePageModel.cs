/*
 * Lets the user choose the app language from the languages the translation service supports,
 * listing the device's own culture first when that culture is supported. Init starts loading the
 * list and preselects either the first entry or the culture saved in settings. After the user
 * confirms, the command sets the locale and the translation language. It then reloads lookup,
 * product and claims master data one call after another and switches to the authenticated page.
 * Any failure is reported, shown, and leaves the user on this page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Shared;
using Talteto.Shared.i18n;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class PickLanguagePageModel : BasePageModel
    {
        private readonly ILocalizationService _localizationService;

        private readonly ILookupService _lookupService;

        private readonly IProductService _productService;

        private readonly IClaimMasterDataService _claimMasterDataService;

        private ObservableCollection<CultureInfoViewModel> _availableCultures =
            new ObservableCollection<CultureInfoViewModel>();

        public ObservableCollection<CultureInfoViewModel> AvailableCultures
        {
            get => _availableCultures;
            set
            {
                if (Equals(_availableCultures, value)) return;
                _availableCultures = value;
                RaisePropertyChanged();
            }
        }

        private CultureInfoViewModel _selectedCulture;
        public CultureInfoViewModel SelectedCulture
        {
            get => _selectedCulture;
            set
            {
                if (Equals(_selectedCulture, value)) return;
                // Null assignments are ignored, so the current selection is kept.
                if (value == null) return;
                _selectedCulture = value;
                RaisePropertyChanged();
            }
        }

        public ICommand PickLanguageCommand { get; }

        public PickLanguagePageModel(
            ILocalizationService localizationService,
            IClaimMasterDataService claimMasterDataService,
            ILookupService lookupService,
            IProductService productService)
        {
            _localizationService = localizationService;
            _lookupService = lookupService;
            _productService = productService;
            _claimMasterDataService = claimMasterDataService;

            PickLanguageCommand = new Command(async () => await AlertLanguageSwitch());
        }

        private async Task AlertLanguageSwitch()
        {
            try
            {
                var confirmation = await _dialogService.ConfirmAsync(
                    GetTranslationForKey("picklanguage.alert.confirmationdescription.label"),
                    GetTranslationForKey("picklanguage.alert.confirmationtitle.label"),
                    GetTranslationForKey("picklanguage.alert.ok.label"),
                    GetTranslationForKey("generic.alert.cancel.label"));

                if (!confirmation)
                {
                    // Because the setter ignores null, this leaves the previous selection
                    // unchanged.
                    SelectedCulture = null;
                    return;
                }

                // The saving flag and its text are set before the slow steps; the finally block
                // clears the flag.
                IsSaving = true;
                IsSavingText = GetTranslationForKey("picklanguage.info.changinglanguage.label");

                // Builds the culture from the stored name, for example "de-DE"; an unknown name
                // throws and ends up in the catch block.
                var newCulture = new CultureInfo(SelectedCulture.Name);
                _localizationService.SetLocale(newCulture);
                // Choosing the device-default entry stores false, so GetLanguages will next
                // preselect the first entry instead of searching by name.
                Settings.LanguageSpecificallySelected = !SelectedCulture.IsDeviceDefault;
                await _translationsService.SetTranslationLanguage(newCulture.Name);

                // These reloads start only after the translation language is switched and are
                // awaited one by one; a failure in any of them skips the page switch.
                await _lookupService.GetLookupData(force: true);
                await _productService.RefreshProducts();
                await _claimMasterDataService.GetClaimsMasterData(Context.ContextData.ClocKey, force: true);

                ((App)Application.Current).SwitchToAuthenticatedPage();
            }
            catch (Exception e)
            {
                // Errors are reported and shown; the user stays on this page, and the finally
                // block clears IsSaving.
                _errorReportingService.ReportError(e);
                await ShowGenericErrorMessage();
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>
        /// Async void: Init returns to its caller before the languages are loaded, so the caller
        /// cannot await or observe the load.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            await GetLanguages();
        }

        private async Task GetLanguages()
        {
            IsBusy = true;

            var languages = await _translationsService.GetSupportedLanguages();

            // The device culture gets its own entry only if the service lists its exact name; the
            // loop below still adds it again, without the device-default flag.
            if (languages.Any(x => x.Name == CultureInfo.InstalledUICulture.Name))
            {
                AvailableCultures.Add(new CultureInfoViewModel
                {
                    EnglishName = CultureInfo.InstalledUICulture.EnglishName,
                    NativeName = CultureInfo.InstalledUICulture.NativeName,
                    Name = CultureInfo.InstalledUICulture.Name,
                    TwoLetterCode = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName,
                    IsDeviceDefault = true
                });
            }

            // Supported languages follow the device entry, sorted by English name.
            foreach (var cultureInfo in languages.OrderBy(x=>x.EnglishName))
            {
                AvailableCultures.Add(new CultureInfoViewModel
                {
                    EnglishName = cultureInfo.EnglishName,
                    NativeName = cultureInfo.NativeName,
                    Name = cultureInfo.Name,
                    TwoLetterCode = cultureInfo.TwoLetterISOLanguageName
                });
            }

            if (!Settings.LanguageSpecificallySelected)
            {
                // The first entry is the device culture when it was added, otherwise the
                // alphabetically first language.
                SelectedCulture =
                    AvailableCultures.FirstOrDefault();
            }
            else
            {
                // If no entry matches the saved culture, FirstOrDefault returns null, which the
                // setter ignores.
                SelectedCulture =
                    AvailableCultures.FirstOrDefault(c => c.Name == Settings.CurrentCulture);
            }


            // Raised explicitly because the setter raises only when the value changes and is not
            // null.
            RaisePropertyChanged(nameof(SelectedCulture));

            IsBusy = false;
        }
    }
}
