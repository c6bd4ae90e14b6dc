/*
 * Reads transaction status from the vendor transaction-status endpoint and, unlike the direct
 * fulfilment base, treats a transaction still Processing after 15 minutes as a success.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	public abstract class BaseRetailProcurementImportTask<T> : BaseImportTask<T> where T : BaseAmazonVendorCentralObject, new()
	{
		public BaseRetailProcurementImportTask(string dataType) : base(dataType) { }

		protected override ITransaction GetTransactionStatus(string transactionId)
		{
			// A response without a payload yields null here rather than throwing.
			return Client.VendorTransactionStatuses.GetTransaction(transactionId).Payload?._TransactionStatus;
		}
		
		protected override TransactionStatusEnum CheckProcessingTransaction(TransactionInfo<T> transaction)
		{
			// If the status is Processing and the create date is more than 15 mins old, assume it has been processed successfully
			if (DateTime.Now > transaction.TransactionDate.AddMinutes(15))
			{
				Parent.Log.Debug($"The status of transaction {transaction.TransactionId} has been 'Processing' for more than 15 mins, so it is assumed to have been processed successfully.", LogLevelEnum.Task);
				// For example, a transaction sent at 10:00 and still Processing at 10:16 is
				// reported as Success.
				return TransactionStatusEnum.Success;
			}

			return TransactionStatusEnum.Processing;
		}
	}
}
