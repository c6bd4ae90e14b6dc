using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines ConfirmationIntentTypeEnum
	/// </summary>
	public enum ConfirmationIntentTypeEnum
	{
		/// <summary>
		/// Enum ConfirmOnReceipt for value: ConfirmOnReceipt
		/// </summary>
		ConfirmOnReceipt = 0,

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
