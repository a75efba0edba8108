/*
 * A StackLayout base holding a bindable ParentContext object; the property's setter and its change
 * callback route through the same equality check.
 */
using System;
using Xamarin.Forms;

namespace ElroVo.Controls.Cells.Claims
{
    public class BaseClaimFieldViewCell : StackLayout
    {
        public static readonly BindableProperty ParentContextProperty = 
            BindableProperty.Create("ParentContext", typeof(object), typeof(BaseClaimFieldViewCell),default,
                BindingMode.OneWay,null,OnParentContextPropertyChanged);

        public object ParentContext
        {
            get { return GetValue(ParentContextProperty); }
            set
            {
                // Equal values return early, so no duplicate change notification is raised.
                if (Object.Equals(ParentContext, value))
                    return;
                SetValue(ParentContextProperty, value);
                OnPropertyChanged("ParentContext");
            }
        }

        private static void OnParentContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The value is already stored here, so the setter's equality check returns at once and
            // this reassignment does not loop.
            if(newValue != oldValue && newValue != null)
                ((BaseClaimFieldViewCell)bindable).ParentContext = newValue;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
          
        }
    }
}
