// Stand-in for the Sage 200 SDK (Sage.Reporting): types of Sage.Reporting.Engine.Integration the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Reporting.Engine.Integration
{
	public partial interface IReportingEngineHost { }

	public partial interface IReportingEngineSite { }

}

namespace Sage.Reporting.Engine.Integration
{
	public enum ReportExportTypeEnum { PDF }
}

namespace Sage.Reporting.Engine.Integration
{
	public partial class Criteria { }

	public partial class Criterion { }

	public partial class Report { }

}
