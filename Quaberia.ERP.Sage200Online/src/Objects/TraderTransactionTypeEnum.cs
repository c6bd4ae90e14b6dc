using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines TraderTransactionTypeEnum
	/// </summary>
	public enum TraderTransactionTypeEnum
	{
		/// <summary>
		/// Enum TradingAccountEntryTypeDeletedRecord for value: TradingAccountEntryType_DeletedRecord
		/// </summary>
		TradingAccountEntryTypeDeletedRecord = 0,

		/// <summary>
		/// Enum TradingAccountEntryTypePurchasePaymentSalesReceipt for value: TradingAccountEntryType_PurchasePaymentSalesReceipt
		/// </summary>
		TradingAccountEntryTypePurchasePaymentSalesReceipt = 1,

		/// <summary>
		/// Enum TradingAccountEntryTypePurchaseReceiptSalesPayment for value: TradingAccountEntryType_PurchaseReceiptSalesPayment
		/// </summary>
		TradingAccountEntryTypePurchaseReceiptSalesPayment = 2,

		/// <summary>
		/// Enum TradingAccountEntryTypeNOTUSED for value: TradingAccountEntryType_NOT_USED
		/// </summary>
		TradingAccountEntryTypeNOTUSED = 3,

		/// <summary>
		/// Enum TradingAccountEntryTypeInvoice for value: TradingAccountEntryType_Invoice
		/// </summary>
		TradingAccountEntryTypeInvoice = 4,

		/// <summary>
		/// Enum TradingAccountEntryTypeCreditNote for value: TradingAccountEntryType_CreditNote
		/// </summary>
		TradingAccountEntryTypeCreditNote = 5,

		/// <summary>
		/// Enum TradingAccountEntryTypeOpeningBalanceInvoice for value: TradingAccountEntryType_OpeningBalance_Invoice
		/// </summary>
		TradingAccountEntryTypeOpeningBalanceInvoice = 6,

		/// <summary>
		/// Enum TradingAccountEntryTypeOpeningBalanceCreditNote for value: TradingAccountEntryType_OpeningBalance_CreditNote
		/// </summary>
		TradingAccountEntryTypeOpeningBalanceCreditNote = 7
	}
}
