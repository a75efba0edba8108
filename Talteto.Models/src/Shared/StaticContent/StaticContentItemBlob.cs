/*
 * Holds one attachment of a StaticContentItem, which sorts it into images or files by Extension
 * and orders it by Sequence.
 */
using System;
namespace Talteto.Models.Shared.StaticContent
{
    public class StaticContentItemBlob
    {
        public long? StatContBlobID { get; set; }
        public string Type { get; set; }
        public string Path { get; set; }
        public string Extension { get; set; }
        public long? Sequence { get; set; }
        public string ShortDescription { get; set; }
        public string ShortContent { get; set; }
        public DateTime? PublishStart { get; set; }
        public DateTime? PublishEnd { get; set; }
    }
}
