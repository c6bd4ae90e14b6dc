using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines AccountStatusEnum
	/// </summary>
	public enum AccountStatusEnum
	{
		/// <summary>
		/// Enum AccountStatusActive for value: Active
		/// </summary>
		AccountStatusActive = 0,

		/// <summary>
		/// Enum AccountStatusHidden for value: Hidden
		/// </summary>
		AccountStatusHidden = 1
	}
}
