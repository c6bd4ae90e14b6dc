// Stand-in for the Sage 200 SDK (Sage.Common): types of Sage.Common.Messaging the Sage 200 parts use.
using System;
using System.Collections.Generic;



namespace Sage.Common.Messaging
{
	public partial class CrossCutMessageSource { }

	public partial class MessageArgs { }

}
