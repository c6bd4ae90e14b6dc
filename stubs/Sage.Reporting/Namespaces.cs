// Stand-in for the Sage 200 SDK assembly Sage.Reporting: the namespaces the Sage 200 parts use.
namespace Sage.Reporting.Engine { internal static partial class NamespaceMarker { } }
namespace Sage.Reporting.Engine.Integration { internal static partial class NamespaceMarker { } }
namespace Sage.Reporting.Engine.Integration.XtraReports.ReportPolio { internal static partial class NamespaceMarker { } }
