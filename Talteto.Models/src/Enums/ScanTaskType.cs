/*
 * Scan task kinds numbered 0 to 6 in declaration order, with SSCC first.
 */
namespace Talteto.Models.Enums
{
    public enum ScanTaskType
    {
        SSCC,
        ChildAidBag,
        OneWayEmpty,

        ChildAidCheckoutZone,
        OneWayEmptyCheckoutZone,

        ChildAidBagCheckout,
        OneWayEmptyCheckout
    }
}
