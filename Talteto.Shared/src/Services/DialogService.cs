/*
 * Wraps the Acr.UserDialogs singleton so callers can show alerts, action sheets and confirmations
 * through IDialogService.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Talteto.Shared.Services.Interfaces;

namespace Talteto.Shared.Services
{
    public class DialogService : IDialogService
    {
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        public async Task<string> ActionSheetAsync(string message, string cancel = null, string destructive = null,
            params string[] buttons)
        {
            // Passes the library default for the parameter between destructive and the buttons,
            // and hands back whatever string the library returns.
            return await UserDialogs.Instance.ActionSheetAsync(message, cancel, destructive, default, buttons);
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null,
            string cancelText = null)
        {
            return UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);
        }
    }
}
