/*
 * About screen model: it shows the app version with a "v" prefix, opens an external page in the
 * system browser when online or shows the offline message otherwise, and can push a style guide
 * page. ShowStyleGuide is always false. Back dismisses the modal navigation service instead of
 * popping a single page.
 */
using System;
using System.Threading.Tasks;
using FreshMvvm;
using Talteto.Shared.PageModels;
using Xamarin.Essentials;
using Command = Xamarin.Forms.Command;


namespace ElroVo.PageModels.Shared
{
    public class AboutPageModel : BasePageModel
    {
        private System.Windows.Input.ICommand openStyleGuideCommand;
        public string AppVersion => "v" + AppInfo.VersionString;
        public System.Windows.Input.ICommand OpenWebCommand { get; }

        public System.Windows.Input.ICommand OpenStyleGuideCommand
        {
            get { return openStyleGuideCommand; }
            set
            {
                if (object.Equals(this.openStyleGuideCommand, value))
                    return;

                this.openStyleGuideCommand = value;
                this.RaisePropertyChanged("OpenStyleGuideCommand");
            }
        }

        public bool ShowStyleGuide => false;
        
        public AboutPageModel()
        {
            this.OpenWebCommand = new Command(this.OpenLearnMore);
            this.OpenStyleGuideCommand = new Command(this.OpenStyleGuide);
        }

        /// <summary>
        /// Both handlers are async void because the commands take plain delegates, so an exception
        /// here is not observed by the command.
        /// </summary>
        private async void OpenStyleGuide()
        {
            await base.PushPageModel<StyleGuidePageModel>();
        }
        private async void OpenLearnMore()
        {
            if (this.IsConnected)
                await Browser.OpenAsync(new Uri("https://www.company.example/"), BrowserLaunchMode.SystemPreferred);
            else
                await ShowOfflineMessage();
        }

        protected override async Task Back(object data)
        {
            await base.CoreMethods.PopModalNavigationService();
        }

    }
}
