/*
 * Declares one check that a named toggle both exists and is enabled.
 */
namespace Talteto.Shared.Services.Interfaces
{
    public interface IFeatureToggleService
    {
        bool ContainsAndIsEnabled(string toggleName);
    }
}
