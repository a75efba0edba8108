/*
 * Backs a page that asks the user to update the app. It shows a fixed image and offers a command
 * that opens the app's store listing: the App Store on iOS and the Play Store on every other
 * platform.
 */
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class NewAppVersionPageModel : BasePageModel
    {
        private Command _openStoreCommand;
        private readonly ISessionService _sessionService;
        private string _image = "img_error.png";

        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal))
                {
                    return;
                }

                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }

        public Command OpenStoreCommand
        {
            get => _openStoreCommand;
            set
            {
                if (object.Equals(_openStoreCommand, value))
                {
                    return;
                }

                _openStoreCommand = value;
                RaisePropertyChanged(nameof(OpenStoreCommand));
            }
        }

        public NewAppVersionPageModel(ISessionService sessionService)
        {
            _sessionService = sessionService;
            OpenStoreCommand = new Command(async () => await OpenStore());
        }

        /// <summary>
        /// The address depends only on whether Device.RuntimePlatform equals "iOS"; any other value
        /// gets the Play Store web address. CanOpenAsync is checked first, so an address that
        /// cannot be opened does nothing. Any exception from the launch is reported instead of
        /// thrown.
        /// </summary>
        public async Task OpenStore()
        {
            try
            {
                string uri = Device.RuntimePlatform == "iOS" ? "itms-apps://itunes.apple.com/app/apple-store/id<APP_STORE_ID>?mt=8" : "https://play.google.com/store/apps/details?id=<PLAY_STORE_PACKAGE_ID>";
                bool checkUri = await Launcher.CanOpenAsync(uri);
                if (checkUri)
                {
                    await Launcher.OpenAsync(uri);
                }
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
            }
        }
    }
}
