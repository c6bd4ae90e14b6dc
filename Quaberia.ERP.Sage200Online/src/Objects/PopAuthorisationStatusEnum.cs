using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines PopAuthorisationStatusEnum
	/// </summary>
	public enum PopAuthorisationStatusEnum
	{
		/// <summary>
		/// Enum EnumPOPAuthorisationStatusNotRequired for value: Enum_POPAuthorisationStatus_NotRequired
		/// </summary>
		EnumPOPAuthorisationStatusNotRequired = 0,

		/// <summary>
		/// Enum EnumPOPAuthorisationStatusNotAuthorised for value: Enum_POPAuthorisationStatus_NotAuthorised
		/// </summary>
		EnumPOPAuthorisationStatusNotAuthorised = 1,

		/// <summary>
		/// Enum EnumPOPAuthorisationStatusAuthorised for value: Enum_POPAuthorisationStatus_Authorised
		/// </summary>
		EnumPOPAuthorisationStatusAuthorised = 2,

		/// <summary>
		/// Enum EnumPOPAuthorisationStatusQueried for value: Enum_POPAuthorisationStatus_Queried
		/// </summary>
		EnumPOPAuthorisationStatusQueried = 3
	}
}
