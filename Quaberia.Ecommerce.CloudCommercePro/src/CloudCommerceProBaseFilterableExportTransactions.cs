/*
 * Export base for transaction tasks. It searches the transaction service once per date range from
 * GetRequestDateRanges, asking for the transaction types the subclass returns. Each batch is
 * enriched with product details before it is added to one combined list. The date watermark, Truth
 * inserts and file writing come from the inherited export classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    public abstract class CloudCommerceProBaseFilterableExportTransactions : CloudCommerceProBaseFilterableExport<Transaction, TransactionList>
    {
        #region Task Settings

        #region Cloud Commerce Pro Settings

        /// <summary>
        /// Include processed transactions
        /// </summary>
        [System.ComponentModel.Category("Cloud Commerce Pro Settings")]
        [System.ComponentModel.DisplayName("Include Processed Transactions")]
        [System.ComponentModel.Description("Enable this setting to include processed transactions in the output.")]
        public bool IncludeProcessedTransactions { get; set; }

        #endregion

        #endregion

        public CloudCommerceProBaseFilterableExportTransactions(string transactionType)
            : base(transactionType)
        {
            IncludeProcessedTransactions = false;
        }

        protected abstract TransactionType[] CloudCommerceProTransactionTypes();

        protected override TransactionList CloudCommerceProExport()
        {
            // API Call
            CloudCommerceProTransactionsClient client = new CloudCommerceProTransactionsClient("BasicHttpsBinding_ICcpApiTransactionService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);

            // split dates up into bitesize chunks.
            List<Tuple<DateTime, DateTime>> startAndEndDates = GetRequestDateRanges(this.ExportDate, this.GetExportEndDate());

            TransactionList records = new TransactionList();
            foreach (Tuple<DateTime, DateTime> request in startAndEndDates)
            {
                TransactionQuery query = new TransactionQuery();
                // With ExportAll the query carries no dates and the loop stops after the first
                // range, so only a single undated search is made.
                if (!ExportAll)
                {
                    query.StartDate = request.Item1;
                    query.EndDate = request.Item2;
                }
                query.transactionTypes = CloudCommerceProTransactionTypes();

                RequestObjectOfTransactionQuery request2 = new RequestObjectOfTransactionQuery();
                request2.BrandID = CloudCommerceProConnection.BrandID.Value;
                request2.Content = query;
                request2.SecurityHash = CloudCommerceProConnection.SecurityHash;

                // Every request carries the connection's brand id and security hash, so BrandID
                // must have a value here; the connection test enforces that before the run.
                ResponseObjectOfTransactionQueryResponse response = client.SearchTransactions(request2);
                // Any error message from the service aborts the whole export, and transactions
                // already fetched for earlier ranges are not returned.
                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    throw new Exception(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                }

                // Get product details for transactions
                records.AddRange(TransactionHelper.GetProductsFromTransactionListItems(new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled), (TransactionList)response.Content.transactions, CloudCommerceProConnection.BrandID.Value, CloudCommerceProConnection.SecurityHash, this.DebugLoggingEnabled).ToArray());

                if (ExportAll)
                {
                    break;
                }
            }

            // Throw exception if an API fault is returned
            if (records.Count == 1 && records[0].ApiFaults != null && records[0].ApiFaults.Count > 0)
            {
                // A single record carrying API faults is reported as an exception built from its
                // first fault.
                throw new Exception(string.Format("API Fault: ({0}) {1} - {2}.", records[0].ApiFaults[0].ErrorCode, records[0].ApiFaults[0].ErrorCodeType, records[0].ApiFaults[0].Detail));
            }

            return records;
        }

        /// <summary>
        /// The record's own InternalId is the key used for its Truth insert.
        /// </summary>
        protected override string InternalId(Transaction record)
        {
            return record.InternalId;
        }
    }
}
