using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines DiscountOrSurchargeTypeEnum
	/// </summary>
	public enum DiscountOrSurchargeTypeEnum
	{
		/// <summary>
		/// Enum EnumDiscountOrSurchargeTypeDiscount for value: Enum_DiscountOrSurchargeType_Discount
		/// </summary>
		EnumDiscountOrSurchargeTypeDiscount = 0,

		/// <summary>
		/// Enum EnumDiscountOrSurchargeTypeSurcharge for value: Enum_DiscountOrSurchargeType_Surcharge
		/// </summary>
		EnumDiscountOrSurchargeTypeSurcharge = 1
	}
}
