using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines SourceOfPriceTypeEnum
	/// </summary>
	public enum SourceOfPriceTypeEnum
	{
		/// <summary>
		/// Enum EnumSourceOfPriceTypeCustomer for value: Enum_SourceOfPriceType_Customer
		/// </summary>
		EnumSourceOfPriceTypeCustomer = 0,

		/// <summary>
		/// Enum EnumSourceOfPriceTypeStockItem for value: Enum_SourceOfPriceType_StockItem
		/// </summary>
		EnumSourceOfPriceTypeStockItem = 1,

		/// <summary>
		/// Enum EnumSourceOfPriceTypeProductGroup for value: Enum_SourceOfPriceType_ProductGroup
		/// </summary>
		EnumSourceOfPriceTypeProductGroup = 2
	}
}
