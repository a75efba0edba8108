/*
 * One counted item line with an id, RAKey, type, modifier and a non-nullable integer quantity that
 * defaults to zero.
 */
namespace Talteto.Models.Driver
{
    public class DriverEmptyItem
    {
        public string Id { get; set; }

        public string RAKey { get; set; }
       
        public string ItemType { get; set; }

        public string ItemModifier { get; set; }

        public int Quantity { get; set; }

    }
}
