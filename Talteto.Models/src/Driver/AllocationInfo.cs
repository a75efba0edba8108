/*
 * Carries one Driver reference and has no other state.
 */
namespace Talteto.Models.Driver
{
    public class AllocationInfo
	{
		public Driver Driver { get; set; }
	}
}
