/*
 * Per-stop line with a non-nullable int id and a double quantity, unlike the nullable long ids in
 * DistRa.
 */
namespace Talteto.Models.Driver
{
    public class DistTripStopRa
    {
        public int DistRaId { get; set; }

        public string DistRaKey { get; set; }

        public string DistRaLongDescr { get; set; }

        public double QtyToUnload { get; set; }

        public string ImageLocation { get; set; }
    }
}
