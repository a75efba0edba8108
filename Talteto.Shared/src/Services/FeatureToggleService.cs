/*
 * Exposes the environment's feature toggles and answers whether a named toggle is present and
 * switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace Talteto.Shared.Services
{
    public class FeatureToggleService : IFeatureToggleService
    {
        public IList<KeyValuePair<string, bool>> Features { get; }

        public FeatureToggleService(ITaltetoEnvironment environment)
        {
            Features = environment.FeatureToggles;
        }

        public bool ContainsAndIsEnabled(string toggleName)
        {
            var matchingToggle = Features.FirstOrDefault(f => f.Key.Equals(toggleName, StringComparison.OrdinalIgnoreCase));
            // The lookup ignores case and takes the first match, and a missing name yields the
            // default pair with a null key. For example, with ("Chat", true), "chat" gives true
            // and "Map" gives false.
            return !string.IsNullOrEmpty(matchingToggle.Key) && matchingToggle.Value;
        }
    }
}
