/*
 * Lists two states, More and Search, for a counting list's secondary button.
 */
namespace ElroVo.ViewModels.MIT
{
    public enum CountingListSecondaryButtonState
    {
        More,
        Search
    }
}
