/*
 * Holds one context read from JSON as a set of string keys plus locale and time zone. LongDescr
 * holds pipe-separated text: the city is taken from the first part and the street from the second.
 */
using System.Linq;
using Newtonsoft.Json;
namespace Talteto.Models.Shared.Contexts
{
    public class ContextData
    {
        /// <summary>
        /// Required.Default lets the field be missing from the JSON, and NullValueHandling.Ignore
        /// leaves it out of the output when it is null; each property here uses these same
        /// settings.
        /// </summary>
        [JsonProperty("longDescr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LongDescr { get; set; }
        [JsonProperty("ldeKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LdeKey { get; set; }
        [JsonProperty("distKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DistKey { get; set; }
        [JsonProperty("custKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CustKey { get; set; }
        [JsonProperty("suppKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SuppKey { get; set; }
        [JsonProperty("clocKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ClocKey { get; set; }
        [JsonProperty("dcKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DcKey { get; set; }
        [JsonProperty("applKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ApplKey { get; set; }
        [JsonProperty("envKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvKey { get; set; }
        [JsonProperty("authKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuthKey { get; set; }
        [JsonProperty("locale", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Locale { get; set; }
        [JsonProperty("timeZone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TimeZone { get; set; }
        /// <summary>
        /// ClocKey "0123" gives 123; null or non-numeric text gives 0.
        /// </summary>
        public int ClocKeyNumeric => int.TryParse(ClocKey, out var parsedClocKeyNumeric) ? parsedClocKeyNumeric : 0;
        /// <summary>
        /// With ClocKey "42" and LongDescr "Town|Street" this gives "#42 - Town"; a null ClocKey
        /// gives "# - Town".
        /// </summary>
        public string ClocKeyCity => "#" + ClocKey + " - " + City;
        public string Street
        {
            get
            {
                // "Town|Street" gives "Street". Text with no '|' splits into one part only, so the
                // street is empty.
                var splittedLongDescr = LongDescr?.Split('|').ToList();
                if (splittedLongDescr != null && splittedLongDescr.Count >= 2)
                    return splittedLongDescr[1];
                return string.Empty;
            }
        }
        public string City
        {
            get
            {
                // Split gives at least one part for any non-null string, so any non-null LongDescr
                // yields its text up to the first '|'. Only a null LongDescr gives empty.
                var splittedLongDescr = LongDescr?.Split('|').ToList();
                if (splittedLongDescr != null && splittedLongDescr.Count >= 1)
                    return splittedLongDescr[0];
                return string.Empty;
            }
        }
    }
}
