using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines OrderReturnLineTypeEnum
	/// </summary>
	public enum OrderReturnLineTypeEnum
	{
		/// <summary>
		/// Enum EnumLineTypeStandard for value: Enum_LineType_Standard
		/// </summary>
		EnumLineTypeStandard = 0,

		/// <summary>
		/// Enum EnumLineTypeFreeText for value: Enum_LineType_FreeText
		/// </summary>
		EnumLineTypeFreeText = 1,

		/// <summary>
		/// Enum EnumLineTypeCharge for value: Enum_LineType_Charge
		/// </summary>
		EnumLineTypeCharge = 2,

		/// <summary>
		/// Enum EnumLineTypeComment for value: Enum_LineType_Comment
		/// </summary>
		EnumLineTypeComment = 3
	}
}
