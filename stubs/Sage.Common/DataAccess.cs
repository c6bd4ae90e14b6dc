// Stand-in for the Sage 200 SDK (Sage.Common): types of Sage.Common.DataAccess the Sage 200 parts use.
using System;
using System.Collections.Generic;



namespace Sage.Common.DataAccess
{

	public partial class WarningArgs { }

}
