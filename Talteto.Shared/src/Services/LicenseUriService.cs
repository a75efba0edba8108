/*
 * Parses newline-separated text, where each line holds a package title and a license URL separated
 * by a tab, into one LicenseInfo per distinct URL. The text is split into lines and each line is
 * matched against the regex. If any line fails to match, the whole parse stops with an exception
 * before grouping.
 */
namespace Talteto.Shared.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Talteto.Models.Shared;
    using Talteto.Shared.Services.Interfaces;

    public class LicenseUriService : ILicenseUriService
    {
        /// <summary>
        /// Splits information of license URI on each line.  
        /// Group1: Title of package.
        /// Group2: License URI.
        /// </summary>
        public Regex LicenseInfoResourceSplitRegex = new Regex(@"(?<packageTitle>.+)\t(?<licenseUrl>.+)");

        public IEnumerable<LicenseInfo> GetLicenseUris(string rawUriString)
        {
            if (string.IsNullOrEmpty(rawUriString))
            {
                throw new InvalidOperationException("The license URI repository returned a null or empty string.");
            }

            // Splits on Environment.NewLine only and drops empty entries, so blank lines are
            // skipped.
            var lines = rawUriString.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            var matches = lines.Select(line => this.LicenseInfoResourceSplitRegex.Match(line)).ToList();

            if (matches.Any(m => !m.Success))
            {
                throw new InvalidOperationException("License URI string could not be parsed.");
            }

            // This is a deferred query over matches that were already checked. Sorting before
            // grouping makes the groups come out in title order. For example, lines "Beta\tX" and
            // "Alpha\tX" give one entry with URL X and title Alpha.
            var licenseList = from match in matches
                              let packageTitle = match.Groups["packageTitle"].Value
                              let licenseUrl = match.Groups["licenseUrl"].Value
                              orderby packageTitle
                              group new { packageTitle, licenseUrl } by licenseUrl into grouping
                              select new LicenseInfo
                              {
                                  LicenseUrl = grouping.Key,
                                  PackageTitle = grouping.OrderBy(l => l.packageTitle).FirstOrDefault()?.packageTitle,
                              };

            return licenseList;
        }
    }
}
