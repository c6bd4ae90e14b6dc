using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines CustomerTypeEnum
	/// </summary>
	public enum CustomerTypeEnum
	{
		/// <summary>
		/// Enum EnumCustomerTypeCash for value: Enum_CustomerType_Cash
		/// </summary>
		EnumCustomerTypeCash = 0,

		/// <summary>
		/// Enum EnumCustomerTypeCredit for value: Enum_CustomerType_Credit
		/// </summary>
		EnumCustomerTypeCredit = 1,

		/// <summary>
		/// Enum EnumCustomerTypeProspect for value: Enum_CustomerType_Prospect
		/// </summary>
		EnumCustomerTypeProspect = 2
	}
}
