/*
 * Backs a page shown when the app cannot be used in the current store or country. A logout command
 * signs the user out and switches to the login page. Repeated taps on a box step through a hidden
 * sequence driven by _count, which persists across taps. The constructor loads an embedded wav
 * resource into the shared audio player so that BoxTapped can play it.
 */
using FormsToolkit;
using Talteto.Shared.Services.Interfaces;
using Plugin.SimpleAudioPlayer;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class NotAvailableInStoreOrCountryPageModel : BasePageModel
    {
        private readonly ISessionService _sessionService;
        private Command _logoutCommand;
        private Command _boxTapCommand;
        /// <summary>
        /// Starts at 1 and is incremented after each check, so its value equals the number of the
        /// current tap within a cycle.
        /// </summary>
        private int _count = 1;
        private ISimpleAudioPlayer _player;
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

        public Command LogoutCommand
        {
            get => _logoutCommand;
            set
            {
                if (object.Equals(_logoutCommand, value))
                {
                    return;
                }

                _logoutCommand = value;
                RaisePropertyChanged(nameof(LogoutCommand));
            }
        }

        public Command BoxTapCommand
        {
            get => _boxTapCommand;
            set
            {
                if (object.Equals(_boxTapCommand, value))
                {
                    return;
                }

                _boxTapCommand = value;
                RaisePropertyChanged(nameof(BoxTapCommand));
            }
        }

        public NotAvailableInStoreOrCountryPageModel(ISessionService sessionService)
        {
            _sessionService = sessionService;
            LogoutCommand = new Command(async () => await ResetLogin());
            BoxTapCommand = new Command(BoxTapped);
            _player = CrossSimpleAudioPlayer.Current;
            Assembly assembly = typeof(App).GetTypeInfo().Assembly;
            // The resource name must match the embedded file's namespace-qualified name; otherwise
            // GetManifestResourceStream returns null.
            var audio = assembly.GetManifestResourceStream("ElroVo.Resources.puppy.wav");
            _player.Load(audio);
        }

        private void BoxTapped()
        {
            // Taps 10 and 20 play the sound. Taps 21 and 22 send RotateBox with 130 and then 0,
            // and tap 23 shows puppy.jpg. Tap 24 restores the default image and sets the counter
            // to 0, so the increment below makes the next tap number 1 again. A full cycle is 24
            // taps.
            if (_count == 10 || _count == 20)
            {
                _player.Play();
            }
            else if (_count == 21)
            {
                MessagingService.Current.SendMessage("RotateBox", (double)130);
            }
            else if (_count == 22)
            {
                MessagingService.Current.SendMessage("RotateBox", (double)0);
            }
            else if (_count == 23)
            {
                Image = "puppy.jpg";
            }
            else if (_count == 24)
            {
                _count = 0;
                Image = "img_error.png";
            }
            _count++;
        }

        /// <summary>
        /// IsBusy stays true until the logout has completed and the switch to the login page has
        /// been requested.
        /// </summary>
        public async System.Threading.Tasks.Task ResetLogin()
        {
            IsBusy = true;
            await _sessionService.LogoutWithCheck(true);
            (Application.Current as App).SwitchTo<LoginPageModel>(true, null);
            IsBusy = false;
        }
    }
}
