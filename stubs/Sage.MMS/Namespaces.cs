// Stand-in for the Sage 200 SDK assembly Sage.MMS: the namespaces the Sage 200 parts use.
namespace Sage.MMS.SAA.Client { internal static partial class NamespaceMarker { } }
