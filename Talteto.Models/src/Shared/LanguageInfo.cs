/*
 * Maps one language entry from JSON through explicit names, such as the snake_case flag_file_name,
 * including its active and editable flags.
 */
using Newtonsoft.Json;
namespace Talteto.Models.Shared
{
    public class LanguageInfo
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("locale")]
        public string Locale { get; set; }
        [JsonProperty("flag_file_name")]
        public string FlagFilename { get; set; }
        [JsonProperty("active")]
        public bool Active { get; set; }
        [JsonProperty("editable")]
        public bool Editable { get; set; }
    }
}
