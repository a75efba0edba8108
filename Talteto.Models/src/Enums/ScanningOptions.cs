/*
 * Three results and their aliases share 0 to 2, while Dispute is fixed at 3 and Invalid at 4.
 */
namespace Talteto.Models.Enums
{
	public enum ScanningOptions
	{
		Scanned,
		AlreadyScanned,
		NotInTheList,
		Success = Scanned,
		AlreadyExists = AlreadyScanned,
		NotInThisList = NotInTheList,
		Dispute = 3,
		Invalid = 4
	}
}
