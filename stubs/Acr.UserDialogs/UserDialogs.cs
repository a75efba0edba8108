// Stand-in for Acr.UserDialogs (package not served here): alert, confirm and action sheet are
// handed on to Xamarin.Forms' DisplayAlert / DisplayActionSheet of the page on top (the top-most
// modal page, else the main page), on the main thread, so the host shows them and the user answers.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new FormsUserDialogs();
    }

    class FormsUserDialogs : IUserDialogs
    {
        static Page TopPage
        {
            get
            {
                var main = Application.Current?.MainPage
                           ?? throw new InvalidOperationException("No Application.Current.MainPage to show a dialog on");
                return main.Navigation.ModalStack.LastOrDefault() ?? main;
            }
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
            => Device.InvokeOnMainThreadAsync(() => TopPage.DisplayAlert(title, message, okText ?? "OK"));

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
            => Device.InvokeOnMainThreadAsync(() => TopPage.DisplayAlert(title, message, okText ?? "OK", cancelText ?? "Cancel"));

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
            => Device.InvokeOnMainThreadAsync(() => TopPage.DisplayActionSheet(title, cancel, destructive, buttons));
    }
}
