/*
 * Data holder for one delay on a stop, with its minutes, creator, times, reason and reference id.
 * Most fields are nullable, so absent values stay null.
 */
using System;
using Newtonsoft.Json;

namespace Talteto.Models.Driver
{
    public class DelayEvent
    {
        public long? DelayEventId { get; set; }
        public long? DelayMinutes { get; set; }
        public string DelayCreatedByUser { get; set; }
        public DateTime? DelayCreatedAt { get; set; }
        public DateTime? DelayLastModifiedAt { get; set; }
        public string DelayEnteredInApp { get; set; }
        public bool? DelayInitiatedForThisStop { get; set; }
        public DelayReason DelayReason { get; set; }
        public Guid? DelayRefUuid { get; set; }
        /// <summary>
        /// These three plain bools default to false, so an absent value cannot be told apart from
        /// false.
        /// </summary>
        public bool DelayWasPropagated { get; set; }
        public bool IsDelayConfirmed { get; set; }
        public bool IsDelayDeleting { get; set; }
    }
}
