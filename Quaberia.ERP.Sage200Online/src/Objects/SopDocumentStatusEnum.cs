using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines SopDocumentStatusEnum
	/// </summary>
	public enum SopDocumentStatusEnum
	{
		/// <summary>
		/// Enum EnumDocumentStatusLive for value: Enum_DocumentStatus_Live
		/// </summary>
		EnumDocumentStatusLive = 0,

		/// <summary>
		/// Enum EnumDocumentStatusOnHold for value: Enum_DocumentStatus_OnHold
		/// </summary>
		EnumDocumentStatusOnHold = 1,

		/// <summary>
		/// Enum EnumDocumentStatusComplete for value: Enum_DocumentStatus_Complete
		/// </summary>
		EnumDocumentStatusComplete = 2,

		/// <summary>
		/// Enum EnumDocumentStatusDispute for value: Enum_DocumentStatus_Dispute
		/// </summary>
		EnumDocumentStatusDispute = 3,

		/// <summary>
		/// Enum EnumDocumentStatusCancelled for value: Enum_DocumentStatus_Cancelled
		/// </summary>
		EnumDocumentStatusCancelled = 4,

		/// <summary>
		/// Enum EnumDocumentStatusDraft for value: Enum_DocumentStatus_Draft
		/// </summary>
		EnumDocumentStatusDraft = 5,

		/// <summary>
		/// Enum EnumDocumentStatusPrinted for value: Enum_DocumentStatus_Printed
		/// </summary>
		EnumDocumentStatusPrinted = 6,

		/// <summary>
		/// Enum EnumDocumentStatusLost for value: Enum_DocumentStatus_Lost
		/// </summary>
		EnumDocumentStatusLost = 7
	}
}
