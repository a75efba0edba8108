/*
 * Declares turning one raw URI string into a sequence of LicenseInfo items.
 */
using Talteto.Models.Shared;
using System.Collections.Generic;

namespace Talteto.Shared.Services.Interfaces
{
    public interface ILicenseUriService
    {
        IEnumerable<LicenseInfo> GetLicenseUris(string rawUriString);
    }
}
