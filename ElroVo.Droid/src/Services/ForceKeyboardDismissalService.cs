using Talteto.Shared.Interfaces;

namespace ElroVo.Droid.Services
{
    /// <summary>
    /// Closes the soft keyboard. The host's screen is text and shows no soft keyboard, so there is
    /// nothing to dismiss.
    /// </summary>
    public class ForceKeyboardDismissalService : IForceKeyboardDismissalService
    {
        public void DismissKeyboard()
        {
        }
    }
}
