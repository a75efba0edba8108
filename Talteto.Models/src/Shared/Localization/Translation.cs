/*
 * Maps the translated records for one language id from JSON. Each Record carries a name, a value,
 * an application and an area. Records has no initializer, so it stays null when the JSON lacks it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Talteto.Models.Shared.Localization
{
    public class Translation
    {
        [JsonProperty("language_id")]
        public int LanguageId { get; set; }
        [JsonProperty("records")]
        public List<Record> Records { get; set; }
    }
    public class Record
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("application")]
        public string Application { get; set; }
        [JsonProperty("area")]
        public string Area { get; set; }
    }
}
