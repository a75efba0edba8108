/*
 * Holds one published content item with its acknowledgement markers and attachments. Its flags are
 * derived from those values, and it splits the attachments into image and file lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Talteto.Models.Shared.StaticContent
{
    public class StaticContentItem
    {
        public DateTime? PublishStartDate { get; set; }
        public DateTime? PublishEndDate { get; set; }
        public string StatContGroupKey { get; set; }
        public long? StatContId { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string Severity { get; set; }
        public DateTime? PostDate { get; set; }
        public string[] ListAck { get; set; }
        public string Category { get; set; }
        public List<StaticContentItemBlob> ListBlob { get; set; } = new List<StaticContentItemBlob>();
        /// <summary>
        /// Holds bare extensions with no dot, in upper case, to match the upper-cased blob
        /// extension.
        /// </summary>
        readonly string[] ValidImageExtensions = new[] { "PNG", "JPG", "JPEG", "GIF", "BMP", "SVG", "WEBP" };
        /// <summary>
        /// Matches "READ" in any case, so ["read"] is enough. ListAck has no initializer and must
        /// be set before IsRead or IsAcknowledged is read.
        /// </summary>
        public bool IsRead => ListAck.Any(ack => ack.Equals("READ", StringComparison.OrdinalIgnoreCase));
        public bool IsAcknowledged => ListAck.Any(ack => ack.Equals("TAKEACTION", StringComparison.OrdinalIgnoreCase));
        /// <summary>
        /// Compares local time with both publish dates; if either date is null, the lifted
        /// comparison is false and the item is not pinned.
        /// </summary>
        public bool IsPinned => DateTime.Now >= PublishStartDate && DateTime.Now <= PublishEndDate;
        /// <summary>
        /// "png" counts as an image but ".png" does not. Each blob needs a non-null Extension. A
        /// null Sequence sorts first. The image and file lists split ListBlob with no overlap.
        /// </summary>
        public List<StaticContentItemBlob> ImageAttachments => ListBlob.Where(attachment => ValidImageExtensions.Contains(attachment.Extension.ToUpperInvariant())).OrderBy(a => a.Sequence).ToList();
        public List<StaticContentItemBlob> FileAttachments => ListBlob.Where(attachment => !ValidImageExtensions.Contains(attachment.Extension.ToUpperInvariant())).OrderBy(a => a.Sequence).ToList();
        /// <summary>
        /// Rebuilds the filtered list on each call.
        /// </summary>
        public bool HasImages => ImageAttachments.Any();
        public bool HasFiles => FileAttachments.Any();
    }
}
