// Stand-in for the Sage 200 SDK assembly Sage.Manufacturing: the namespaces the Sage 200 parts use.
namespace Sage.Manufacturing.BusinessObjects { internal static partial class NamespaceMarker { } }
namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials { internal static partial class NamespaceMarker { } }
namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories { internal static partial class NamespaceMarker { } }
