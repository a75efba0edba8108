using System.Collections.Generic;

namespace Talteto.Shared.Helpers
{
    /// <summary>
    /// Groups permission code strings by feature area. Each property builds a new list on every
    /// read, so changing a returned list affects no other caller.
    /// </summary>
    public static class TaltetoPermissionLists
    {
        public static List<string> PricePermissions => new List<string>
        {
            "ORDER.VIEWLINEPRICE",
            "PRICE.VIEWPRICE"
        };

        public static List<string> OrderOrDeliveryPermissions => new List<string>
        {
            "ORDER.VIEWORDERMENU",
            "DELIVERY.VIEWDELIVERYMENU",
			"ORDER.VIEWORDERTIMELINE"
        };

        public static List<string> DeliveryClaimPermissions => new List<string>
        {
            "CLAIM.VIEWCLAIMMENU",
            "CLAIM.ALLOWCLAIMINDELIVERY"
        };
	}
}
