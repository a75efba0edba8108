/*
 * Newtonsoft.Json shapes for a counting result: DriverCountedEmpty holds ids, a model version, a
 * processing time and a list of EmptyCountDetails, each with a count, class label, confidence flag
 * and boxes whose Coordinates give four edges. JsonProperty maps each lowercase or snake_case JSON
 * name onto a PascalCase property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Talteto.Models.Driver
{
    /// <summary>
    /// Edges are plain doubles, and no unit or range is enforced here.
    /// </summary>
    public class Coordinates
    {
        [JsonProperty("bottom")]
        public double Bottom { get; set; }

        [JsonProperty("left")]
        public double Left { get; set; }

        [JsonProperty("right")]
        public double Right { get; set; }

        [JsonProperty("top")]
        public double Top { get; set; }
    }

    public class Box
    {
        [JsonProperty("score")]
        public double Score { get; set; }

        [JsonProperty("coordinates")]
        public Coordinates Coordinates { get; set; }
    }

    public class EmptyCountDetails
    {
        [JsonProperty("boxes")]
        public IList<Box> BoundingBoxes { get; set; } //note that this is counted empties, not bounding boxes

        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("class")]
        public string CountItemClass { get; set; }

        [JsonProperty("confidence_flag")]
        public int ConfidenceFlag { get; set; }
    }

    public class DriverCountedEmpty
    {
        [JsonProperty("counting_id")]
        public string CountingId { get; set; }

        [JsonProperty("counts")]
        public IList<EmptyCountDetails> Counts { get; set; }

        [JsonProperty("image_id")]
        public string ImageId { get; set; }

        [JsonProperty("model_version")]
        public string ModelVersion { get; set; }

        /// <summary>
        /// Non-nullable, so if the JSON has no "datetime" field the property keeps the default
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("datetime")]
        public DateTime TimeProcessed { get; set; }
    }
}
