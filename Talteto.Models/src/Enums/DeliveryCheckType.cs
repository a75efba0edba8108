/*
 * Issue, Check and Done are 0 to 2, and Issues aliases 0. Manual is fixed at 3 and Scanned at 4.
 */
namespace Talteto.Models.Enums
{
	public enum DeliveryCheckType
	{
		Issue,
		Check,
		Done,
		Issues = Issue,
		Manual = 3,
		Scanned = 4
	}
}
