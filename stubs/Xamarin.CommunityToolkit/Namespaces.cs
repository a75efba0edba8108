// Stand-in for Xamarin.CommunityToolkit (package not served): the app's files name these namespaces in
// `using` lines but call nothing in them; one marker type makes each namespace exist.
namespace Xamarin.CommunityToolkit.Extensions { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Helpers { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.ObjectModel { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Core { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.Markup { internal static class NamespaceMarker { } }
namespace Xamarin.CommunityToolkit.MarkupExtensions { internal static class NamespaceMarker { } }
