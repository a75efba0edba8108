/*
 * Maps each step of the events wizard to its page template, using the integer key as the page
 * index.
 */
using ElroVo.ViewModels;
using Xamarin.Forms;
using System.Collections.Generic;

namespace ElroVo.Helpers
{
    public class EventsWizardPageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Page1Template { get; set; }
        public DataTemplate Page2Template { get; set; }
        public DataTemplate Page3Template { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item must be a boxed KeyValuePair<int, EventCreateEditViewModel>, because
            // unboxing any other type throws.
            var ev = (KeyValuePair<int, EventCreateEditViewModel>)item;

            switch (ev.Key)
            {
                case 0:
                    return Page1Template;
                case 1:
                    return Page2Template;
                case 2:
                    return Page3Template;
                // Any key other than 0, 1 or 2, including a negative one, also shows the third
                // page.
                default:
                    return Page3Template;
            }
        }
    }
}
