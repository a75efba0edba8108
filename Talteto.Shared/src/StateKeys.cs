/*
 * Uppercase state and type codes shared by claims, events, transfers, orders, deliveries and
 * allocation.
 */
namespace Talteto.Shared
{
    public static class StateKeys
    {
        /// <summary>
        /// Three claim states start with READYFOR and differ only after it, such as READYFORSYNC
        /// and READYFORDRAFTSYNC, so compare whole strings rather than prefixes.
        /// </summary>
        public const string ClaimReadyForTransfer = "READYFORTRANSFER";
        public const string ClaimReadyForSync = "READYFORSYNC";
        public const string ClaimDraftReadyForSync = "READYFORDRAFTSYNC";
        public const string ClaimDraft = "DRAFT";

        public const string EventStateOpen = "OPEN";
        public const string EventStateClosed = "CLOSED";
        public const string EventDeleted = "DELETED";

        public const string DirectTransfer = "DIRECT_TRANSFER";
        public const string NoTransfer = "NO_TRANSFER";

        public const string Success = "SUCCESS";

        public const string TakeAction = "TAKEACTION";
        public const string Read = "READ";

        /// <summary>
        /// The claim, order and delivery constants ending in Type name object types rather than
        /// states.
        /// </summary>
        public const string CustomerClaimType = "CUSTCLAIM";
        public const string ObjectState = "OBJECTSTATE";
        public const string StateStarted = "STARTED";

        public const string CustomerOrderType = "CUSTORD";
        public const string DistributionOrderType = "DISTORD";
        public const string DistributionDeliveryType = "DISTDELI";
        /// <summary>
        /// StateOpen and StateClosed hold the same strings as EventStateOpen and EventStateClosed,
        /// so the two pairs cannot be told apart by value.
        /// </summary>
        public const string StateOpen = "OPEN";
        public const string StateClosed = "CLOSED";
        public const string Allocatable = "ALLOCATABLE";
        public const string Allocated = "ALLOCATED";
        public const string Cancelled = "CANCELLED";
        public const string Transferred = "TRANSFERRED";
    }
}
