/*
 * Describes one event setting. It holds a revenue impact, a period given by start and end dates,
 * and a recurrence. The recurrence is built from a mode string, a cycle number, its own start and
 * end dates, a list of days and three month-based day selectors. Every member is nullable and
 * optional, so a payload with only some recurrence fields deserializes without error and leaves
 * the rest null. The class holds data only; how the mode and the selectors combine is left to the
 * reader.
 */
namespace Talteto.Backend.Weblog
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalEventSettingsOld 
    {
        [global::Newtonsoft.Json.JsonProperty("shortDescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("longdescr", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Longdescr { get; set; }

        [global::Newtonsoft.Json.JsonProperty("revenueImpact", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RevenueImpact { get; set; }

        [global::Newtonsoft.Json.JsonProperty("periodStartDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PeriodStartDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("periodEndDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? PeriodEndDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceMode", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReoccurrenceMode { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceCycle", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReoccurrenceCycle { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceStartDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ReoccurrenceStartDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceEndDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ReoccurrenceEndDate { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceDays", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.ObjectModel.ObservableCollection<int> ReoccurrenceDays { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceSpecificDayOfMonth", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReoccurrenceSpecificDayOfMonth { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceSpecificWeekDayOfMonth", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReoccurrenceSpecificWeekDayOfMonth { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reoccurrenceNthWeekOfMonth", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReoccurrenceNthWeekOfMonth { get; set; }
    
    }

}
