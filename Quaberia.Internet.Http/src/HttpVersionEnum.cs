using System.ComponentModel;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Internet.Http
{
	/// <summary>
	/// QuaberiaWebClient sends anything other than v1_0 as HTTP 1.1.
	/// </summary>
	[TypeConverter(typeof(EnumTypeConverter))]
	public enum HttpVersionEnum
	{
		[Description("1.0")]
		v1_0,
		[Description("1.1")]
		v1_1
	}
}
