/*
 * Tops a nested tree in which characters hold types, types hold reasons, and reasons hold
 * specification groups.
 */
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Claims
{
    public class ClaimMasterData
	{
		public List<ClaimCharacter> ClaimCharacters { get; set; } = new List<ClaimCharacter>();
	}
}
