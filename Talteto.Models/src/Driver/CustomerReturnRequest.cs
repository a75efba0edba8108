/*
 * One customer return request with nullable ids, its state given as both an id and a key, a type,
 * short and long descriptions, a picture URL and a scanned key; CustomerReturnRequests collects
 * these.
 */
namespace Talteto.Models.Driver
{
    public class CustomerReturnRequest
    {
        public long? CustRetReqId { get; set; }

        public long? ClocId { get; set; }

        public long? StateId { get; set; }

        public string StateKey { get; set; }

        public string CustRetReqType { get; set; }

        public string ShortDescr { get; set; }

        public string LongDescr { get; set; }

        public string PictureUrl { get; set; }

        public string ScannedKey { get; set; }
    }
}
