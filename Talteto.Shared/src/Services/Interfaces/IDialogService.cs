using System.Threading.Tasks;

namespace Talteto.Shared.Services.Interfaces
{
    /// <summary>
    /// Interface for displaying dialogs
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Show an alert dialog (ok button) asyncronously
        /// </summary>
        /// <param name="message">Main message of the alert</param>
        /// <param name="title">Title of the alert</param>
        /// <param name="buttonLabel">Button label of the alert defaults to TaltetoConstants.CancelButtonLabel</param>
        Task ShowAlertAsync(string message, string title, string buttonLabel);

        /// <summary>
        /// Displays a simple action sheet.
        /// </summary>
        /// <param name="message">Main message of the action sheet</param>
        /// <param name="title">Title of the action sheet</param>
        /// <param name="destructive">Destructive button label defaults to TaltetoConstants.DestructiveButtonLabel</param>
        /// <param name="buttons">Buttons of the dialog</param>
        /// <returns>Label of the pressed button</returns>
        Task<string> ActionSheetAsync(string message, string title = null, string destructive = null, params string[] buttons);

        /// <summary>
        /// Displays a simple confirm dialog with Cancel/Ok answers.
        /// Defaults to TaltetoConstants.GenericCancelTranslation and TaltetoConstants.GenericOkTranslation
        /// </summary>
        /// <returns>True if Ok, False if cancelled</returns>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        /// <param name="okText">Ok text.</param>
        /// <param name="cancelText">Cancel text.</param>
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
    }
}
