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
		OPTINVENTORYDAY
	}
}
