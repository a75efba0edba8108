/*
 * Turns the backend acknowledgement request for a data protection statement into the shared
 * statement model, copying the deploy key, release key and date and the must-acknowledge flag, and
 * returns null for null input.
 */
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Shared;

namespace Talteto.Shared.Mappings
{
    public static class GdprExtensions
    {
        public static ModelsInterface.GdprStatement ToGdprStatement(this BackendInterface.GDPRAckRetReq gdpr)
        {
            if (gdpr == null)
            {
                return null;
            }

            return new ModelsInterface.GdprStatement
            {
                DeployKey = gdpr.DeployKey,
                HasToBeAcknowledged = gdpr.HasToBeAcked,
                ReleaseKey = gdpr.ReleaseKey,
                ReleaseDate = gdpr.ReleaseDate
            };
        }
    }
}
