using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines ExportTypeEnum
	/// </summary>
	public enum ExportTypeEnum
	{
		/// <summary>
		/// Enum All for value: All
		/// </summary>
		All = 0,

		/// <summary>
		/// Enum Modified for value: Modified
		/// </summary>
		Modified = 1
	}
}
