// Stand-in for the Sage 200 SDK (Sage.Common): the key conversion only the Sage 200 v12 part (060) calls.
using System;

namespace Sage.Common.Data
{
	public partial class DbKey
	{
		public int ToInt32(IFormatProvider provider) => Convert.ToInt32(Value, provider);
	}
}
