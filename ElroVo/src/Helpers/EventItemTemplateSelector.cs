/*
 * Shows an event either as a single-day card or as a multi-day card, decided by its EventType.
 */
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Events;
using Xamarin.Forms;

namespace ElroVo.Helpers
{
    public class EventItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MultidayTemplate { get; set; }
        public DataTemplate SingleTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item must be a BusinessEvent, because the cast throws for any other type.
            var @event = (BusinessEvent)item;
            // Only OpenClose and OpenOnly use SingleTemplate; every other EventType value gets
            // MultidayTemplate.
            switch (@event.Type)
            {
                case EventType.OpenClose:
                case EventType.OpenOnly:
                    return SingleTemplate;

                default:
                    return MultidayTemplate;
            }
        }
    }
}
