using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines SopShowOnPickingListEnum
	/// </summary>
	public enum SopShowOnPickingListEnum
	{
		/// <summary>
		/// Enum DoNotShow for value: DoNotShow
		/// </summary>
		DoNotShow = 0,

		/// <summary>
		/// Enum Show for value: Show
		/// </summary>
		Show = 1,

		/// <summary>
		/// Enum ShowButExclude for value: ShowButExclude
		/// </summary>
		ShowButExclude = 2
	}
}
