/*
 * Holds three thumbnail slots, each with an image source and a visibility flag; slots that are
 * never set stay null.
 */
namespace Talteto.Models
{
    public class TaltetoImageThumbnailsModel
    {
        public TaltetoImageThumbnailItemModel ImageOne { get; set; }
        public TaltetoImageThumbnailItemModel ImageTwo { get; set; }
        public TaltetoImageThumbnailItemModel ImageThree { get; set; }
    }
    public class TaltetoImageThumbnailItemModel
    {
        public string Source { get; set; }
        public bool IsVisible { get; set; }
    }
}
