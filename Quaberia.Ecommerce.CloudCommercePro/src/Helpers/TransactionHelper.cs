/*
 * Fills the Product of each sales line item by fetching it from the product service, one request
 * per line item. The list method walks the transactions and passes each one to the
 * single-transaction method. That method picks the invoice or credit-note lines by transaction
 * type and calls the private fetcher. Both public methods change the transactions in place and
 * return the same instances. The fetcher catches exceptions and writes service errors and
 * exception messages into the product's Name instead.
 */
using System;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using System.ServiceModel;

namespace Quaberia.Ecommerce.CloudCommercePro.Helpers
{
    public static class TransactionHelper
    {
        public static TransactionList GetProductsFromTransactionListItems(CloudCommerceProProductsClient client, TransactionList transactions, int brand, 
            string security, bool logRequests)
        {
            // A null or empty list is returned unchanged.
            if(transactions != null && transactions.Count > 0)
            {
                foreach(Transaction transaction in transactions)
                {
                    GetProductsFromTransactionItems(client, transaction, brand, security, logRequests);
                }
            }

            return transactions;
        }

        public static Transaction GetProductsFromTransactionItems(CloudCommerceProProductsClient client, Transaction transaction, int brand, 
            string security, bool logRequests)
        {
            // Transaction types other than these three are returned unchanged.
            switch(transaction.transactionType)
            {
                case TransactionType.SalesAllocation:               
                    // An allocation needs a positive ID, and its invoice and credit note each need
                    // their own positive ID. Both can be filled for the same allocation, while the
                    // plain invoice and credit cases only check for null.
                    if(transaction.SalesAllocation != null && transaction.SalesAllocation.ID > 0)
                    {
                        if(transaction.SalesAllocation.SalesInvoice != null && transaction.SalesAllocation.SalesInvoice.ID > 0)
                        {
                            if(transaction.SalesAllocation.SalesInvoice.LineItems != null && transaction.SalesAllocation.SalesInvoice.LineItems.Count > 0)
                            {
                                foreach(SalesInvoiceItem li in transaction.SalesAllocation.SalesInvoice.LineItems)
                                {
                                    // Each line item makes its own service call, so an allocation
                                    // with 5 invoice lines and 3 credit lines makes 8 calls. A
                                    // product ID that repeats is fetched again each time.
                                    li.Product = GetProductFromTransactionItem(client, li.ProductID, brand, security);
                                }
                            }
                        }

                        if(transaction.SalesAllocation.SalesCreditNote != null && transaction.SalesAllocation.SalesCreditNote.ID > 0)
                        {
                            if(transaction.SalesAllocation.SalesCreditNote.LineItems != null && transaction.SalesAllocation.SalesCreditNote.LineItems.Count > 0)
                            {
                                foreach(SalesCreditNoteItem li in transaction.SalesAllocation.SalesCreditNote.LineItems)
                                {
                                    li.Product = GetProductFromTransactionItem(client, li.ProductID, brand, security);
                                }
                            }
                        }
                    }
                    break;
                case TransactionType.SalesInvoice:
                    if(transaction.SalesInvoice != null)
                    {
                        if (transaction.SalesInvoice.LineItems != null && transaction.SalesInvoice.LineItems.Count > 0)
                        {
                            foreach (SalesInvoiceItem li in transaction.SalesInvoice.LineItems)
                            {
                                li.Product = GetProductFromTransactionItem(client, li.ProductID, brand, security);
                            }
                        }
                    }
                    break;
                case TransactionType.SalesCredit:
                    if(transaction.SalesCreditNote != null)
                    {
                        if (transaction.SalesCreditNote.LineItems != null && transaction.SalesCreditNote.LineItems.Count > 0)
                        {
                            foreach (SalesCreditNoteItem li in transaction.SalesCreditNote.LineItems)
                            {
                                li.Product = GetProductFromTransactionItem(client, li.ProductID, brand, security);
                            }
                        }
                    }
                    break;
            }

            return transaction;
        }

        private static Objects.Product GetProductFromTransactionItem(CCPAPIProductsServiceClient client, int productId, int brand, string security)
        {
            // Created before the try block so that the error paths return this object with only
            // its Name set.
            Objects.Product product = new Objects.Product();

            try
            {
                // The brand and security hash are passed through unchanged on every request; the
                // product ID is the request content.
                RequestObjectOfInt32 request = new RequestObjectOfInt32();
                request.BrandID = brand;
                request.Content = productId;
                request.SecurityHash = security;

                ResponseObjectOfAPIProduct response = client.getProductByID(request);

                // A non-empty error message gives a placeholder product whose Name is the
                // ErrorLevel, then " - ", then the message; its other fields keep their defaults.
                if(!String.IsNullOrEmpty(response.ErrorMessage))
                {
                    product.Name = String.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage);
                }
                else
                {
                    // The service content is converted to the local Product type by an explicit
                    // cast.
                    product = (Objects.Product)response.Content;
                }
            }
            catch(Exception ex)
            {
                // The exception message goes into Name, so one failed line item does not stop the
                // others from being filled.
                product.Name = ex.Message;
            }

            return product;
        }
    }
}
