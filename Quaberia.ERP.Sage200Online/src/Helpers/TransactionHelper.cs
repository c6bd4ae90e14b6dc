/*
 * After a transaction has been posted to Sage 200 Online, these methods fill the local transaction
 * object with the values Sage stored for it. Each overload copies the urn from the post response
 * onto the transaction. It then reads the posted record back from the sales, purchase or bank
 * posted-transactions resource, filtered by that urn, and copies the reference, date, rate,
 * analysis and total fields across. A failed read, other than a ConnectionException, only logs a
 * warning, so the transaction may end up with just its urn set. CalculateHeaderTax separately
 * totals a document's tax analysis lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    public static class TransactionHelper
    {
        /// <summary>
        /// The shared helper copies the common fields first. Only when a posted record was found
        /// are the credit-note-specific totals and discount fields copied. Unlike the invoice
        /// overload, no due date is copied here.
        /// </summary>
        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, SalesCreditNote transaction, ILog log)
        {
            SalesTransaction baseTransaction = PopulateBaseSalesTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.discount_days = baseTransaction.discount_days;
                transaction.discount_percent = baseTransaction.discount_percent;
                transaction.document_discount_value = baseTransaction.document_discount_value;
                transaction.document_goods_value = baseTransaction.document_goods_value;
                transaction.document_tax_discount_value = baseTransaction.document_tax_discount_value;
                transaction.document_tax_value = baseTransaction.document_tax_value;
                transaction.settled_immediately = baseTransaction.settled_immediately;
                transaction.tax_analysis_items = baseTransaction.tax_analysis_items;
            }
        }

        /// <summary>
        /// The invoice version also copies due_date. If the read-back failed or returned no rows,
        /// the invoice keeps its existing totals and only the urn and nothing else changes.
        /// </summary>
        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, SalesInvoice transaction, ILog log)
        {
            SalesTransaction baseTransaction = PopulateBaseSalesTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.discount_days = baseTransaction.discount_days;
                transaction.discount_percent = baseTransaction.discount_percent;
                transaction.document_discount_value = baseTransaction.document_discount_value;
                transaction.document_goods_value = baseTransaction.document_goods_value;
                transaction.document_tax_discount_value = baseTransaction.document_tax_discount_value;
                transaction.document_tax_value = baseTransaction.document_tax_value;
                transaction.due_date = baseTransaction.due_date;
                transaction.settled_immediately = baseTransaction.settled_immediately;
                transaction.tax_analysis_items = baseTransaction.tax_analysis_items;
            }
        }

        /// <summary>
        /// Receipts and payments need no type-specific fields, so the returned record is discarded
        /// and only the urn, references, date, exchange rate and nominal analysis are filled.
        /// </summary>
        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, SalesReceipt transaction, ILog log)
        {
            PopulateBaseSalesTransactionFields(client, response, transaction, log);
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, SalesPayment transaction, ILog log)
        {
            PopulateBaseSalesTransactionFields(client, response, transaction, log);
        }

        /// <summary>
        /// This mirrors the sales credit note overload but reads from the purchase
        /// posted-transactions resource.
        /// </summary>
        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, PurchaseCreditNote transaction, ILog log)
        {
            PurchaseTransaction baseTransaction = PopulateBasePurchaseTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.discount_days = baseTransaction.discount_days;
                transaction.discount_percent = baseTransaction.discount_percent;
                transaction.document_discount_value = baseTransaction.document_discount_value;
                transaction.document_goods_value = baseTransaction.document_goods_value;
                transaction.document_tax_discount_value = baseTransaction.document_tax_discount_value;
                transaction.document_tax_value = baseTransaction.document_tax_value;
                transaction.settled_immediately = baseTransaction.settled_immediately;
                transaction.tax_analysis_items = baseTransaction.tax_analysis_items;
            }
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, PurchaseInvoice transaction, ILog log)
        {
            PurchaseTransaction baseTransaction = PopulateBasePurchaseTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.discount_days = baseTransaction.discount_days;
                transaction.discount_percent = baseTransaction.discount_percent;
                transaction.document_discount_value = baseTransaction.document_discount_value;
                transaction.document_goods_value = baseTransaction.document_goods_value;
                transaction.document_tax_discount_value = baseTransaction.document_tax_discount_value;
                transaction.document_tax_value = baseTransaction.document_tax_value;
                transaction.due_date = baseTransaction.due_date;
                transaction.settled_immediately = baseTransaction.settled_immediately;
                transaction.tax_analysis_items = baseTransaction.tax_analysis_items;
            }
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, PurchaseReceipt transaction, ILog log)
        {
            PopulateBasePurchaseTransactionFields(client, response, transaction, log);
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, PurchasePayment transaction, ILog log)
        {
            PopulateBasePurchaseTransactionFields(client, response, transaction, log);
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, BankPayment transaction, ILog log)
        {
            // The posted bank record's cheque value is negated before it is stored. For example,
            // -150.00 becomes 150.00 and 150.00 becomes -150.00. Bank receipts copy the value
            // unchanged.
            int paymentSign = -1;

            BankPostedTransaction baseTransaction = PopulateBankPostedTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.bank_id = baseTransaction.bank_id;
                transaction.cheque_currency_id = baseTransaction.cheque_currency_id;
                transaction.cheque_value = baseTransaction.cheque_value * paymentSign;
                // The cheque rate here is the cheque-to-account-currency rate. The header
                // exchange_rate set by the shared helper comes from the bank-cheque-to-base rate
                // instead.
                transaction.cheque_exchange_rate = baseTransaction.cheque_to_account_currency_rate;
                transaction.bank = baseTransaction.bank;
            }
        }

        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, BankReceipt transaction, ILog log)
        {
            BankPostedTransaction baseTransaction = PopulateBankPostedTransactionFields(client, response, transaction, log);

            if (baseTransaction != null)
            {
                transaction.bank_id = baseTransaction.bank_id;
                transaction.cheque_currency_id = baseTransaction.cheque_currency_id;
                transaction.cheque_value = baseTransaction.cheque_value;
                transaction.cheque_exchange_rate = baseTransaction.cheque_to_account_currency_rate;
                transaction.bank = baseTransaction.bank;
            }
        }

        /// <summary>
        /// A bank transfer is read back as a set of bank posted rows sharing one urn. The row typed
        /// "Payment" supplies the source bank, references and date, and the row typed "Receipt"
        /// supplies the destination bank.
        /// </summary>
        public static void PopulateFields(Sage200OnlineApiClient client, TransactionResponse response, BankTransfer transaction, ILog log)
        {
            transaction.urn = response.urn;

            // Expanding "bank" makes the related bank object come back inline, so bank_from and
            // bank_to can be filled without a second call.
            List<BankPostedTransaction> transactions = GetTransactions<BankPostedTransaction>(client, "bank_posted_transactions", response, log, new List<string> { "bank" });

            if (transactions != null)
            {
                BankPostedTransaction payment = transactions.FirstOrDefault(t => t.bank_transaction_type == "Payment");
                BankPostedTransaction receipt = transactions.FirstOrDefault(t => t.bank_transaction_type == "Receipt");

                // If either side is missing, for example with an empty result list, that side's
                // fields are left as they were rather than cleared. If several rows share a type,
                // only the first one is used.
                if (payment != null)
                {
                    transaction.bank_from_id = payment.bank_id;
                    transaction.bank_from = payment.bank;
                    transaction.payment_to_base_exchange_rate = payment.bank_cheque_to_base_currency_rate;
                    transaction.reference = payment.reference;
                    transaction.second_reference = payment.second_reference;
                    transaction.transaction_date = payment.transaction_date;
                }

                if (receipt != null)
                {
                    transaction.bank_to_id = receipt.bank_id;
                    transaction.bank_to = receipt.bank;
                    transaction.receipt_to_base_exchange_rate = receipt.bank_cheque_to_base_currency_rate;
                }
            }
        }

        private static SalesTransaction PopulateBaseSalesTransactionFields(Sage200OnlineApiClient client, TransactionResponse response, BaseTransaction<NominalAnalysisItem> transaction, ILog log)
        {
            return PopulateBaseTransactionFields<SalesTransaction>(client, "sales_posted_transactions", response, transaction, log);
        }

        private static PurchaseTransaction PopulateBasePurchaseTransactionFields(Sage200OnlineApiClient client, TransactionResponse response, BaseTransaction<NominalAnalysisItem> transaction, ILog log)
        {
            return PopulateBaseTransactionFields<PurchaseTransaction>(client, "purchase_posted_transactions", response, transaction, log);
        }

        /// <summary>
        /// The urn is set before the read, so it survives even when the lookup fails. Only
        /// records[0] is used, even if the urn filter matches several rows.
        /// </summary>
        private static T PopulateBaseTransactionFields<T>(Sage200OnlineApiClient client, string resource, TransactionResponse response, BaseTransaction<NominalAnalysisItem> transaction, ILog log) where T : BasePostedTransaction, new()
        {
            transaction.urn = response.urn;

            List<T> records = GetTransactions<T>(client, resource, response, log);

            // Both null, which means the read failed, and an empty list, which means no match,
            // lead to a null return. Callers take that as a signal to skip their type-specific
            // copies.
            if (records != null && records.Count > 0)
            {
                T record = records[0];

                transaction.exchange_rate = record.exchange_rate;
                transaction.nominal_analysis_items = record.nominal_analysis_items;
                transaction.reference = record.reference;
                transaction.second_reference = record.second_reference;
                transaction.transaction_date = record.transaction_date;

                return record;
            }

            return null;
        }

        /// <summary>
        /// Bank records use a different nominal item type, so the analysis lines are rebuilt rather
        /// than assigned directly. The source value maps to goods_value, and code, cost centre,
        /// department and narrative are copied as they are.
        /// </summary>
        private static BankPostedTransaction PopulateBankPostedTransactionFields(Sage200OnlineApiClient client, TransactionResponse response, BaseTransaction<BankTransactionNominalAnalysisItem> transaction, ILog log)
        {
            transaction.urn = response.urn;

            List<BankPostedTransaction> transactions = GetTransactions<BankPostedTransaction>(client, "bank_posted_transactions", response, log, new List<string> { "bank" });

            if (transactions != null && transactions.Count > 0)
            {
                BankPostedTransaction baseTransaction = transactions[0];

                transaction.reference = baseTransaction.reference;
                transaction.second_reference = baseTransaction.second_reference;
                transaction.transaction_date = baseTransaction.transaction_date;
                // For bank transactions, the header exchange rate comes from the
                // bank-cheque-to-base-currency rate, not from an exchange_rate field.
                transaction.exchange_rate = baseTransaction.bank_cheque_to_base_currency_rate;

                // When a record is found, the transaction's analysis list is always replaced. If
                // the posted record has no analysis lines, the result is an empty list rather than
                // null.
                transaction.nominal_analysis_items = new List<BankTransactionNominalAnalysisItem>();

                if (baseTransaction.nominal_analysis_items != null)
                {
                    foreach (NominalAnalysisItem item in baseTransaction.nominal_analysis_items)
                    {
                        transaction.nominal_analysis_items.Add(new BankTransactionNominalAnalysisItem()
                        {
                            code = item.code,
                            cost_centre = item.cost_centre,
                            department = item.department,
                            narrative = item.narrative,
                            goods_value = item.value
                        });
                    }
                }

                return baseTransaction;
            }

            return null;
        }

        /// <summary>
        /// The filter is built from the urn with no quotes, e.g. "urn eq 1234". The expand list may
        /// be null, in which case no $expand parameter is added.
        /// </summary>
        private static List<T> GetTransactions<T>(Sage200OnlineApiClient client, string resource, TransactionResponse response, ILog log, List<string> expand = null) where T : BaseSage200Object, new()
        {
            ODataParameters parameters = new ODataParameters()
            {
                Filter = string.Format("urn eq {0}", response.urn),
                Expand = expand
            };

            try
            {
                return client.Get<T>(resource, parameters);
            }
            catch (ConnectionException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                log.Warning(string.Format("Failed to populate the success file with the transaction details from Sage: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// The result is always a value, never null, and it is 0 for an empty list. Each line adds
        /// its tax_amount if set. Otherwise it adds goods_amount times the tax code's rate divided
        /// by 100, rounded to 2 places. A line with neither amount, or whose tax code has no rate,
        /// adds nothing.
        /// </summary>
        public static decimal? CalculateHeaderTax(List<TaxAnalysisItem> tax_analysis_items, TaxCodeLookupHelper taxCodeHelper)
        {
            decimal value = 0;

            foreach (TaxAnalysisItem item in tax_analysis_items)
            {
                // Check if the tax amount field is populated
                if (item.tax_amount.HasValue)
                {
                    value = value + item.tax_amount.Value;
                }
                // Else attempt to calculate the tax value to item net value multiplied by the tax rate
                else if (item.goods_amount.HasValue)
                {
                    // The tax code record is looked up by the line's id. This happens once per
                    // line that lacks a tax amount, so such lines may each cost an API call.
                    decimal? tax_rate = taxCodeHelper.GetRecord(item.id).tax_rate;

                    if (tax_rate.HasValue)
                    {
                        // Each line is rounded on its own before summing, using Math.Round's
                        // default to-even rounding. For example, 100.00 at 20 gives 20.00, and
                        // 2.50 at 5 gives 0.125, which becomes 0.12.
                        value = value + Math.Round((item.goods_amount.Value * (tax_rate.Value / 100)), 2);
                    }
                }
            }

            return value;
        }
    }
}
