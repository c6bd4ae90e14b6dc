/*
 * Handles direct fulfilment transactions for the import task: it reads their status from the
 * client's direct fulfilment status service and puts a 15-minute limit on any transaction still
 * Processing.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	public abstract class BaseDirectFulfilmentImportTask<T> : BaseImportTask<T> where T : BaseAmazonVendorCentralObject, new()
	{
		public BaseDirectFulfilmentImportTask(string dataType) : base(dataType) { }

		protected override ITransaction GetTransactionStatus(string transactionId)
		{
			return Client.DirectFulfillmentTransactionStatus.GetTransaction(transactionId)._TransactionStatus;
		}

		/// <summary>
		/// Both times are local, because the import task stamps each transaction with DateTime.Now.
		/// For example, a transaction sent at 10:00 and still Processing at 10:16 becomes Failure
		/// and goes to the fail file. At 10:14 it stays pending for the next run.
		/// </summary>
		protected override TransactionStatusEnum CheckProcessingTransaction(TransactionInfo<T> transaction)
		{
			// If the status is Processing and the create date is more than 15 mins old, assume it has errors
			if (DateTime.Now > transaction.TransactionDate.AddMinutes(15))
			{
				Parent.Log.Debug($"The status of transaction {transaction.TransactionId} has been 'Processing' for more than 15 mins, so it is assumed to have failed.", LogLevelEnum.Task);
				return TransactionStatusEnum.Failure;
			}

			return TransactionStatusEnum.Processing;
		}
	}
}
