using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines EditionEnum
	/// </summary>
	public enum EditionEnum
	{
		/// <summary>
		/// Enum Standard for value: Standard
		/// </summary>
		Standard = 0,

		/// <summary>
		/// Enum Extra for value: Extra
		/// </summary>
		Extra = 1
	}
}
