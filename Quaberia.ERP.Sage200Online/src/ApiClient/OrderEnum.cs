using System;

namespace Quaberia.ERP.Sage200Online.ApiClient
{
	/// <summary>
	/// Defines OrderEnum
	/// </summary>
	public enum OrderEnum
	{
		/// <summary>
		/// Enum asc for value: asc
		/// </summary>
		asc = 0,

		/// <summary>
		/// Enum desc for value: desc
		/// </summary>
		desc = 1
	}
}
