/*
 * Maps a JSON object whose supportContactLogins array becomes the Locations, with each field bound
 * through a Newtonsoft.Json property name. The address and URI values are derived and marked
 * JsonIgnore, so they never appear in JSON.
 */
using System;
using Newtonsoft.Json;
namespace Talteto.Models.Shared
{
    public class ContactInformation
    {
        [JsonProperty("supportContactLogins")]
        public TaltetoLocation[] Locations { get; set; }
    }
    [JsonObject("supportContactLogin")]
    public class TaltetoLocation
    {
        [JsonProperty("countrykey")]
        public string CountryKey { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("streetAddress")]
        public string StreetAddress { get; set; }
        [JsonProperty("zipcode")]
        public string Zipcode { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("countrylongdescr")]
        public string CountryDescription { get; set; }
        [JsonIgnore]
        public string FullAddress => StreetAddress + ", " + Zipcode + " " + State + " " + CountryDescription;
        /// <summary>
        /// Strips spaces from the phone number before building the tel: URI; a null or empty phone
        /// gives null.
        /// </summary>
        [JsonIgnore] public Uri CallUri => string.IsNullOrEmpty(Phone) ? null : new Uri("tel:" + Phone?.Replace(" ", ""));
        /// <summary>
        /// Puts the email into a mailto: URI unchanged; a null or empty email gives null.
        /// </summary>
        [JsonIgnore] public Uri EmailUri => string.IsNullOrEmpty(Email) ? null : new Uri("mailto:" + Email);
    }
}
