/*
 * JSON payload pairing an image string with country, customer, location id and a non-nullable
 * timestamp; JsonProperty sets lowercase or snake_case wire names.
 */
using System;
using Newtonsoft.Json;

namespace Talteto.Models.Driver
{
    public class DriverEmptyImageData
    {
        [JsonProperty("image")]
        public string Image { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("customer")]
        public string Customer { get; set; }
        [JsonProperty("location_id")]
        public string LocationID { get; set; }
        [JsonProperty("datetime")]
        public DateTime DateTime { get; set; }
    }
}
