/*
 * Partner kinds; Undefined is 0, so an unset value reads as Undefined.
 */
namespace Talteto.Models.Enums
{
	public enum BusinessPartnerType
	{
		Undefined,
		Cust,
		Supp,
		Wh
	}
}
