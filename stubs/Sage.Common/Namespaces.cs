// Stand-in for the Sage 200 SDK assembly Sage.Common: the namespaces the Sage 200 parts use.
namespace Sage.Common.ApplicationServer { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Collections.Generic { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Data { internal static partial class NamespaceMarker { } }
namespace Sage.Common.DataAccess { internal static partial class NamespaceMarker { } }
namespace Sage.Common.DataAccess.Builder { internal static partial class NamespaceMarker { } }
namespace Sage.Common.EnumerableOperations { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Exceptions { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Extensions { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Messaging { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Settings { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Syndication { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Utilities { internal static partial class NamespaceMarker { } }
namespace Sage.Common.Utility { internal static partial class NamespaceMarker { } }
