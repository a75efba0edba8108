/*
 * Employee slot on a trip, with an optional Driver.
 */
namespace Talteto.Models.Driver
{
    public class DriverDistEmpl
    {
        public long? DistEmplId { get; set; }
        public string DistEmplKey { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Telephone { get; set; }
        public Driver Driver { get; set; }
        /// <summary>
        /// "Ann" and "Lee" give "Ann Lee"; if only one name is null, the other is returned alone;
        /// if both are null, the result is null.
        /// </summary>
        public string FullName => FirstName != null && LastName != null ? FirstName + " " + LastName : FirstName ?? LastName;
    }
}
