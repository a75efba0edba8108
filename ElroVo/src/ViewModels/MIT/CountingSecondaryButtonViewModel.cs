/*
 * Holds the icon glyph and visibility for a secondary button in the counting list. SetState maps a
 * button state to an icon and sets visibility in one call, and both setters skip notification when
 * the value is unchanged.
 */
using MvvmHelpers;

namespace ElroVo.ViewModels.MIT
{
    public class CountingSecondaryButtonViewModel : ObservableObject
    {
        private string _icon;
        public string Icon
        {
            get => _icon;
            set
            {
                if (string.Equals(_icon, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public void SetState(CountingListSecondaryButtonState state, bool isVisible = true)
        {
            // Only More and Search assign an icon; any other state keeps the previous Icon but
            // still applies the visibility.
            if (CountingListSecondaryButtonState.More == state)
                Icon = "\ue92f";

            if (CountingListSecondaryButtonState.Search == state)
                Icon = "\ue917";

            IsVisible = isVisible;
        }
    }
}
