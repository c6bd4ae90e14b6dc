using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines SopConfirmationIntentTypeEnum
	/// </summary>
	public enum SopConfirmationIntentTypeEnum
	{
		/// <summary>
		/// Enum ConfirmOnDespatch for value: ConfirmOnDespatch
		/// </summary>
		ConfirmOnDespatch = 0,

		/// <summary>
		/// Enum Confirm for value: Confirm
		/// </summary>
		Confirm = 1,

		/// <summary>
		/// Enum NoConfirmation for value: NoConfirmation
		/// </summary>
		NoConfirmation = 2
	}
}
