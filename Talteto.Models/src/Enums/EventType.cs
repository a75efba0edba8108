namespace Talteto.Models.Enums
{
	public enum EventType
	{
		/// <summary>
		/// ORDERMOMENT is 0 and so the default.
		/// </summary>
		ORDERMOMENT,
		DELIVERYMOMENT,
		LOCALEVENT,
		PROMOPARTICIPANT,
		OTHER,
		OPTINVENTORYDAY,
		// Kinds the calendar page tells apart that have no member above.
		OpenOnly,
		OpenClose,
		NotTime,
		// Other names the callers use for the same types.
		CustOrder = ORDERMOMENT,
		Order = ORDERMOMENT,
		Deliver = DELIVERYMOMENT,
		Delivery = DELIVERYMOMENT,
		Local = LOCALEVENT,
		Inventory = OPTINVENTORYDAY
	}
}
