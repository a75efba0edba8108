// Boots ElroVo once for the whole run as Android would (MainApplication, MainActivity on the host
// stand-in) against the backend stand-in started in-process, and lets the tests act as a user:
// through the text screen or through the shown page's page model.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ElroVo.Droid;
using ElroVo.PageModels.Restaurant;
using ElroVo.PageModels.Shared;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElroVo.Tests
{
    [CollectionDefinition("app")]
    public sealed class AppCollection : ICollectionFixture<AppSession> { }

    public sealed class AppSession : IDisposable
    {
        public const string Anna = "anna.jansen@lorrevex.test";
        public const string Bob = "bob.smit@lorrevex.test";

        readonly Microsoft.AspNetCore.Builder.WebApplication _server;

        public AppSession()
        {
            Environment.SetEnvironmentVariable("ELROVO_DATA", Path.Combine(Path.GetTempPath(), "elrovo-tests-" + Guid.NewGuid().ToString("N")));
            _server = TaltetoApi.Server.Start();
            HeadlessHost.Start(TextWriter.Null);
            HeadlessHost.Launch<MainApplication, MainActivity>();
            FirstPage = TopPage.GetType().Name;
        }

        /// <summary>The page the app showed first after its start.</summary>
        public string FirstPage { get; }

        public static App App => (App)Xamarin.Forms.Application.Current;

        /// <summary>The page on top: the last modal page, else the navigation stack's current page.</summary>
        public static Page TopPage => HeadlessHost.Run(() =>
        {
            var main = Xamarin.Forms.Application.Current.MainPage;
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page is NavigationPage nav) page = nav.CurrentPage;
            return page;
        });

        public static T PageModel<T>() where T : class => TopPage.BindingContext as T;

        /// <summary>Waits until the top page's model is a T (navigation and HTTP run on their own time).</summary>
        public static T WaitForPageModel<T>(int seconds = 20) where T : class
        {
            Assert.True(HeadlessHost.WaitFor(() => PageModel<T>() != null, TimeSpan.FromSeconds(seconds)), $"{typeof(T).Name} not shown; top page: {TopPage.GetType().Name}\n{HeadlessHost.Screen.Text}");
            return PageModel<T>();
        }

        public static string Screen(string line) => HeadlessHost.Execute(line);

        /// <summary>Runs a command as a tap would, on the main loop.</summary>
        public static void Tap(ICommand command, object parameter = null) => HeadlessHost.Run(() => command.Execute(parameter));

        public static bool WaitFor(Func<bool> condition, int seconds = 20) => HeadlessHost.WaitFor(condition, TimeSpan.FromSeconds(seconds));

        /// <summary>
        /// Signs in afresh as the user and opens the dashboard of the restaurant with that number
        /// (chosen when the app asks), skipping the onboarding tour when it shows.
        /// </summary>
        public void Dashboard(string user = Anna, string restaurant = "1001")
        {
            var login = PageModel<LoginPageModel>();
            if (login == null)
            {
                HeadlessHost.RunAndWait(() => Task.Run(() => AppContainer.Resolve<ISessionService>().Logout(true)));
                HeadlessHost.Run(() => App.SwitchTo<LoginPageModel>());
                login = WaitForPageModel<LoginPageModel>();
            }
            Tap(login.LoginCommand);
            Assert.True(WaitFor(() => HeadlessHost.Screen.Text.Contains("--- ")), HeadlessHost.Screen.Text);
            Screen("answer " + user);
            bool Shown<T>() where T : class => PageModel<T>() != null;
            Assert.True(WaitFor(() => Shown<ContextPageModel>() || Shown<OnboardingPageModel>() || Shown<DashboardPageModel>()), HeadlessHost.Screen.Text);
            if (Shown<ContextPageModel>())
            {
                Screen("tap #" + restaurant);
                Assert.True(WaitFor(() => Shown<OnboardingPageModel>() || Shown<DashboardPageModel>()), HeadlessHost.Screen.Text);
            }
            if (PageModel<OnboardingPageModel>() is OnboardingPageModel onboarding)
                Tap(onboarding.CloseOnboardingCommand);
            WaitForPageModel<DashboardPageModel>();
        }

        public void Dispose()
        {
            _server.StopAsync().Wait();
        }
    }
}
