// Stand-in for the Sage 200 SDK (Sage.Common): the key conversion only Quaberia.WeltaFen.Sage200V12 calls.
using System;

namespace Sage.Common.Data
{
	public partial class DbKey
	{
		public int ToInt32(IFormatProvider provider) => Convert.ToInt32(Value, provider);
	}
}
