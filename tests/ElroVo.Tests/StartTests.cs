/*
 * Checks start-up in one app session: a fresh install opens on the login page, and signing in
 * reaches the chosen restaurant's dashboard.
 */
using ElroVo.PageModels.Restaurant;
using ElroVo.PageModels.Shared;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>
    /// xUnit runs tests in the "app" collection one at a time, not in parallel.
    /// </summary>
    [Collection("app")]
    public class StartTests
    {
        readonly AppSession _app;
        public StartTests(AppSession app) => _app = app;

        [Fact]
        public void J01_a_fresh_install_starts_on_the_login_page()
        {
            Assert.Equal("LoginPage", _app.FirstPage);
        }

        [Fact]
        public void J02_signing_in_reaches_the_dashboard_of_the_chosen_restaurant()
        {
            _app.Dashboard(AppSession.Anna, "1001");
            Assert.Contains("#1001", HeadlessHost.Screen.Text);
        }
    }
}
