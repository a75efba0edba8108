/*
 * An Entry that carries two extra bindable flags, IsValid and AlignTextInCenter. Neither has any
 * behaviour in this class; they are only stored for other code to read.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public class TaltetoEntry : Entry
    {
        /// <summary>
        /// Defaults to true, so an untouched field counts as valid; it is two-way, so a change made
        /// on the control reaches the bound source.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(TaltetoEntry), true, BindingMode.TwoWay);
        public bool IsValid
        {
            get
            {
                return (bool)GetValue(IsValidProperty);
            }
            set
            {
                if (IsValid == value)
                    return;

                SetValue(IsValidProperty, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// Defaults to false and uses the default one-way binding mode.
        /// </summary>
        public static readonly BindableProperty AlignTextInCenterProperty = BindableProperty.Create(nameof(AlignTextInCenter), typeof(bool), typeof(TaltetoEntry), false);
        public bool AlignTextInCenter
        {
            get
            {
                return (bool)GetValue(AlignTextInCenterProperty);
            }
            set
            {
                if (AlignTextInCenter == value)
                    return;

                SetValue(AlignTextInCenterProperty, value);
                OnPropertyChanged(nameof(AlignTextInCenter));
            }
        }
    }
}
