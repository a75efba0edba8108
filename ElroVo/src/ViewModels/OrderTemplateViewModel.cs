/*
 * Pairs an order template with its image thumbnails; Images starts as an empty model rather than
 * null.
 */
using Talteto.Models;
using Talteto.Models.Restaurant.OrderTemplates;

namespace ElroVo.ViewModels
{
    public class OrderTemplateViewModel
    {
        public OrderTemplate OrderTemplate { get; set; }

        public TaltetoImageThumbnailsModel Images { get; set; } = new TaltetoImageThumbnailsModel();
    }
}
