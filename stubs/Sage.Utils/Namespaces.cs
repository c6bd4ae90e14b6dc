// Stand-in for the Sage 200 SDK assembly Sage.Utils: the namespaces the Sage 200 parts use.
namespace Sage.Utils { internal static partial class NamespaceMarker { } }
namespace Sage.Utils.Data { internal static partial class NamespaceMarker { } }
