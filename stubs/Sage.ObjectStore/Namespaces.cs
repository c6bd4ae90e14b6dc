// Stand-in for the Sage 200 SDK assembly Sage.ObjectStore: the namespaces the Sage 200 parts use.
namespace Sage.ObjectStore { internal static partial class NamespaceMarker { } }
namespace Sage.ObjectStore.Builder { internal static partial class NamespaceMarker { } }
