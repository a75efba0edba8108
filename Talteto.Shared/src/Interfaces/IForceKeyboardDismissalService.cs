/*
 * Contract for dismissing the on-screen keyboard on request.
 */
namespace Talteto.Shared.Interfaces
{
    public interface IForceKeyboardDismissalService
    {
	    void DismissKeyboard();
    }
}
