// Stand-in for the Sage 200 SDK (Sage.Reporting): types of Sage.Reporting.Engine.Integration the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

// The report engine itself (ReportingEngine, its host and site, the export service and ReportExportTypeEnum) is the
// stand-in stubs/Sage.Reporting.Engine, shared with the Sage 50 report task.
namespace Sage.Reporting.Engine.Integration
{
	public partial class Criteria { }

	public partial class Criterion { }

	public partial class Report { }

}
