/*
 * String keys that identify claim form fields, followed by codes for the kind of input a field
 * uses.
 */
namespace Talteto.Shared
{
    public static class ClaimFieldKeys
    {
        public const string Delivery = "DELIVERY";
        public const string Uom = "UOM";
        public const string Quantity = "QUANTITY";
        public const string GuestInvolved = "GUESTINVOLVED";
        public const string DataOfGuest = "DATAOFGUEST";
        public const string GuestData = "GUESTDATA";
        public const string GuestCall = "GUESTCALL";
        public const string GuestEmergency = "GUESTEMERGENCY";
        public const string ProductionDate = "PRODUCTIONDATE";
        public const string Email = "EMAIL";
        public const string ContactPhone = "CONTACTPHONE";
        public const string ContactName = "CONTACTNAME";
        public const string AddPicture = "ADDPICTURE";
        public const string BBDate = "BBDATE";
        public const string Debit = "DEBIT";
        public const string Credit = "CREDIT";
        /// <summary>
        /// The DataType_ constants name field kinds rather than fields. DataType_GuestCall and
        /// DataType_Email hold the same strings as GuestCall and Email, so a comparison against one
        /// also matches the other.
        /// </summary>
        public const string DataType_Date = "DATE";
        public const string DataType_Switch = "SWITCH";
        public const string DataType_GuestCall = "GUESTCALL";
        public const string DataType_Email = "EMAIL";
    }
}
