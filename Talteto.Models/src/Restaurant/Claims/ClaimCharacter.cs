/*
 * Groups claim types under one character key. ClaimTypes starts as an empty list, so it can be
 * filled without a null check.
 */
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
	public class ClaimCharacter
	{
		public int? CharacterId { get; set; }
		public string CharacterKey { get; set; }
		public string LongDescription { get; set; }
		public bool? AssignToDelivery { get; set; }
		public List<ClaimType> ClaimTypes { get; set; } = new List<ClaimType>();
	}
}
