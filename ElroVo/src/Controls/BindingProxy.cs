/*
 * Holds one value of any type in a bindable Data property.
 */
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public class BindingProxy : BindableObject
    {
        public static readonly BindableProperty DataProperty = BindableProperty.Create(
            nameof(Data),
            typeof(object),
            typeof(BindingProxy),
            null);

        public object Data
        {
            get => GetValue(DataProperty);
            set
            {
                // Skips equal values, compared with the static object.Equals, which also handles
                // null.
                if (Equals(Data, value)) return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }
    }
}
