/*
 * Records one change: who made it, when, to which business object and context, and the input, old
 * and new values, with flags derived from those values.
 */
using System;
namespace Talteto.Models.Shared.BusinessChangelogs
{
    public class BusinessChangelogItem
    {
        public long? Id { get; set; }
        public DateTime DateGenerated { get; set; }
        public string UserGenerated { get; set; }
        public string Process { get; set; }
        public string Action { get; set; }
        public string BusinessObjectId { get; set; }
        public string BusinessObjectType { get; set; }
        public string BusinessObjectAttributes { get; set; }
        public string InputValue { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string ContextReferenceId { get; set; }
        public string ContextReferenceType { get; set; }
        public string ContextReferenceKey { get; set; }
        public string UnitOfMeasurement { get; set; }
        /// <summary>
        /// Both values must parse as int, so "3" to "5" counts as increased, while "3.5" or null
        /// makes this and IsDecreased false.
        /// </summary>
        public bool IsIncreased => int.TryParse(OldValue, out var oldNumber) && int.TryParse(NewValue, out var newNumber) && oldNumber < newNumber;
        /// <summary>
        /// True for any UPDATE action, and also for any other action whose old and new strings
        /// differ, such as an INSERT from null to "5".
        /// </summary>
        public bool IsUpdated => Action == "UPDATE" || OldValue != NewValue;
        public bool IsDecreased => int.TryParse(OldValue, out var oldNumber) && int.TryParse(NewValue, out var newNumber) && oldNumber > newNumber;
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this means INSERT, or a blank trimmed old value
        /// with a non-empty new value; old "  " and new "7" counts as new.
        /// </summary>
        public bool IsNew => Action == "INSERT" || string.IsNullOrEmpty(OldValue?.Trim()) && !string.IsNullOrEmpty(NewValue);
        public bool IsFirst { get; set; }
    }
}
