using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines BackToBackStatusEnum
	/// </summary>
	public enum BackToBackStatusEnum
	{
		/// <summary>
		/// Enum EnumBackToBackStatusPONotReq for value: Enum_BackToBackStatus_PO_Not_Req
		/// </summary>
		EnumBackToBackStatusPONotReq = 0,

		/// <summary>
		/// Enum EnumBackToBackStatusPOReq for value: Enum_BackToBackStatus_PO_Req
		/// </summary>
		EnumBackToBackStatusPOReq = 1,

		/// <summary>
		/// Enum EnumBackToBackStatusPONotGen for value: Enum_BackToBackStatus_PO_Not_Gen
		/// </summary>
		EnumBackToBackStatusPONotGen = 2,

		/// <summary>
		/// Enum EnumBackToBackStatusPOGen for value: Enum_BackToBackStatus_PO_Gen
		/// </summary>
		EnumBackToBackStatusPOGen = 3,

		/// <summary>
		/// Enum EnumBackToBackStatusFulfilled for value: Enum_BackToBackStatus_Fulfilled
		/// </summary>
		EnumBackToBackStatusFulfilled = 4
	}
}
