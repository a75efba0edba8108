/*
 * Pairs a context class name with its ContextData, both read from JSON.
 */
using System;
using Talteto.Models.Enums;
using Newtonsoft.Json;
namespace Talteto.Models.Shared.Contexts
{
    public class ContextGroup
    {
        [JsonProperty("contextClass", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ContextClass { get; set; }
        [JsonProperty("contextData", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ContextData ContextData { get; set; }
        /// <summary>
        /// Parses ContextClass into UserType, ignoring case, each time it is read; Enum.Parse
        /// throws if it is null or matches no member.
        /// </summary>
        [JsonIgnore]
        public UserType UserType => (UserType)Enum.Parse(typeof(UserType), ContextClass, true);
    }
}
