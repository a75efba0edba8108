/*
 * Extension methods that map backend static-content records and their attached blobs into
 * StaticContentItem models. Both ToStaticContentItem overloads copy the same descriptive fields,
 * take a snapshot array of ListAck and map each blob through ToStaticContentItemBlob. The overview
 * overload also carries the publish start and end dates. No method checks for a null source, so
 * the record, its ListAck and its ListBlob must all be non-null. Nullable dates are converted to
 * local time with ?., so a missing date stays null.
 */
using System;
using System.Linq;
using Talteto.Backend.Weblog;
using Talteto.Models.Shared.StaticContent;

namespace Talteto.Shared.Mappings
{
    public static class StaticContentExtensions
    {
        /// <summary>
        /// This overload never sets PublishStartDate or PublishEndDate, so they keep the model's
        /// defaults.
        /// </summary>
        public static StaticContentItem ToStaticContentItem(this StaticContent staticContent)
        {
            var newStaticContent = new StaticContentItem
            {
                Category = staticContent.Category,
                LongDescription = staticContent.LongDescr,
                ShortDescription = staticContent.ShortDescr,
                ListAck = staticContent.ListAck.ToArray(),
                PostDate = staticContent.PostDate?.ToLocalTime(),
                Severity = staticContent.Severity,
                StatContGroupKey = staticContent.StatContGroupKey,
                StatContId = staticContent.StatContID
            };

            // ListBlob is added to without being created here, so a new StaticContentItem must
            // already hold that collection; blobs are appended in source order.
            foreach (var blob in staticContent.ListBlob)
                newStaticContent.ListBlob.Add(blob.ToStaticContentItemBlob());

            return newStaticContent;
        }

        public static StaticContentItem ToStaticContentItem(this StaticContentOverview staticContentOverview)
        {
            var newStaticContent = new StaticContentItem
            {
                Category = staticContentOverview.Category,
                LongDescription = staticContentOverview.LongDescr,
                ShortDescription = staticContentOverview.ShortDescr,
                ListAck = staticContentOverview.ListAck.ToArray(),
                PostDate = staticContentOverview.PostDate?.ToLocalTime(),
                PublishEndDate = staticContentOverview.PublishEndDate?.ToLocalTime(),
                PublishStartDate = staticContentOverview.PublishStartDate?.ToLocalTime(),
                Severity = staticContentOverview.Severity,
                StatContGroupKey = staticContentOverview.StatContGroupKey,
                StatContId = staticContentOverview.StatContID
            };

            foreach (var blob in staticContentOverview.ListBlob)
                newStaticContent.ListBlob.Add(blob.ToStaticContentItemBlob());

            return newStaticContent;
        }

        public static StaticContentItemBlob ToStaticContentItemBlob(this StaticContentBlob staticContentBlob)
        {
            // Renames the Blob-prefixed fields to Extension, Path and Type; either publish date
            // stays null when missing because of the ?. conversion.
            return new StaticContentItemBlob
            {
                Extension = staticContentBlob.BlobExtension,
                Path = staticContentBlob.BlobPath,
                PublishEnd = staticContentBlob.PublishEnd?.ToLocalTime(),
                PublishStart = staticContentBlob.PublishStart?.ToLocalTime(),
                Sequence = staticContentBlob.Sequence,
                ShortContent = staticContentBlob.ShortContent,
                ShortDescription = staticContentBlob.ShortDescr,
                StatContBlobID = staticContentBlob.StatContBlobID,
                Type = staticContentBlob.BlobType
            };
        }
    }
}
