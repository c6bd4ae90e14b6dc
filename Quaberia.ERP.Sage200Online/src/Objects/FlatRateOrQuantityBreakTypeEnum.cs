using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines FlatRateOrQuantityBreakTypeEnum
	/// </summary>
	public enum FlatRateOrQuantityBreakTypeEnum
	{
		/// <summary>
		/// Enum EnumFlatRateOrQuantityBreakTypeFlatRate for value: Enum_FlatRateOrQuantityBreakType_FlatRate
		/// </summary>
		EnumFlatRateOrQuantityBreakTypeFlatRate = 0,

		/// <summary>
		/// Enum EnumFlatRateOrQuantityBreakTypeQuantityBreak for value: Enum_FlatRateOrQuantityBreakType_QuantityBreak
		/// </summary>
		EnumFlatRateOrQuantityBreakTypeQuantityBreak = 1
	}
}
