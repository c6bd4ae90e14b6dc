using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines SerialAllocatedToWhoTypeEnum
	/// </summary>
	public enum SerialAllocatedToWhoTypeEnum
	{
		/// <summary>
		/// Enum EnumSerialAllocatedToWhoNot for value: Enum_SerialAllocatedToWho_Not
		/// </summary>
		EnumSerialAllocatedToWhoNot = 0,

		/// <summary>
		/// Enum EnumSerialAllocatedToWhoThis for value: Enum_SerialAllocatedToWho_This
		/// </summary>
		EnumSerialAllocatedToWhoThis = 1,

		/// <summary>
		/// Enum EnumSerialAllocatedToWhoOther for value: Enum_SerialAllocatedToWho_Other
		/// </summary>
		EnumSerialAllocatedToWhoOther = 2
	}
}
