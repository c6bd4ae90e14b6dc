using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines ProductTypeEnum
	/// </summary>
	public enum ProductTypeEnum
	{
		/// <summary>
		/// Enum EnumStockItemTypeStock for value: Enum_StockItemType_Stock
		/// </summary>
		EnumStockItemTypeStock = 0,

		/// <summary>
		/// Enum EnumStockItemTypeMisc for value: Enum_StockItemType_Misc
		/// </summary>
		EnumStockItemTypeMisc = 1,

		/// <summary>
		/// Enum EnumStockItemTypeServiceLabour for value: Enum_StockItemType_Service_Labour
		/// </summary>
		EnumStockItemTypeServiceLabour = 2,

		/// <summary>
		/// Enum EnumStockItemTypeUndefined for value: Enum_StockItemType_Undefined
		/// </summary>
		EnumStockItemTypeUndefined = 3,

		/// <summary>
		/// Enum EnumStockItemTypeSOPItemDespatched for value: Enum_StockItemType_SOP_Item_Despatched
		/// </summary>
		EnumStockItemTypeSOPItemDespatched = 4,

		/// <summary>
		/// Enum EnumStockItemTypeSOPItemNotDespatched for value: Enum_StockItemType_SOP_Item_NotDespatched
		/// </summary>
		EnumStockItemTypeSOPItemNotDespatched = 5
	}
}
