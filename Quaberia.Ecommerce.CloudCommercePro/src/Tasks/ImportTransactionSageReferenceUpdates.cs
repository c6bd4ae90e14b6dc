/*
 * Sends Sage accounting reference updates for one transaction record at a time to the Cloud
 * Commerce Pro transaction service. The import first checks that at least one of the four
 * financials on the record is usable, and throws if none is. It then wraps the record in a signed
 * request for the connection's brand and submits it with LogTransactions. API faults and error
 * messages are logged and stored on the record, and the import reports failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable()]
    [Core.Attributes.Task("Import Transaction Sage Reference Updates", "Workflow")]
    [Core.Attributes.HelpLinkAttribute("cloud-commerce-pro/import-transaction-references.html")]
    public class ImportTransactionSageReferenceUpdates : CloudCommerceProBaseImport<CloudCommercePro.Objects.Transaction, CloudCommercePro.Objects.TransactionList>
    {
        public ImportTransactionSageReferenceUpdates() : base("transaction_updates")
        {

            Name = "Import Transaction Sage Reference Updates";
        }
        /// <summary>
        /// Throws when no financial is valid, returns false when the response carries faults or an
        /// error message, and otherwise returns the response's Success flag.
        /// </summary>
        protected override bool CloudCommerceProImport(CloudCommercePro.Objects.Transaction record)
        {
            // A new client is built for every record, using the connection's environment and the
            // task's debug logging setting.
            var client = new CloudCommerceProTransactionsClient("BasicHttpsBinding_ICcpApiTransactionService", CloudCommerceProConnection.Environment, DebugLoggingEnabled);

            var SalesCreditNoteUpdated = ValidFinancial(record.SalesCreditNote);
            var SalesInvoiceUpdated = ValidFinancial(record.SalesInvoice);
            var SalesPaymentUpdated = ValidFinancial(record.SalesPayment);
            var SalesReceiptUpdated = ValidFinancial(record.SalesReceipt);

            // Suppose only the invoice has ID 5 and both references are empty, and the other three
            // financials are null. All four checks are then false, so the record is rejected
            // before any request is sent.
            if (!SalesCreditNoteUpdated && !SalesInvoiceUpdated && !SalesPaymentUpdated && !SalesReceiptUpdated)
                throw new Exception(string.Format("Failed to update transaction {0}: There are no valid financials in this transaction. For each transaction you want to update you must provide the ID and AccountPrimaryReference or AccoutingSecondaryReference.", record.ExternalId));

            var request = new RequestObjectOfListOfTransactionWrapper();
            request.BrandID = CloudCommerceProConnection.BrandID.Value;
            // The content array holds only this record, so each service call carries exactly one
            // transaction.
            request.Content = new TransactionWrapper[] { record };
            request.SecurityHash = CloudCommerceProConnection.SecurityHash;

            var result = client.LogTransactions(request);

            // These flags are class members, so every call overwrites them. Both are tested
            // separately, so faults and the error message are each logged when both are present.
            ApiFaults = (result.Errors != null && result.Errors.Count() > 0);
            ErrorMessage = (!string.IsNullOrEmpty(result.ErrorMessage));

            // Check for any Api errors
            if (ApiFaults || ErrorMessage)
            {
                if (ApiFaults)
                {
                    record.ApiFaults = (ApiFaultList)result.Errors;
                    foreach (var fault in record.ApiFaults)
                        Log.Error(string.Format("Api Fault (Record {0}): {1}", record.ExternalId, fault.Message));
                }
                if (ErrorMessage)
                {
                    record.Error = new Error(result.ErrorLevel, result.ErrorMessage);
                    Log.Error(string.Format("Error (Record {0}): {1}", record.ExternalId, record.Error.ToString()));
                }
                return false;
            }

            // No errors, we're good, proceed with the response
            record = (Transaction)result.Content[0];

            // On success, the service's own Success flag decides the outcome rather than a fixed
            // true.
            return result.Success;
        }
        /// <summary>
        /// The internal ID comes entirely from Transaction.BuildInternalId.
        /// </summary>
        protected override string InternalId(CloudCommercePro.Objects.Transaction record)
        {
            return Transaction.BuildInternalId(record);
        }


        /// <summary>
        /// A null financial, or one with an ID of 0 or less, is invalid. For example, ID 12 with an
        /// empty primary reference but a non-empty secondary reference counts as valid.
        /// </summary>
        private bool ValidFinancial(Financial financial)
        {
            if (financial != null)
                if (financial.ID > 0)
                    return ((!string.IsNullOrEmpty(financial.AccountingPrimaryReference)) || (!string.IsNullOrEmpty(financial.AccountingSecondaryReference)));

            return false;
        }
    }
}
