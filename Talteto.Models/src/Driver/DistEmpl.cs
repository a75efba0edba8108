/*
 * Employee record with a non-nullable id; DriverDistEmpl has the same fields but a nullable id.
 */
namespace Talteto.Models.Driver
{
    public class DistEmpl
    {
        public long DistEmplId { get; set; }

        public string DistEmplKey { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Telephone { get; set; }
    }
}
