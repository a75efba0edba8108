/*
 * Holds the acknowledgement requirement, deploy and release keys and the release date of a GDPR
 * statement.
 */
using System;
namespace Talteto.Models.Shared
{
    public class GdprStatement
    {
        public bool? HasToBeAcknowledged { get; set; }
        public string DeployKey { get; set; }
        public string ReleaseKey { get; set; }
        public DateTime? ReleaseDate { get; set; }
    }
}
