using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines TraceableTypeEnum
	/// </summary>
	public enum TraceableTypeEnum
	{
		/// <summary>
		/// Enum EnumTraceableTypeNone for value: Enum_TraceableType_None
		/// </summary>
		EnumTraceableTypeNone = 0,

		/// <summary>
		/// Enum EnumTraceableTypeSerial for value: Enum_TraceableType_Serial
		/// </summary>
		EnumTraceableTypeSerial = 1,

		/// <summary>
		/// Enum EnumTraceableTypeBatch for value: Enum_TraceableType_Batch
		/// </summary>
		EnumTraceableTypeBatch = 2
	}
}
