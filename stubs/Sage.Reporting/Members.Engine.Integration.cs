// Stand-in for the Sage 200 SDK (Sage.Reporting): the members of Sage.Reporting.Engine.Integration the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Reporting.Engine.Integration
{
	public partial interface IReportingEngineSite
	{
		object GetService(object arg0);
	}

}
