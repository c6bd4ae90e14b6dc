using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines LineStatusEnum
	/// </summary>
	public enum LineStatusEnum
	{
		/// <summary>
		/// Enum EnumLineStatusNone for value: Enum_LineStatus_None
		/// </summary>
		EnumLineStatusNone = 0,

		/// <summary>
		/// Enum EnumLineStatusPartially for value: Enum_LineStatus_Partially
		/// </summary>
		EnumLineStatusPartially = 1,

		/// <summary>
		/// Enum EnumLineStatusFully for value: Enum_LineStatus_Fully
		/// </summary>
		EnumLineStatusFully = 2
	}
}
