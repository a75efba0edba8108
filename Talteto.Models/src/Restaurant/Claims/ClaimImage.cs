/*
 * Pairs an image path with its raw file bytes.
 */
namespace Talteto.Models.Restaurant.Claims
{
	public class ClaimImage
	{
		public string Path { get; set; }

		public byte[] FileBytes { get; set; }
	}
}
