using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines FulfilmentMethodEnum
	/// </summary>
	public enum FulfilmentMethodEnum
	{
		/// <summary>
		/// Enum EnumFulfilmentFromStock for value: Enum_Fulfilment_FromStock
		/// </summary>
		EnumFulfilmentFromStock = 0,

		/// <summary>
		/// Enum EnumFulfilmentFromSupplierViaWarehouse for value: Enum_Fulfilment_FromSupplierViaWarehouse
		/// </summary>
		EnumFulfilmentFromSupplierViaWarehouse = 1,

		/// <summary>
		/// Enum EnumFulfilmentDirectToCustomer for value: Enum_Fulfilment_DirectToCustomer
		/// </summary>
		EnumFulfilmentDirectToCustomer = 2
	}
}
