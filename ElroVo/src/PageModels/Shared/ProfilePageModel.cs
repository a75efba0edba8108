/*
 * Shows and edits the signed-in user's profile, and also handles the profile picture, logout,
 * switching context and opening the settings and about pages. Init loads the profile into
 * ProfileData; SaveProfile checks phone numbers, sends the mapped data and replaces ProfileData
 * with the service's reply. To change the picture, ChangeProfilePicture shows an overlay, and
 * TakePicture or Pickture pushes the cropping page with a file path. The cropped SKBitmap comes
 * back through ReverseInit into PictureCrop_Success, which encodes it, shrinks it if it is over
 * 100 KB, uploads it and reloads the profile. Most actions first check IsConnected and show the
 * offline message instead. While the view is visible, a restored connection reloads the profile.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Shared.Contexts;
using Talteto.Shared.Helpers;
using Talteto.Shared.PageModels;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Helpers;
using ElroVo.Mappings;
using ElroVo.ViewModels;
using FreshMvvm;
using Talteto.Shared.Controls;
using Plugin.Media;
using Plugin.Media.Abstractions;
using FFImageLoading;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ElroVo.PageModels.Shared
{
    public class ProfilePageModel : BasePageModel
    {
        private readonly ISessionService _sessionService;
        private readonly IProfileService _profileService;
        /// <summary>
        /// Used only in SaveProfile to check phone numbers.
        /// </summary>
        private readonly IPhoneNumberService _phoneNumberService;

        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get => _saveCommand;
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }

                _saveCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _switchContextCommand;
        public ICommand SwitchContextCommand
        {
            get => _switchContextCommand;
            set
            {
                if (Equals(_switchContextCommand, value))
                {
                    return;
                }

                _switchContextCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _openAboutCommand;
        public ICommand OpenAboutCommand { 
            get => _openAboutCommand;
            set
            {
                if (Equals(_openAboutCommand, value))
                {
                    return;
                }

                _openAboutCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Get-only: assigned once in the constructor.
        /// </summary>
        public ICommand LogoutCommand { get; }

        private ICommand _changeProfilePictureCommand;
        public ICommand ChangeProfilePictureCommand
        {
            get => _changeProfilePictureCommand;
            set
            {
                if (Equals(_changeProfilePictureCommand, value))
                {
                    return;
                }

                _changeProfilePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _takePictureCommand;
        public ICommand TakePictureCommand
        {
            get => _takePictureCommand;
            set
            {
                if (Equals(_takePictureCommand, value))
                {
                    return;
                }

                _takePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _choosePictureCommand;
        public ICommand ChoosePictureCommand
        {
            get => _choosePictureCommand;
            set
            {
                if (Equals(_choosePictureCommand, value))
                {
                    return;
                }

                _choosePictureCommand = value;
                RaisePropertyChanged();
            }
        }

        private ProfileViewModel _profileData;
        public ProfileViewModel ProfileData
        {
            get => _profileData;
            // Only this class replaces the profile, from the load and save replies.
            private set
            {
                if (Equals(_profileData, value))
                {
                    return;
                }

                _profileData = value;
                RaisePropertyChanged();
            }
        }

        public override string OverlayTitle
        {
            get
            {
                return GetTranslationForKey("profile.popup.title.label");
            }
        }

        public ContextData ContextData
        {
            get
            {
                // Null when there is no Context.
                return Context?.ContextData;
            }
        }

        public ProfilePageModel(IProfileService profileService, ISessionService sessionService, IPhoneNumberService phoneNumberService) : base()
        {
            _sessionService = sessionService;
            _profileService = profileService;
            _phoneNumberService = phoneNumberService;

            SaveCommand = new Command(async () => await SaveProfile());
            LogoutCommand = new Command(async () => await Logout());
            // The secondary toolbar action opens settings and the primary one opens the about
            // page.
            SecondaryCommand = new Command(async () => await OpenSettings());
            PrimaryCommand = new Command(async () => await OpenAbout());
            SwitchContextCommand = new Command(async () => await SwitchContext());
            ChangeProfilePictureCommand = new Command(async () => await ChangeProfilePicture());
            TakePictureCommand = new Command(async () => await TakePicture());
            // Pickture picks an existing photo from the gallery.
            ChoosePictureCommand = new Command(async () => await Pickture());
        }

        private async Task ChangeProfilePicture()
        {
            if (IsConnected)
            {
                // The overlay offers the take and choose actions; TakePicture and Pickture hide it
                // again in their finally blocks.
                IsOverlayVisible = true;
            }
            else
            {
                await ShowOfflineMessage();
            }
        }

        private async Task SaveProfile()
        {
            try
            {
                if (IsConnected)
                {
                    // An invalid profile does nothing and shows no alert.
                    if (ProfileData.IsValid)
                    {
                        // Blank numbers are allowed, but a non-blank one must parse. The mobile
                        // number is checked first, so only one alert appears even when both
                        // numbers are bad.
                        if (!string.IsNullOrWhiteSpace(ProfileData.MobilePhoneNumber) && !_phoneNumberService.Parse(ProfileData.MobilePhoneNumber))
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("profile.validation.invalidphonenumber.label"),
                                                                GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                                GetTranslationForKey("generic.alert.ok.button"));

                            return;
                        }
                        if (!string.IsNullOrWhiteSpace(ProfileData.PhoneNumber) && !_phoneNumberService.Parse(ProfileData.PhoneNumber))
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("profile.validation.invalidphonenumber.label"),
                                                                GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                                GetTranslationForKey("generic.alert.ok.button"));

                            return;
                        }

                        // The finally block clears IsSaving on every path, including the early
                        // returns above.
                        IsSaving = true;
                        // A null reply means the save failed; the user's edits stay in ProfileData
                        // so they can try again.
                        var profileData = await _profileService.SaveProfileInfo(ProfileData.ToProfileData());
                        if (profileData != null)
                        {

                            ProfileData = profileData.ToProfileViewModel();
                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("profile.info.couldntsave.label"),
                                                                GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                                GetTranslationForKey("generic.alert.ok.button"));
                        };
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported but not shown to the user.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>
        /// async void: Init returns before loading finishes. LoadProfile catches its own
        /// exceptions, so none escape here.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            await LoadProfile();
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Only an SKBitmap, the result of the cropping page, starts an upload. Any other
            // returned data is ignored here.
            var result = returnedData as SKBitmap;
            if (result != null)
            {
                PictureCrop_Success(result);
            }
        }

        private async Task LoadProfile()
        {
            // This is set before the IsLoading check, so a call skipped by that check still sets
            // it to true.
            HasCachedData = true;

            // Stops overlapping loads, which can be started by Init, a restored connection or a
            // saved picture.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            try
            {
                var task = _profileService.GetProfileInfo(true);
                var data = await task;
                // If the service returns null while online, ProfileData keeps its previous value.
                // If it returns null while offline, HasCachedData becomes false.
                if (data != null)
                {
                    HasCachedData = true;
                    ProfileData = data.ToProfileViewModel();
                    IsLoading = false;
                }
                else if (!IsConnected)
                {
                    HasCachedData = false;
                    RaisePropertyChanged("HasCachedData");
                    IsLoading = false;
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                // The finally block clears IsLoading on every path, including after an exception.
                IsLoading = false;
            };
        }

        private async Task OpenSettings()
        {
            // A new settings page model in its own navigation page is pushed as a modal navigation
            // service. SettingsPageModel.Back closes it by popping that whole service.
            var settingsOld = FreshPageModelResolver.ResolvePageModel<SettingsPageModel>();
            var settingsOldNavContainer = new TaltetoNavigationPage(settingsOld, "SettingsPageModel");

            await this.CoreMethods.PushNewNavigationServiceModal(settingsOldNavContainer, settingsOld.GetModel(), true);
        }

        private async Task OpenAbout()
        {
            var about = FreshPageModelResolver.ResolvePageModel<AboutPageModel>();
            var aboutNavContainer = new TaltetoNavigationPage(about, "AboutPageModel");

            await this.CoreMethods.PushNewNavigationServiceModal(aboutNavContainer, about.GetModel(), true);
        }

        private async Task Logout()
        {
            // The onboarding flag is stored before logout and written back afterwards, so logging
            // out does not change whether onboarding counts as shown.
            var tempOnboardingSetting = ElroVo.Helpers.Settings.IsOnboardingShown;
            if (!IsConnected)
            {
                // When offline the user must confirm logging out. Answering no leaves the session
                // as it is.
                if (await _dialogService.ConfirmAsync(GetTranslationForKey("context.alert.offlinecontext.label"),
                                                        GetTranslationForKey("generic.error.appofflinetitle.label"),
                                                        GetTranslationForKey("generic.alert.yes.label"),
                                                        GetTranslationForKey("generic.alert.no.label")))
                {
                    IsBusy = true;
                    await _sessionService.LogoutOffline(true);
                    (Application.Current as App).SwitchTo<LoginPageModel>();
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = true;
                // When online the session service's LogoutWithCheck is used instead of
                // LogoutOffline. Either way the app then switches to the login page.
                await _sessionService.LogoutWithCheck(true);
                (Application.Current as App).SwitchTo<LoginPageModel>();
                IsBusy = false;
            }
            ElroVo.Helpers.Settings.IsOnboardingShown = tempOnboardingSetting;
        }

        private async Task SwitchContext()
        {
            if (IsConnected)
            {
                await PushPageModel<ContextPageModel>(null, true);
            }
            else
            {
                await ShowOfflineMessage();
            }
        }

        private async Task Pickture()
        {
            try
            {
                if (IsConnected)
                {
                    // Reading from the gallery needs storage read permission. It is requested only
                    // when not already granted.
                    var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
                    if (status != PermissionStatus.Granted)
                    {
                        status = await Permissions.RequestAsync<Permissions.StorageRead>();
                    }

                    if (status == PermissionStatus.Granted)
                    {
                        // The media plugin is initialized before its feature flags are read.
                        await CrossMedia.Current.Initialize();

                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"),
                                                                GetTranslationForKey("generic.photos.notsupported.label"),
                                                                GetTranslationForKey("generic.alert.ok.button"));

                            return;
                        }

                        var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions() { PhotoSize = PhotoSize.Medium });

                        // A cancelled pick gives null and returns quietly; the finally block still
                        // hides the overlay.
                        if (file == null)
                            return;

                        // The cropping page gets the file path, and its bitmap result comes back
                        // through ReverseInit.
                        await this.PushPageModel<PhotoCroppingPageModel>(file.Path, false);
                    }
                    else
                    {
                        // If the user agrees, the app's system settings page opens so permission
                        // can be granted there.
                        var retVal = await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"),
                                                                 GetTranslationForKey("generic.photos.permissiondenied.label"));

                        if (retVal)
                        {
                            AppInfo.ShowSettingsUI();
                        }
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        private async Task TakePicture()
        {
            try
            {
                if (IsConnected)
                {
                    // Taking a photo needs camera permission, requested only when not already
                    // granted.
                    var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                    if (status != PermissionStatus.Granted)
                    {
                        status = await Permissions.RequestAsync<Permissions.Camera>();
                    }

                    if (status == PermissionStatus.Granted)
                    {
                        await CrossMedia.Current.Initialize();

                        if (!CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await _dialogService.ShowAlertAsync(GetTranslationForKey("generic.photos.featurenotsupported.label"),
                                                                GetTranslationForKey("generic.photos.notsupported.label"),
                                                                GetTranslationForKey("generic.alert.ok.button"));

                            return;
                        }

                        // The photo is stored under a unique GUID file name, capped at 1500 pixels
                        // on its longest side at full quality, and also saved to the album.
                        var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            Directory = "ElroVo/temp_images/",
                            Name = $"{Guid.NewGuid()}.jpg",
                            MaxWidthHeight = 1500,
                            CompressionQuality = 100,
                            PhotoSize = PhotoSize.MaxWidthHeight,
                            SaveToAlbum = true
                        });

                        if (file == null)
                            return;

                        await this.PushPageModel<PhotoCroppingPageModel>(file.Path, false);
                    }
                    else
                    {
                        var retVal = await ShowPermissionsDialog(GetTranslationForKey("generic.photos.missingpermissions.label"),
                                                                 GetTranslationForKey("generic.photos.permissiondenied.label"));
                        if (retVal)
                        {
                            AppInfo.ShowSettingsUI();
                        }
                    }
                }
                else
                {
                    await ShowOfflineMessage();
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// async void because ReverseInit calls it without awaiting, so every exception must be
        /// caught here.
        /// </summary>
        private async void PictureCrop_Success(SKBitmap bitmap)
        {
            try
            {
                try
                {
                    var quality = 100;
                    using (MemoryStream memStream = new MemoryStream())
                    using (SkiaSharp.SKManagedWStream wstream = new SKManagedWStream(memStream))
                    {
                        // Encodes the cropped bitmap to JPEG at quality 100 in memory, to measure
                        // its size before upload.
                        bitmap
                            .PeekPixels()
                            .Encode(wstream, SKEncodedImageFormat.Jpeg, quality);

                        var data = memStream.ToArray();

                        var photoSaveSuccessful = false;

                        IsSaving = true;

                        //resize photo if more then 100KB
                        if (data.Length > 102400)
                        {
                            var imageTcs = new TaskCompletionSource<Stream>();
                            // Rewinds the stream, since encoding left it at the end, and wraps it
                            // in an already completed task for FFImageLoading's LoadStream.
                            memStream.Position = 0;
                            imageTcs.TrySetResult(memStream);

                            var jpegStreamTask = ImageService
                            .Instance
                            .LoadStream((_) => imageTcs.Task)
                            .WithCache(FFImageLoading.Cache.CacheType.None)
                            .DownSample(90, 90)
                            .AsJPGStreamAsync(60);
                            var imageStream = await jpegStreamTask;


                            using (var ms = new MemoryStream())
                            {
                                imageStream.CopyTo(ms);
                                var newData = ms.ToArray();
                                // If the result is still 100 KB or more, the size alert shows and
                                // photoSaveSuccessful stays false, so the saving-failed alert
                                // below also shows.
                                if (newData.Length < 102400)
                                {
                                    photoSaveSuccessful = await _profileService.SaveProfilePicture(newData);
                                    IsSaving = false;
                                }
                                else
                                {
                                    var alertTask = _dialogService.ShowAlertAsync(GetTranslationForKey("profile.photos.sizetoobig.label"),
                                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                        GetTranslationForKey("generic.alert.ok.button"));
                                    await alertTask;
                                }
                            }
                        }
                        else
                        {
                            photoSaveSuccessful = await _profileService.SaveProfilePicture(data);
                            IsSaving = false;
                        }

                        if (photoSaveSuccessful)
                        {
                            // Reloading fetches the profile again so it reflects the new picture.
                            // If a load is already running, this call returns without loading.
                            var task = LoadProfile();
                            await task;
                        }
                        else
                        {
                            var alertTask = _dialogService.ShowAlertAsync(GetTranslationForKey("profile.photos.savingfailed.label"),
                                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                        GetTranslationForKey("generic.alert.ok.button"));
                            await alertTask;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during encoding, resizing or upload is reported and shown as a
                    // saving-failed alert.
                    _errorReportingService.ReportError(ex);

                    var alertTask = _dialogService.ShowAlertAsync(GetTranslationForKey("profile.photos.savingfailed.label"),
                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
                    await alertTask;
                }
            }
            finally
            {
                // Clears IsSaving on every path, including the size-too-big branch, which never
                // clears it itself.
                IsSaving = false;
            }
        }

        private async void PictureCrop_Failure()
        {
            // Shows the crop-failed alert.
            var alertTask = _dialogService.ShowAlertAsync(GetTranslationForKey("profile.photos.cropfailed.label"),
                        GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                        GetTranslationForKey("generic.alert.ok.button"));
            await alertTask;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            // Subscribes only while the page is visible. The matching unsubscribe in
            // ViewIsDisappearing stops a hidden page from reloading and stops the handler being
            // added twice when the page reappears.
            ConnectionRestored += ProfilePageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            ConnectionRestored -= ProfilePageModel_ConnectionRestored;
        }

        protected async void ProfilePageModel_ConnectionRestored(object sender, EventArgs e)
        {
            // A restored connection reloads the profile, so data that failed to load while offline
            // appears.
            var task = LoadProfile();
            await task;
        }
    }
}
