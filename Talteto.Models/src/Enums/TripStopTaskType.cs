/*
 * Task kinds numbered from 0, so Unknown is the default and TruckCheck is 13. Inserting a member
 * renumbers every member after it.
 */
namespace Talteto.Models.Enums
{
    /// <summary>
    /// Types of tripStopTasks
    /// </summary>
    public enum TripStopTaskType
    {
        Unknown,
        SSCC,
        PickupReturnableAsset,
        UnloadReturnableAsset,
        QIP,
        QIPNote,
        StartTripStop,
        OneWayEmpty,
        ChildAidBag,
        InternalNote,
        PromoReturns,

        OneWayEmptyCheckout,

        ChildAidBagCheckout,
        TruckCheck
    }
}
