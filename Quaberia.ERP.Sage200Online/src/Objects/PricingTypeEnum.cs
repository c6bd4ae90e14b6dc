using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines PricingTypeEnum
	/// </summary>
	public enum PricingTypeEnum
	{
		/// <summary>
		/// Enum EnumTradePricingTypeUnitPrice for value: Enum_TradePricingType_UnitPrice
		/// </summary>
		EnumTradePricingTypeUnitPrice = 0,

		/// <summary>
		/// Enum EnumTradePricingTypeUnitDiscountValue for value: Enum_TradePricingType_UnitDiscountValue
		/// </summary>
		EnumTradePricingTypeUnitDiscountValue = 1,

		/// <summary>
		/// Enum EnumTradePricingTypeUnitDiscountPercent for value: Enum_TradePricingType_UnitDiscountPercent
		/// </summary>
		EnumTradePricingTypeUnitDiscountPercent = 2,

		/// <summary>
		/// Enum EnumTradePricingTypeSpecialPrice for value: Enum_TradePricingType_SpecialPrice
		/// </summary>
		EnumTradePricingTypeSpecialPrice = 3
	}
}
