/*
 * Two return kinds: Safebag is 0 and the default, and Disposable is 1.
 */
namespace Talteto.Models.Enums
{
    public enum ValueReturnType
    {
        Safebag,
        Disposable
    }
}
