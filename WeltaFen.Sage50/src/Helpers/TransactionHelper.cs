/*
 * Validates integration Transaction objects, fills in missing values, and then writes them to the
 * SDO workspace as postings, or reads them back from it. ValidateTransaction sends updates to
 * ValidateTransactionUpdate and everything else to ValidateTransactionInsert. Both add any
 * problems to transaction.Errors and also write defaults back onto the transaction: tax code and
 * rate, dates, nominal, dispute code or reason, and bank-transfer rate and receipt amount.
 * SetHeaderFields, SetSplitFields and CreateBankTransfer later read those values when building
 * postings, so validation has to run first. UpdateTransaction edits the dispute state and document
 * link of an existing split. The remaining helpers map rows and type codes, balance journals,
 * check lock dates and allocate payments.
 */
using SageDataObject120;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Sage.Sage50.Objects;

namespace WeltaFen.Sage50.Helpers
{
    /// <summary>
    /// Holds no fields of its own, so each method depends only on its arguments, the workspace
    /// passed in and the shared RunTime object used for logging and duplicate lookup.
    /// </summary>
    public static class TransactionHelper
    {
        /// <summary>
        /// True for the six sales types, SalesDiscount included even though insert validation
        /// rejects it. Its result tells the OSS tax-code check which side of the ledger the
        /// transaction is on.
        /// </summary>
        public static bool IsSales(Transaction t)
        {
            if (t.TransactionType == TransactionType.SalesInvoice || t.TransactionType == TransactionType.SalesPrePayment || t.TransactionType == TransactionType.SalesCredit
                || t.TransactionType == TransactionType.SalesDiscount || t.TransactionType == TransactionType.SalesRefund || t.TransactionType == TransactionType.SalesPayment)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Purchase counterpart of IsSales. Bank, cash, visa, journal and transfer types give false
        /// from both methods.
        /// </summary>
        public static bool IsPurchase(Transaction t)
        {
            if (t.TransactionType == TransactionType.PurchaseInvoice || t.TransactionType == TransactionType.PurchasePrePayment || t.TransactionType == TransactionType.PurchaseCredit ||
                t.TransactionType == TransactionType.PurchaseDiscount || t.TransactionType == TransactionType.PurchaseRefund || t.TransactionType == TransactionType.PurchasePayment)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes a posting header from an already validated transaction. It changes the
        /// transaction itself: refund types are rewritten to the matching payment type before TYPE
        /// is written, so the caller's object, and any SetSplitFields call made afterwards with it,
        /// carries the payment type. FOREIGN_RATE is written only for non-journal transactions
        /// whose currency differs from the base currency.
        /// </summary>
        public static void SetHeaderFields(WorkSpace ws, HeaderData header, Transaction transaction, int transactionCurrency, int baseCurrency)
        {
            //Select the correct A/C field depending on the transaction type
            switch (transaction.TransactionType)
            {
                // Bank, cash and visa postings are keyed by the bank, so AccountReference goes
                // into BANK_CODE instead of ACCOUNT_REF; insert validation checks it as a bank for
                // these types.
                case TransactionType.BankPayment:
                case TransactionType.BankReceipt:
                case TransactionType.CashPayment:
                case TransactionType.CashReceipt:
                case TransactionType.VisaPayment:
                case TransactionType.VisaReceipt:
                    header.Fields.SetField("BANK_CODE", transaction.AccountReference);
                    break;
                // Journals put the same reference in both fields, because insert validation
                // accepts either a bank code or a nominal code as a journal's account.
                case TransactionType.JournalDebit:
                case TransactionType.JournalCredit:
                    {
                        header.Fields.SetField("ACCOUNT_REF", transaction.AccountReference);
                        header.Fields.SetField("BANK_CODE", transaction.AccountReference);
                    }
                    break;
                // Sales, purchase and any other type use AccountReference as the customer or
                // supplier account.
                default:
                    header.Fields.SetField("ACCOUNT_REF", transaction.AccountReference);
                    break;
            }

            // WATCH OUT - there is not actually a TransactionType for SalesRefund - they are represented as TransactionType = SalesPayment with a negative amount
            // WATCH OUT - there is not actually a TransactionType for PurchaseRefund - they are represented as TransactionType = PurchasePayment with a negative amount
            if (transaction.TransactionType == TransactionType.SalesRefund)
                transaction.TransactionType = TransactionType.SalesPayment;
            if (transaction.TransactionType == TransactionType.PurchaseRefund)
                transaction.TransactionType = TransactionType.PurchasePayment;

            // Written after the refund remap, so the stored type is always the payment type for
            // refunds.
            header.Fields.SetField("TYPE", transaction.TransactionType);
            header.Fields.SetField("POSTED_DATE", transaction.PostedDate);
            header.Fields.SetField("DATE", transaction.TransactionDate);
            header.Fields.SetField("DETAILS", transaction.Details);
            header.Fields.SetField("INV_REF", transaction.Reference);
            header.Fields.SetField("DATE_DUE", transaction.DueDate);

            // Journals never get FOREIGN_RATE, even in a foreign currency. SetSplitFields uses the
            // same test to choose foreign or base amount fields, so the two conditions must be
            // kept identical.
            if (transactionCurrency != baseCurrency && transaction.TransactionType != TransactionType.JournalCredit && transaction.TransactionType != TransactionType.JournalDebit)
            {
                // Rate precedence: a supplied non-zero ExchangeRate first, then the workspace rate
                // for the currency, then 1.0 with a warning. E.g. with ExchangeRate null and a
                // workspace rate of 1.17 the header gets 1.17; if both are zero it gets 1.
                double rate = transaction.ExchangeRate.HasValue ? transaction.ExchangeRate.Value : 0;
                if (rate == 0)
                {
                    rate = CurrencyHelper.GetExchangeRate(ws, transactionCurrency);
                    if (rate == 0)
                    {
                        rate = 1;
                        // The warning is only logged when logging is available, but the rate still
                        // falls back to 1 either way.
                        if (RunTime.CanLog)
                            RunTime.ActiveWorkflow.Log.Warning("No exchange set, defaulting to 1.0");
                    }
                }

                header.Fields.SetField("FOREIGN_RATE", rate);
            }

            // CURRENCY is written for every type, base currency included.
            header.Fields.SetField("CURRENCY", transactionCurrency);

            //If we're dealing with a payment/receipt/remittance, set the bank code
            if (transaction.TransactionType == TransactionType.SalesRefund || transaction.TransactionType == TransactionType.SalesPayment ||
                transaction.TransactionType == TransactionType.PurchaseRefund || transaction.TransactionType == TransactionType.PurchasePayment ||
                transaction.TransactionType == TransactionType.SalesPrePayment || transaction.TransactionType == TransactionType.PurchasePrePayment)
            {
                // This runs after the account switch, so for payment and prepayment types
                // BANK_CODE holds BankReference while ACCOUNT_REF keeps the customer or supplier.
                header.Fields.SetField("BANK_CODE", transaction.BankReference);
            }
        }
        /// <summary>
        /// Fills the split of a posting from a validated transaction. It relies on TaxCode,
        /// TaxRate, NominalCode and the dates that ValidateTransactionInsert filled in. It also
        /// sets TaxAmount on the transaction itself when it is missing, so net and rate must be
        /// final before the call. Version is passed only to the project lookup.
        /// </summary>
        public static void SetSplitFields(int Version, SDOEngine engine, WorkSpace ws, SplitData split, Transaction transaction, int transactionCurrency, int baseCurrency)
        {
            split.Fields.SetField("TYPE", transaction.TransactionType);
            split.Fields.SetField("DATE", transaction.TransactionDate);
            split.Fields.SetField("POSTED_DATE", transaction.PostedDate);

            // TryParse resets dept to 0 on failure, so text that isn't a whole number within short
            // range is posted as department 0. E.g. "3" gives 3, while "" or "Sales" give 0.
            short dept = 0;
            short.TryParse(transaction.Department, out dept);
            split.Fields.SetField("DEPT_NUMBER", dept);
            split.Fields.SetField("INTERNAL_REF", transaction.PaymentReference); //ID No on Journal Screen, Extra Ref on all Ledgers
            split.Fields.SetField("DETAILS", transaction.Details);
            split.Fields.SetField("TAX_CODE", transaction.TaxCode);

            // OSS fields are written only when a reporting type is set and isn't NoReporting.
            // OssCountryOfVat may already have been replaced by the value returned during insert
            // validation.
            if (transaction.OssReportType.HasValue && transaction.OssReportType != OssReportTypeEnum.NoReporting)
            {
                split.Fields.SetField("OSS_COUNTRY_OF_VAT", transaction.OssCountryOfVat);
                split.Fields.SetField("OSS_REPORTING_TYPE", (short)transaction.OssReportType.Value);
            }

            // projectRef
            if (string.IsNullOrEmpty(transaction.ProjectRef) == false)
            {
                // If the project doesn't exist create the project
                split.Project = ProjectHelper.CreateOrFindProject(engine, ws, transaction.ProjectRef, Version);

                // If the job item is provided
                if (string.IsNullOrEmpty(transaction.ProjectItem) == false)
                {
                    // The cost code is loaded by its code text. If Load fails, the split simply
                    // gets no cost code and no error is raised here; for purchase invoices,
                    // purchase credits and bank payments an unknown item is caught earlier by the
                    // insert validation's cost-code lookup.
                    var projectCostCode = (ProjectCostCode)ws.CreateProjectCostCode();
                    object costCode = transaction.ProjectItem;

                    if (projectCostCode.Load(ref costCode))
                    {
                        split.CostCode = projectCostCode;
                    }
                }
            }

            //Nominal - Journal Entries accept AccountReference instead of Nominal Code                
            if (transaction.TransactionType == TransactionType.JournalCredit || transaction.TransactionType == TransactionType.JournalDebit)
            {
                // A journal's AccountReference was validated as either a bank or a nominal code,
                // so it is used directly as the split's nominal.
                split.Fields.SetField("NOMINAL_CODE", transaction.AccountReference);
            }
            else
            {
                split.Fields.SetField("NOMINAL_CODE", transaction.NominalCode);
            }

            // Calculate tax amount if it hasn't been provided
            if (!transaction.TaxAmount.HasValue)
            {
                // Tax is derived only when both net and rate are present, and otherwise set to 0.
                // After this block TaxAmount always has a value.
                if (transaction.NetAmount.HasValue && transaction.TaxRate.HasValue)
                {
                    transaction.TaxAmount = GeneralHelper.GetTotalTax(0, transaction.NetAmount.Value, transaction.TaxRate.Value);
                }
                else
                {
                    transaction.TaxAmount = 0;
                }
            }

            // Exactly one pair of amount fields is written: transaction-currency values go into
            // the FOREIGN_ fields for foreign non-journal splits, and everything else, journals
            // included, goes into the base fields.
            if (transactionCurrency != baseCurrency && transaction.TransactionType != TransactionType.JournalCredit && transaction.TransactionType != TransactionType.JournalDebit)
            {                
                split.Fields.SetField("FOREIGN_NET_AMOUNT", transaction.NetAmount);
                split.Fields.SetField("FOREIGN_TAX_AMOUNT", transaction.TaxAmount);                
            }           
            else
            {                
                split.Fields.SetField("NET_AMOUNT", transaction.NetAmount);
                split.Fields.SetField("TAX_AMOUNT", transaction.TaxAmount);                
            }

            //If fund has been specified
            if (!string.IsNullOrEmpty(transaction.Fund))
                split.Fields.SetField("FUND_NUMBER", transaction.Fund);
        }
        /// <summary>
        /// Posts a transfer between two banks as two separate single-split postings: one typed
        /// sdoJC against FromBankAccount and one typed sdoJD against ToBankAccount. It reads
        /// ExchangeRate.Value, PaymentAmount.Value and ReceiptAmount.Value, which insert validation
        /// fills in only when every transfer check passes, so it must follow a successful
        /// validation. On success the number of the first posted split is written back to
        /// transaction.TransactionNumber.
        /// </summary>
        internal static bool CreateBankTransfer(WorkSpace workspace, Transaction transaction)
        {
            object index = -1;
            TransactionPost post = (TransactionPost)workspace.CreateObject("TransactionPost");
            HeaderData debitHeader = (HeaderData)post.Header;
            SplitData debitSplit = (SplitData)post.Items.Add(ref index);

            // The receiving leg is a separate posting object with its own header and split, and it
            // is written by its own Update call.
            TransactionPost post2 = (TransactionPost)workspace.CreateObject("TransactionPost");
            HeaderData creditHeader = (HeaderData)post2.Header;
            SplitData creditSplit = (SplitData)post2.Items.Add(ref index);


            int debitCurrency = BankHelper.GetCurrency(workspace, transaction.FromBankAccount);
            int creditCurrency = BankHelper.GetCurrency(workspace, transaction.ToBankAccount);
            int baseCurrency = CurrencyHelper.GetBaseCurrency(workspace);
            // Base amounts: a foreign From bank converts PaymentAmount by ExchangeRate, rounded to
            // 2 places (100 at 0.85 gives 85.00), while a base-currency From bank uses
            // PaymentAmount unchanged. The receiving leg copies debitAmount when its bank is
            // foreign and otherwise takes ReceiptAmount.
            double debitAmount = debitCurrency != baseCurrency ? Math.Round(transaction.PaymentAmount.Value * transaction.ExchangeRate.Value, 2) : transaction.PaymentAmount.Value;
            double creditAmount = creditCurrency != baseCurrency ? debitAmount : transaction.ReceiptAmount.Value;

            // setup debit transaction     
            debitHeader.Fields.SetField("AMOUNT_PAID", debitAmount);
            debitHeader.Fields.SetField("BANK_CODE", transaction.FromBankAccount);
            debitHeader.Fields.SetField("CURRENCY", debitCurrency);
            debitHeader.Fields.SetField("DATE", transaction.TransactionDate);
            debitHeader.Fields.SetField("DETAILS", transaction.Details);
            debitHeader.Fields.SetField("FOREIGN_AMOUNT_PAID", transaction.PaymentAmount);
            debitHeader.Fields.SetField("FOREIGN_GROSS", transaction.PaymentAmount);
            debitHeader.Fields.SetField("FOREIGN_NET_AMOUNT", transaction.PaymentAmount);
            // The header rate is the foreign amount divided by the base amount. Continuing the
            // example, 100 / 85.00 ≈ 1.1765; for a base-currency bank both values are equal,
            // giving 1.
            debitHeader.Fields.SetField("FOREIGN_RATE", transaction.PaymentAmount / debitAmount);
            debitHeader.Fields.SetField("FOREIGN_TAX_AMOUNT", 0);
            debitHeader.Fields.SetField("INV_REF", transaction.Reference);
            debitHeader.Fields.SetField("NET_AMOUNT", debitAmount);
            debitHeader.Fields.SetField("PAID_FLAG", 1);
            debitHeader.Fields.SetField("POSTED_DATE", transaction.PostedDate);
            debitHeader.Fields.SetField("TAX_AMOUNT", 0);
            // The outgoing leg is typed as a journal credit and the receiving leg below as a
            // journal debit, and each split's nominal is the bank account itself.
            debitHeader.Fields.SetField("TYPE", TransType.sdoJC);

            debitSplit.Fields.SetField("AMOUNT_PAID", debitAmount);
            debitSplit.Fields.SetField("DATE", transaction.TransactionDate);
            debitSplit.Fields.SetField("DEPT_NUMBER", transaction.Department);
            debitSplit.Fields.SetField("DETAILS", transaction.Details);
            debitSplit.Fields.SetField("FOREIGN_AMOUNT_PAID", transaction.PaymentAmount);
            debitSplit.Fields.SetField("FOREIGN_NET_AMOUNT", transaction.PaymentAmount);
            debitSplit.Fields.SetField("FOREIGN_TAX_AMOUNT", 0);
            debitSplit.Fields.SetField("INTERNAL_REF", transaction.PaymentReference);
            debitSplit.Fields.SetField("NET_AMOUNT", debitAmount);
            debitSplit.Fields.SetField("NOMINAL_CODE", transaction.FromBankAccount);
            debitSplit.Fields.SetField("PAID_FLAG", 1);
            debitSplit.Fields.SetField("POSTED_DATE", transaction.PostedDate);
            debitSplit.Fields.SetField("TAX_AMOUNT", 0);
            debitSplit.Fields.SetField("TAX_CODE", transaction.TaxCode);
            debitSplit.Fields.SetField("TYPE", TransType.sdoJC);

            // setup credit transaction           
            creditHeader.Fields.SetField("AMOUNT_PAID", creditAmount);
            creditHeader.Fields.SetField("BANK_CODE", transaction.ToBankAccount);
            creditHeader.Fields.SetField("CURRENCY", creditCurrency);
            creditHeader.Fields.SetField("DATE", transaction.TransactionDate);
            creditHeader.Fields.SetField("DETAILS", transaction.Details);
            creditHeader.Fields.SetField("FOREIGN_AMOUNT_PAID", transaction.ReceiptAmount);
            creditHeader.Fields.SetField("FOREIGN_GROSS", transaction.ReceiptAmount);
            creditHeader.Fields.SetField("FOREIGN_NET_AMOUNT", transaction.ReceiptAmount);
            // Same ratio for the receiving leg: ReceiptAmount divided by its base amount.
            creditHeader.Fields.SetField("FOREIGN_RATE", transaction.ReceiptAmount / creditAmount);
            creditHeader.Fields.SetField("FOREIGN_TAX_AMOUNT", 0);
            creditHeader.Fields.SetField("INV_REF", transaction.Reference);
            creditHeader.Fields.SetField("NET_AMOUNT", creditAmount);
            creditHeader.Fields.SetField("PAID_FLAG", 1);
            creditHeader.Fields.SetField("POSTED_DATE", transaction.PostedDate);
            creditHeader.Fields.SetField("TAX_AMOUNT", 0);
            creditHeader.Fields.SetField("TYPE", TransType.sdoJD);

            creditSplit.Fields.SetField("AMOUNT_PAID", creditAmount);
            creditSplit.Fields.SetField("DATE", transaction.TransactionDate);
            creditSplit.Fields.SetField("DEPT_NUMBER", transaction.Department);
            creditSplit.Fields.SetField("DETAILS", transaction.Details);
            creditSplit.Fields.SetField("FOREIGN_AMOUNT_PAID", transaction.ReceiptAmount);
            creditSplit.Fields.SetField("FOREIGN_NET_AMOUNT", transaction.ReceiptAmount);
            creditSplit.Fields.SetField("FOREIGN_TAX_AMOUNT", 0);
            creditSplit.Fields.SetField("INTERNAL_REF", transaction.PaymentReference);
            creditSplit.Fields.SetField("NET_AMOUNT", creditAmount);
            creditSplit.Fields.SetField("NOMINAL_CODE", transaction.ToBankAccount);
            creditSplit.Fields.SetField("PAID_FLAG", 1);
            creditSplit.Fields.SetField("POSTED_DATE", transaction.PostedDate);
            creditSplit.Fields.SetField("TAX_AMOUNT", 0);
            creditSplit.Fields.SetField("TAX_CODE", transaction.TaxCode);
            creditSplit.Fields.SetField("TYPE", TransType.sdoJD);

            // && short-circuits, so the second posting is only attempted after the first has been
            // written, and result is true only when both updates succeed.
            bool result = post.Update() && post2.Update();
            if (result)
            {
                //Get transaction number
                int splitNumber = debitHeader.Fields.GetInt("FIRST_SPLIT");
                // The number is read back through the debit header's FIRST_SPLIT after post.Update
                // has run. Only the outgoing leg's number is stored on the transaction.
                var split = (SplitData)workspace.CreateObject("SplitData");
                split.Read(splitNumber);
                transaction.TransactionNumber = split.Fields.GetInt("TRAN_NUMBER").ToString();
            }

            return result;
        }
        /// <summary>
        /// RecordOperation Update goes to the update rules, which ignore the remaining arguments;
        /// any other operation is validated as an insert. A false return means at least one rule
        /// failed, and the reasons are in transaction.Errors.
        /// </summary>
        public static bool ValidateTransaction(WorkSpace ws, Transaction transaction, string itemRef, int majorVersion, bool preventDuplicates, bool charityEnabled, List<int> ossTaxCodes, ILog log)
        {
            // validate updates separately
            if (transaction.RecordOperation == RecordOperationEnum.Update)
                return ValidateTransactionUpdate(ws, transaction);

            return ValidateTransactionInsert(ws, transaction, itemRef, majorVersion, preventDuplicates, charityEnabled, ossTaxCodes, log);
        }
        /// <summary>
        /// Checks a new transaction and normalises it in place. Each failing rule adds an Error and
        /// clears result without stopping, so callers see every problem at once; only SalesDiscount
        /// returns early. Defaults written back here are Details, TaxCode, TaxRate,
        /// OssCountryOfVat, VAT-inclusive net and tax, dates, NominalCode, and the transfer's
        /// ExchangeRate and ReceiptAmount; the posting methods read them later.
        /// </summary>
        private static bool ValidateTransactionInsert(WorkSpace ws, Transaction transaction, string itemRef, int majorVersion, bool preventDuplicates, bool charityEnabled, List<int> ossTaxCodes, ILog log)
        {
            // by default the transaction is valid - we'll prove otherwise
            bool result = true;

            // Bank transfers follow their own rules in the else branch. All other types go through
            // account, tax, amount, date, bank or nominal, fund, project and due-date checks.
            if (transaction.TransactionType != TransactionType.BankTransfer)
            {
                switch (transaction.TransactionType)
                {
                    case TransactionType.SalesCredit:
                    case TransactionType.SalesInvoice:
                    case TransactionType.SalesPayment:
                    case TransactionType.SalesRefund:
                    case TransactionType.SalesPrePayment:
                        // When the lookup fails, the message depends on whether any reference was
                        // given at all, so a missing account and an unknown one produce different
                        // texts.
                        if (!CustomerHelper.IsValidSales(ws, transaction.AccountReference))
                        {
                            result = false;
                            if (string.IsNullOrEmpty(transaction.AccountReference))
                                transaction.Errors.Add(new Error("Validation", "No account reference specified"));
                            else
                                transaction.Errors.Add(new Error("Validation", string.Format("Account reference not found: {0}", transaction.AccountReference)));
                        }
                        break;
                    case TransactionType.PurchaseCredit:
                    case TransactionType.PurchaseInvoice:
                    case TransactionType.PurchasePayment:
                    case TransactionType.PurchaseRefund:
                    // PurchaseDiscount is validated like the other purchase types, whereas
                    // SalesDiscount is rejected below.
                    case TransactionType.PurchaseDiscount:
                    case TransactionType.PurchasePrePayment:
                        if (!SupplierHelper.IsValidPurchase(ws, transaction.AccountReference))
                        {
                            result = false;
                            if (string.IsNullOrEmpty(transaction.AccountReference))
                                transaction.Errors.Add(new Error("Validation", "No account reference specified"));
                            else
                                transaction.Errors.Add(new Error("Validation", string.Format("Account reference not found: {0}", transaction.AccountReference)));
                        }
                        break;
                    // Bank-side types check AccountReference as a bank, matching SetHeaderFields,
                    // which stores it in BANK_CODE for these types.
                    case TransactionType.BankPayment:
                    case TransactionType.BankReceipt:
                    case TransactionType.CashPayment:
                    case TransactionType.CashReceipt:
                    case TransactionType.VisaPayment:
                    case TransactionType.VisaReceipt:
                        if (!BankHelper.IsValidBank(ws, transaction.AccountReference))
                        {
                            result = false;
                            if (string.IsNullOrEmpty(transaction.AccountReference))
                                transaction.Errors.Add(new Error("Validation", "No bank reference specified"));
                            else
                                transaction.Errors.Add(new Error("Validation", string.Format("Bank reference not found: {0}", transaction.AccountReference)));
                        }
                        break;
                    case TransactionType.JournalDebit:
                    case TransactionType.JournalCredit:
                        var message = "Invalid nominal provided";
                        // A journal account passes if it is a bank or a valid nominal. Because of
                        // &&, IsValidNominal runs only when the bank lookup fails, and it supplies
                        // the error text.
                        if (!BankHelper.IsValidBank(ws, transaction.AccountReference) && !GeneralHelper.IsValidNominal(ws, transaction.AccountReference, out message))
                        {
                            result = false;
                            transaction.Errors.Add(new Error("Validation", message));
                        }
                        break;

                    case TransactionType.SalesDiscount:
                        // Returning here skips every later rule, the duplicate-id check at the end
                        // included.
                        transaction.Errors.Add(new Error("Validation", "Sales discount transactions are not supported"));
                        return false;
                }

                // length of the Details field has been known to cause issues so cropping as a precaution
                if (transaction.Details != null && transaction.Details.Length > 60)
                    transaction.Details = transaction.Details.Substring(0, 59);

                int defaultTaxCode;
                // The non-vatable code comes from company setup; a missing or non-numeric setting
                // falls back to 9. The transfer branch uses the same fallback.
                if (!int.TryParse(GeneralHelper.GetSetupValue(ws, "NON_VATABLE_TAX_CODE"), out defaultTaxCode))
                {
                    defaultTaxCode = 9;
                }

                // Only the exact setup value "1" switches on VAT cash accounting.
                var isVatCashAccount = GeneralHelper.GetSetupValue(ws, "VAT_CASH_FLAG") == "1";
                if (transaction.TaxCode.HasValue)
                {
                    // A supplied code must first be a valid tax code. For payments, refunds and
                    // prepayments without VAT cash accounting it must also equal the non-vatable
                    // code. E.g. with a setup code of 9, a SalesPayment with TaxCode 1 fails,
                    // while under cash accounting any valid code passes.
                    if (!GeneralHelper.IsValidTaxCode(transaction.TaxCode.Value))
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", "Tax Code is invalid: Please enter a tax code that exists in Sage 50"));
                    }
                    if ((transaction.TransactionType == TransactionType.SalesRefund || transaction.TransactionType == TransactionType.SalesPayment ||
                        transaction.TransactionType == TransactionType.SalesPrePayment || transaction.TransactionType == TransactionType.PurchaseRefund ||
                        transaction.TransactionType == TransactionType.PurchasePayment || transaction.TransactionType == TransactionType.PurchasePrePayment) &&
                        !isVatCashAccount && transaction.TaxCode.Value != defaultTaxCode)
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", $"Tax Code is invalid: {transaction.TransactionType} transactions must use the non-vatable tax code {defaultTaxCode}"));
                    }
                }
                // if tax code not provided default it
                else
                {
                    // Without a supplied code, invoices and credits take the customer's or
                    // supplier's code. Payment types take that code only under VAT cash accounting
                    // and otherwise get the non-vatable code. Bank, cash, visa and journal types
                    // match no case and stay without a tax code.
                    switch (transaction.TransactionType)
                    {
                        // skip defaulting tax codes for sales discount transactions - we won't have accepted them
                        case TransactionType.SalesDiscount:
                            break;
                        case TransactionType.SalesInvoice:
                        case TransactionType.SalesCredit:
                            transaction.TaxCode = CustomerHelper.GetTaxCode(ws, transaction.AccountReference);
                            break;
                        case TransactionType.SalesPayment:
                        case TransactionType.SalesPrePayment:
                        case TransactionType.SalesRefund:

                            transaction.TaxCode = isVatCashAccount ? CustomerHelper.GetTaxCode(ws, transaction.AccountReference) : defaultTaxCode;
                            break;
                        case TransactionType.PurchaseInvoice:
                        case TransactionType.PurchaseCredit:
                        case TransactionType.PurchaseDiscount:
                            transaction.TaxCode = SupplierHelper.GetTaxCode(ws, transaction.AccountReference);
                            break;
                        case TransactionType.PurchaseRefund:
                        case TransactionType.PurchasePayment:
                        case TransactionType.PurchasePrePayment:
                            transaction.TaxCode = isVatCashAccount ? SupplierHelper.GetTaxCode(ws, transaction.AccountReference) : defaultTaxCode;
                            break;
                    }
                }

                // tax rate might have been taken from supplier record
                if (transaction.TaxCode.HasValue)
                    transaction.TaxRate = GeneralHelper.GetTaxRate(ws, transaction.TaxCode.Value);

                // validate ossIoss fields
                if (GeneralHelper.ValidateTaxCodeForOssIoss(transaction.OssReportType, transaction.OssCountryOfVat, transaction.TaxCode, ossTaxCodes, IsSales(transaction), out var ossCountryOfVat, out var ossValidationMessage))
                    transaction.OssCountryOfVat = ossCountryOfVat;
                else
                {
                    // On a failed OSS check the supplied country is kept and the helper's message
                    // is reported; on success the helper's returned country replaces it.
                    result = false;
                    transaction.Errors.Add(new Error("Validation", ossValidationMessage));
                }

                //Amounts
                if (!transaction.NetAmount.HasValue || transaction.NetAmount.Value <= 0)
                {
                    // Net must be present and strictly positive, so zero and negative values fail.
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "Net amount is invalid: A value must be provided and must be greater than zero"));
                }
                if (!transaction.TaxAmount.HasValue)
                {
                    // Only when no TaxAmount was supplied and VatInclusive is true, NetAmount is
                    // treated as the gross and split using TaxRate. E.g. 10.00 at 20%: the divisor
                    // is 1.2, net is 10 / 1.2 = 8.333, rounded to 8.33, and tax is 10.00 − 8.33 =
                    // 1.67, so net plus tax still equals the gross.
                    if (transaction.VatInclusive.HasValue && transaction.VatInclusive.Value && transaction.NetAmount.HasValue && transaction.TaxRate.HasValue)
                    {
                        // Rounding the net (gross) then subtracting the rounded net amount results in more predictable rounding
                        var transactionGross = Math.Round(transaction.NetAmount.Value, 2, MidpointRounding.AwayFromZero);
                        // TaxRate is a percentage, so 20 becomes a divisor of 1.2 and 0 becomes 1,
                        // leaving no tax.
                        var divisor = (transaction.TaxRate.Value + 100) / 100.0;
                        var net = Math.Round(transaction.NetAmount.Value / divisor, 2, MidpointRounding.AwayFromZero);
                        var tax = Math.Round(transactionGross - net, 2, MidpointRounding.AwayFromZero);
                        transaction.NetAmount = net;
                        transaction.TaxAmount = tax;
                    }
                }

                //Dates
                if (!transaction.TransactionDate.HasValue)
                    transaction.TransactionDate = DateTime.Now.Date;
                // Missing dates in this branch default to today's date with no time part.
                if (!transaction.PostedDate.HasValue)
                    transaction.PostedDate = DateTime.Now.Date;
                // Only TransactionDate is tested against the lock date; PostedDate is not.
                if (!IsDateValidForLockDate(ws, transaction.TransactionDate.Value, majorVersion))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "The specified transaction date falls in a locked period and the user does not have access to post into locked periods"));
                }

                //Bank
                if (transaction.TransactionType == TransactionType.SalesRefund || transaction.TransactionType == TransactionType.SalesPayment ||
                        transaction.TransactionType == TransactionType.PurchaseRefund || transaction.TransactionType == TransactionType.PurchasePayment ||
                        transaction.TransactionType == TransactionType.SalesPrePayment || transaction.TransactionType == TransactionType.PurchasePrePayment)
                {
                    // Payment, refund and prepayment types need a valid bank in BankReference,
                    // which SetHeaderFields writes to BANK_CODE. These types skip the nominal
                    // check.
                    if (!BankHelper.IsValidBank(ws, transaction.BankReference))
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", string.Format("The provided bank '{0}' is not valid", string.IsNullOrEmpty(transaction.BankReference) ? string.Empty : transaction.BankReference)));
                    }
                }
                else
                {
                    //Nominal
                    if (transaction.TransactionType != TransactionType.JournalCredit && transaction.TransactionType != TransactionType.JournalDebit)
                    {
                        // A missing nominal is looked up from the account or the company defaults.
                        // GetDefaultNominal only handles invoices and credits, so a bank, cash,
                        // visa or purchase-discount transaction sent without a NominalCode fails
                        // here.
                        if (string.IsNullOrEmpty(transaction.NominalCode))
                        {
                            transaction.NominalCode = GetDefaultNominal(ws, transaction.TransactionType, transaction.AccountReference);
                            if (string.IsNullOrEmpty(transaction.NominalCode))
                            {
                                result = false;
                                transaction.Errors.Add(new Error("Validation", "No nominal code was provided and no default was found in Sage"));
                            }
                        }
                        else
                        {
                            var message = "";
                            if (!GeneralHelper.IsValidNominal(ws, transaction.NominalCode, out message))
                            {
                                result = false;
                                transaction.Errors.Add(new Error("Validation", message));
                            }
                        }
                    }
                }

                //Fund
                if (!string.IsNullOrEmpty(transaction.Fund) && !GeneralHelper.IsValidFund(ws, majorVersion, transaction.Fund, charityEnabled, out string fundError))
                {
                    // Fund is optional; only a non-empty value is checked, against the version and
                    // the charity setting.
                    result = false;
                    transaction.Errors.Add(new Error("Validation", fundError));
                }

                //Project
                if (!string.IsNullOrEmpty(transaction.ProjectRef))
                {
                    // ProjectRef may be at most 12 characters; e.g. a 13-character reference
                    // fails, although the remaining project rules still run.
                    if (transaction.ProjectRef.Length > 12)
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", $"Project Reference field too long, Field Length: {transaction.ProjectRef.Length} Should be {12}"));
                    }

                    // ProjectRef is allowed on six types. ProjectItem is required on purchase
                    // invoices, purchase credits and bank payments, is rejected on the other three
                    // types, and is rejected whenever ProjectRef is empty.
                    if (transaction.TransactionType != TransactionType.PurchaseInvoice && transaction.TransactionType != TransactionType.PurchaseCredit &&
                        transaction.TransactionType != TransactionType.SalesInvoice && transaction.TransactionType != TransactionType.SalesCredit &&
                        transaction.TransactionType != TransactionType.BankPayment && transaction.TransactionType != TransactionType.BankReceipt)
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", "A ProjectRef can only be provided on purchase invoice, purchase credit, sales invoice, sales credit, bank payment and bank receipt transactions"));
                    }

                    // For these three types the item checks stop at the first failure: missing,
                    // longer than 8 characters, or with no matching cost code.
                    if (transaction.TransactionType == TransactionType.PurchaseInvoice || transaction.TransactionType == TransactionType.PurchaseCredit
                        || transaction.TransactionType == TransactionType.BankPayment)
                    {
                        if (string.IsNullOrEmpty(transaction.ProjectItem))
                        {
                            result = false;
                            transaction.Errors.Add(new Error("Validation", "A ProjectItem must be provided whenever ProjectRef is provided on purchase invoice, purchase credit and bank payment transactions"));
                        }
                        else if (transaction.ProjectItem.Length > 8)
                        {
                            result = false;
                            transaction.Errors.Add(new Error("Validation", $"ProjectItem field too long, Field Length: {transaction.ProjectItem.Length} Should be {8}"));
                        }
                        else if (ProjectHelper.FindProjectCostCode(ws, transaction.ProjectItem) == null)
                        {
                            result = false;
                            transaction.Errors.Add(new Error("Validation", $"The ProjectItem '{transaction.ProjectItem}' is not valid, no matching cost code was found in Sage"));
                        }
                    }
                    else if (!string.IsNullOrEmpty(transaction.ProjectItem))
                    {
                        result = false;
                        transaction.Errors.Add(new Error("Validation", "A ProjectItem can only be provided on purchase invoice, purchase credit and bank payment transactions"));
                    }
                }
                else if (!string.IsNullOrEmpty(transaction.ProjectItem))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "You must provide a value for ProjectRef whenever a value is provided for ProjectItem"));
                }

                //Due Date
                if (transaction.DueDate.HasValue && transaction.TransactionType != TransactionType.SalesInvoice && transaction.TransactionType != TransactionType.SalesCredit
                    && transaction.TransactionType != TransactionType.PurchaseInvoice && transaction.TransactionType != TransactionType.PurchaseCredit)
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "DueDate can only be provided on sales invoice, sales credit, purchase invoice and purchase credit transactions"));
                }
            }
            else
            {
                // Blank or whitespace-only Reference and Details get fixed defaults, so the
                // transfer headers always carry text.
                if (string.IsNullOrWhiteSpace(transaction.Reference))
                    transaction.Reference = "TRANS";
                if (string.IsNullOrWhiteSpace(transaction.Details))
                    transaction.Details = "Bank Transfer";

                int defaultTaxCode;
                if (int.TryParse(GeneralHelper.GetSetupValue(ws, "NON_VATABLE_TAX_CODE"), out defaultTaxCode))
                    transaction.TaxCode = defaultTaxCode;
                else
                    transaction.TaxCode = 9;

                // Bank Transfers are VAT free
                transaction.TaxAmount = 0;
                transaction.TaxRate = 0;

                if (!transaction.TransactionDate.HasValue)
                    transaction.TransactionDate = DateTime.Now;

                if (!transaction.PostedDate.HasValue)
                    transaction.PostedDate = DateTime.Now;

                if (!IsDateValidForLockDate(ws, transaction.TransactionDate.Value, majorVersion))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "The specified transaction date falls in a locked period and the user does not have access to post into locked periods"));
                }

                // Both banks are checked independently, so both errors can be reported together.
                if (!BankHelper.IsValidBank(ws, transaction.FromBankAccount))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", string.Format($"The provided FromBankAccount '{(string.IsNullOrEmpty(transaction.FromBankAccount) ? string.Empty : transaction.FromBankAccount)}' is not valid, please ensure that the specified Bank is set up in Sage 50.")));
                }
                if (!BankHelper.IsValidBank(ws, transaction.ToBankAccount))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", string.Format($"The provided ToBankAccount '{(string.IsNullOrEmpty(transaction.ToBankAccount) ? string.Empty : transaction.ToBankAccount)}' is not valid, please ensure that the specified Bank is set up in Sage 50.")));
                }

                // PaymentAmount is the amount leaving the From bank and must be positive.
                // ReceiptAmount is optional and derived below.
                if (!transaction.PaymentAmount.HasValue || transaction.PaymentAmount.Value <= 0)
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", string.Format($"You must specify a positive PaymentAmount when performing a BankTransfer in Sage 50.")));
                }

                // Currency lookups, rates and receipt amounts are derived only when every earlier
                // transfer check passed, which keeps invalid bank codes away from the currency
                // lookups. CreateBankTransfer relies on the values set here.
                if (result)
                {
                    var baseCurrency = CurrencyHelper.GetBaseCurrency(ws);
                    var fromBankCurrency = BankHelper.GetCurrency(ws, transaction.FromBankAccount); // currencyCodeBank1
                    var fromBankCurrencyRate = CurrencyHelper.GetExchangeRate(ws, fromBankCurrency); // currencyRateBank1
                    var toBankCurrency = BankHelper.GetCurrency(ws, transaction.ToBankAccount); // currencyCodeBank2
                    var toBankCurrencyRate = CurrencyHelper.GetExchangeRate(ws, toBankCurrency); // currencyRateBank2
                    // exchange rate is for converting Bank1 value to Bank2 value
                    if (!transaction.ExchangeRate.HasValue)
                    {
                        // Default rate when none was supplied: a foreign From bank gives the
                        // inverse of its workspace rate (1.25 gives 0.8), otherwise a foreign To
                        // bank gives its own rate, otherwise 1.
                        if (fromBankCurrency != baseCurrency)
                            transaction.ExchangeRate = 1 / fromBankCurrencyRate;
                        else if (toBankCurrency != baseCurrency)
                            transaction.ExchangeRate = toBankCurrencyRate;
                        else
                            transaction.ExchangeRate = 1;
                    }
                    // Same currency: the receipt equals the payment, and the rate is forced to 1
                    // only for the base currency. Exactly one foreign side: a missing
                    // ReceiptAmount becomes PaymentAmount × rate. A supplied one instead resets
                    // the rate to receipt / payment for a foreign From bank, or payment / receipt
                    // for a base From bank; e.g. 100 base paid and 120 received gives 0.8333.
                    if (fromBankCurrency == toBankCurrency)
                    {
                        transaction.ReceiptAmount = transaction.PaymentAmount;
                        if (baseCurrency == fromBankCurrency)
                            transaction.ExchangeRate = 1;
                    }
                    else
                    {
                        // converting between two non-base currencies
                        if (fromBankCurrency != baseCurrency && toBankCurrency != baseCurrency)
                        {
                            // Both banks foreign: a missing receipt goes through base. E.g. From
                            // rate 1.25, giving a default rate of 0.8, and To rate 1.10 turn 100
                            // into 100 × 0.8 × 1.10 = 88. A supplied receipt is kept and the rate
                            // is not recomputed.
                            if (!transaction.ReceiptAmount.HasValue)
                                transaction.ReceiptAmount = (transaction.PaymentAmount * transaction.ExchangeRate) * toBankCurrencyRate;
                        }
                        // payment needs converting
                        else if (!transaction.ReceiptAmount.HasValue)
                            transaction.ReceiptAmount = transaction.PaymentAmount * transaction.ExchangeRate;
                        // receipt needs converting
                        else if (fromBankCurrency != baseCurrency)
                            transaction.ExchangeRate = transaction.ReceiptAmount / transaction.PaymentAmount;
                        else
                            transaction.ExchangeRate = transaction.PaymentAmount / transaction.ReceiptAmount;
                    }
                }
            }

            // if preventing duplicates then check the Id against bucket
            if (preventDuplicates && !string.IsNullOrEmpty(transaction.Id))
            {
                // Runs only when duplicate prevention is on and the transaction has an Id. The
                // lookup is scoped to the active workflow's Id and applies to every inserted type,
                // transfers included.
                if (RunTime.Truth.RecordExistsWithExternalId(transaction, transaction.Id, RunTime.ActiveWorkflow.Id))
                {
                    result = false;
                    transaction.Errors.Add(new Error("Validation", "Duplicate transaction id"));
                }
            }

            return result;
        }
        /// <summary>
        /// Validates an update against the stored split. TransactionNumber must be present, parse
        /// as an int and match a TRAN_NUMBER, and dispute rules are checked only once the split is
        /// found. When Disputed is given, TransactionType is set to SalesInvoice or PurchaseInvoice
        /// from the stored TYPE, and the missing one of DisputeCode or DisputeReason is filled in;
        /// UpdateTransaction depends on both.
        /// </summary>
        public static bool ValidateTransactionUpdate(WorkSpace ws, Transaction transaction)
        {
            bool result = true;
            bool found = false;

            // Find existing
            SplitData split = (SplitData)ws.CreateObject("SplitData");
            if (!string.IsNullOrEmpty(transaction.TransactionNumber))
            {
                int transNo;
                if (int.TryParse(transaction.TransactionNumber, out transNo))
                {
                    // The TYPE read further down uses the record this call found.
                    found = split.FindFirst("TRAN_NUMBER", transNo);
                    if (!found)
                    {
                        transaction.Errors.Add(new Error("Validation", "The transaction number '" + transaction.TransactionNumber + "' was not found in Sage"));
                        result = false;
                    }
                }
                else
                {
                    transaction.Errors.Add(new Error("Validation", "The transaction number '" + transaction.TransactionNumber + "' is not a valid integer"));
                    result = false;
                }
            }
            else
            {
                transaction.Errors.Add(new Error("Validation", "The transaction number must be specified when updating a transaction"));
                result = false;
            }

            //if found check other requirements
            if (found)
            {
                //Disputed only exists for a few transaction types (not JC/JD)
                if (transaction.Disputed.HasValue)
                {
                    // Disputes are accepted only for stored SI and PI splits. Other types get an
                    // error, but the code and reason checks below still run.
                    byte type = split.Fields.GetByte("TYPE");
                    if (type == (byte)TransType.sdoSI) //Indicates a Sales Invoice
                    {
                        transaction.TransactionType = TransactionType.SalesInvoice;
                    }
                    else if (type == (byte)TransType.sdoPI) //Indicates a Purchase Invoice
                    {
                        transaction.TransactionType = TransactionType.PurchaseInvoice;
                    }
                    else
                    {
                        transaction.Errors.Add(new Error("Validation", "The disputed flag only applies to SI and PI transactions"));
                        result = false;
                    }

                    //Set a dispute code is one is provided
                    if (transaction.Disputed.Value == true)
                    {
                        // A code takes priority: it must lie between 1 and 1000, and its reason is
                        // then looked up. Only when no code is given is a non-empty reason mapped
                        // back to a code by name. Disputing with neither a code nor a reason is an
                        // error.
                        if (transaction.DisputeCode.HasValue)
                        {
                            if (!TransactionHelper.IsValidDisputeCode(transaction.DisputeCode.Value))
                            {
                                transaction.Errors.Add(new Error("Validation", $"The dispute code {transaction.DisputeCode} is invalid"));
                                result = false;
                            }
                            else
                            {
                                // The reason comes back null if no record loads for the code, and
                                // no error is raised for that.
                                transaction.DisputeReason = GetDisputeReasonFromCode(ws, transaction.DisputeCode.Value);
                            }
                        }
                        else if (!string.IsNullOrEmpty(transaction.DisputeReason))
                        {
                            transaction.DisputeCode = GetDisputeCodeFromReason(ws, transaction.DisputeReason);
                            if (!transaction.DisputeCode.HasValue)
                            {
                                transaction.Errors.Add(new Error("Validation", "The dispute reason '" + transaction.DisputeReason + "' does not exist in Sage"));
                                result = false;
                            }
                        }
                        else
                        {
                            transaction.Errors.Add(new Error("Validation", "A dispute code or reason must be provided for a disputed transaction"));
                            result = false;
                        }
                    }
                }

                // if the disputed flag wasn't set we can't allow a dispute code/reason
                if ((transaction.Disputed == null || transaction.Disputed == false) && (transaction.DisputeCode != null || string.IsNullOrEmpty(transaction.DisputeReason) == false))
                {
                    // Disputed null or false together with a code or a non-empty reason is
                    // rejected, so clearing a dispute must send neither a code nor a reason.
                    transaction.Errors.Add(new Error("Validation", "A dispute code or reason can only be provided for a disputed transaction"));
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Finds a fallback nominal for invoices and credits: the account's DEF_NOM_CODE first,
        /// then the company's SALES_NOMINAL or PURCHASE_NOMINAL setting. Any other type, an account
        /// with no default and no setup value, or an exception gives an empty string, which the
        /// caller reports as a validation error.
        /// </summary>
        private static string GetDefaultNominal(WorkSpace ws, TransactionType transactionType, string accountReference)
        {
            string nominalCode = string.Empty;
            try
            {
                //Sales
                if (transactionType == TransactionType.SalesInvoice || transactionType == TransactionType.SalesCredit)
                {
                    SalesRecord sr = (SalesRecord)ws.CreateObject("SalesRecord");
                    sr.Fields.SetField("ACCOUNT_REF", accountReference);
                    // Find searches on the ACCOUNT_REF just set; a miss leaves nominalCode empty,
                    // so the setup fallback is used.
                    if (sr.Find())
                    {
                        nominalCode = sr.Fields.GetString("DEF_NOM_CODE");
                    }

                    if (string.IsNullOrEmpty(nominalCode))
                        nominalCode = GeneralHelper.GetSetupValue(ws, "SALES_NOMINAL");
                }
                //Purchase
                else if (transactionType == TransactionType.PurchaseInvoice || transactionType == TransactionType.PurchaseCredit)
                {
                    PurchaseRecord pr = (PurchaseRecord)ws.CreateObject("PurchaseRecord");
                    pr.Fields.SetField("ACCOUNT_REF", accountReference);
                    if (pr.Find())
                    {
                        nominalCode = pr.Fields.GetString("DEF_NOM_CODE");
                    }

                    if (string.IsNullOrEmpty(nominalCode))
                        nominalCode = GeneralHelper.GetSetupValue(ws, "PURCHASE_NOMINAL");
                }
            }
            catch (Exception)
            {
                //Ignore any errors and return an empty string so it can be reported properly in validation
            }

            return nominalCode;
        }

        /// <summary>
        /// Sums journal lines with debits positive and credits negative, so 0 means the group
        /// balances. Other types are ignored, and a missing NetAmount counts as 0. E.g. JD 100, JC
        /// 60 and JC 40 give 0, while JD 100 and JC 90 give 10.
        /// </summary>
        public static decimal CalculateJournalBalance(TransactionCollection transactionGroup)
        {
            decimal balance = 0;

            foreach (Transaction trans in transactionGroup)
            {
                if (trans.TransactionType == TransactionType.JournalDebit)
                    balance += (decimal)trans.NetAmount.GetValueOrDefault();
                else if (trans.TransactionType == TransactionType.JournalCredit)
                    balance -= (decimal)trans.NetAmount.GetValueOrDefault();
            }

            return balance;
        }

        /// <summary>
        /// Builds a Transaction from a stored transaction row, using TRAN_NUMBER as both UniqueId
        /// and TransactionNumber. Net, outstanding and tax are stored as absolute values, so
        /// direction comes only from TYPE.
        /// </summary>
        public static Transaction GetTransaction(DataRow row)
        {
            var transaction = new Transaction { UniqueId = row.GetString("TRAN_NUMBER") };
            transaction.TransactionNumber = transaction.UniqueId;
            transaction.TransactionDate = row.GetNullableDateTime("DATE");
            transaction.AccountReference = row.GetString("ACCOUNT_REF");
            transaction.Reference = row.GetString("INV_REF");
            transaction.Department = row.GetString("DEPT_NUMBER");
            transaction.NominalCode = row.GetString("NOMINAL_CODE");
            transaction.Details = row.GetString("DETAILS");
            transaction.NetAmount = Math.Abs(row.GetDouble("NET_AMOUNT"));
            transaction.OutstandingAmount = Math.Abs(row.GetDouble("OUTSTANDING"));
            transaction.TaxAmount = Math.Abs(row.GetDouble("TAX_AMOUNT"));
            // Every "T" is stripped from TAX_CODE before parsing, so "T1" gives 1. int.Parse
            // throws FormatException if what remains isn't an integer, and that exception reaches
            // the caller.
            transaction.TaxCode = int.Parse(row.GetString("TAX_CODE").Replace("T", string.Empty));
            transaction.TaxRate = row.GetDouble("TAX_RATE");
            transaction.PaymentReference = row.GetString("EXTRA_REF");

            transaction.ElectronicTransaction = row.GetBool("ELECTRONIC_TRANS");
            // An unrecognised TYPE becomes TransactionType.None instead of failing.
            transaction.TransactionType = GetTransactionType(row.GetString("TYPE"));

            return transaction;
        }
        /// <summary>
        /// Matching is exact and case-sensitive; null, empty or unknown codes fall to the default
        /// and give None. The mapping is used as written, e.g. "PP" gives PurchaseRefund and "PR"
        /// gives PurchasePrePayment.
        /// </summary>
        public static TransactionType GetTransactionType(string p)
        {

            switch (p)
            {
                case "SI":
                    return TransactionType.SalesInvoice;
                case "SC":
                    return TransactionType.SalesCredit;
                case "SR":
                    return TransactionType.SalesRefund;
                case "SA":
                    return TransactionType.SalesPayment;
                case "SD":
                    return TransactionType.SalesDiscount;
                case "PI":
                    return TransactionType.PurchaseInvoice;
                case "PC":
                    return TransactionType.PurchaseCredit;
                case "PP":
                    return TransactionType.PurchaseRefund;
                case "PA":
                    return TransactionType.PurchasePayment;
                case "PD":
                    return TransactionType.PurchaseDiscount;
                case "BP":
                    return TransactionType.BankPayment;
                case "BR":
                    return TransactionType.BankReceipt;
                case "CP":
                    return TransactionType.CashPayment;
                case "CR":
                    return TransactionType.CashReceipt;
                case "JD":
                    return TransactionType.JournalDebit;
                case "JC":
                    return TransactionType.JournalCredit;
                case "VP":
                    return TransactionType.VisaPayment;
                case "VR":
                    return TransactionType.VisaReceipt;
                case "CC":
                    return TransactionType.CurrencyConversion;
                case "CD":
                    return TransactionType.CurrentTransferDebit;
                case "PAI":
                    return TransactionType.PayIn;
                case "PAO":
                    return TransactionType.PayOut;
                case "CO":
                    return TransactionType.Customer;
                case "SP":
                    return TransactionType.SalesPrePayment;
                case "PR":
                    return TransactionType.PurchasePrePayment;
                default:
                    return TransactionType.None;
            }
        }
        
        /// <summary>
        /// Returns false only when majorVersion is above 17 and the setup object's
        /// IsDateValidForLockDate returns 2. Every other outcome, including exceptions and older
        /// versions, leaves the result true.
        /// </summary>
        public static bool IsDateValidForLockDate(WorkSpace ws, DateTime date, int majorVersion)
        {
            var retVal = true;
            if (majorVersion > 17)
            {
                // Failing to check this should never stop a transaction from being created, e.g. manual edit of registry breaks the audit role etc..
                try
                {
                    // keeps this code working with V17 BD and pre V27.0
                    dynamic setupdata = ws.CreateObject("SetupData");
                    // The method is called by name through reflection, so a SetupData without it
                    // throws at run time and lands in the empty catch instead of stopping
                    // compilation.
                    dynamic result = setupdata.GetType().InvokeMember("IsDateValidForLockDate", System.Reflection.BindingFlags.InvokeMethod, null, setupdata, new object[] { date });

                    // only check for denied user role as that won't need legacy support
                    if (result != null && result == 2)
                    {
                        retVal = false;
                    }
                }
                catch
                {
                    // SetupData doesn't support IsDateValidForLockDate, so there is no lock date protection available
                }
            }
            return retVal;
        }

        /// <summary>
        /// Allocates part of a credit against one debit split. The debit's gross outstanding (net +
        /// tax − paid, in the debit header's currency) is capped by the remaining
        /// grossCreditAmount, converted to base and passed to post.AllocatePayment. On success
        /// grossCreditAmount is reduced in place, so callers can move through several debits until
        /// it reaches 0. A settled debit returns NothingToAllocate.
        /// </summary>
        public static WeltaFen.Sage50.Objects.TransactionAllocationResult AllocatePayment(SDOEngine engine, WorkSpace ws, TransactionPost post, HeaderData debitHeader, SplitData debitSplit, int debitSplitNo, int creditSplitNo, ref double grossCreditAmount, int majorVersion, out double allocatedAmount, bool flipDebitAndCredit = false)
        {
            var result = new Sage50.Objects.TransactionAllocationResult { Result = Sage50.Objects.TransactionAllocationResultEnum.NothingToAllocate };
            allocatedAmount = 0;

            double net = 0;
            double tax = 0;
            double paid = 0;

            // Currency and rate come from the debit header, so grossCreditAmount must be in the
            // debit's currency for the comparisons below to be meaningful.
            var currency = debitHeader.Fields.GetInt("CURRENCY");
            var exchRate = debitHeader.Fields.GetDouble("FOREIGN_RATE");

            var baseCurrency = CurrencyHelper.GetBaseCurrency(ws);

            // Base-currency debits are measured with the base fields and foreign ones with the
            // FOREIGN_ fields, matching the fields SetSplitFields filled.
            if (currency == baseCurrency)
            {
                net = debitSplit.Fields.GetDouble("NET_AMOUNT");
                tax = debitSplit.Fields.GetDouble("TAX_AMOUNT");
                paid = debitSplit.Fields.GetDouble("AMOUNT_PAID");
            }
            else
            {
                net = debitSplit.Fields.GetDouble("FOREIGN_NET_AMOUNT");
                tax = debitSplit.Fields.GetDouble("FOREIGN_TAX_AMOUNT");
                paid = debitSplit.Fields.GetDouble("FOREIGN_AMOUNT_PAID");
            }


            // E.g. net 100, tax 20 and paid 50 give a gross of 120 and an outstanding amount of
            // 70.
            var grossDebitAmount = Math.Round(net + tax, 2);
            var grossDebitOutstandingAmount = Math.Round(grossDebitAmount, 2) - Math.Round(paid, 2);

            // Allocate receipt to invoice (credit note can only be allocated to invoice in Sage)
            if (Math.Round(grossDebitOutstandingAmount, 2) > 0)
            {
                // The amount allocated is the smallest of the gross, the remaining credit and the
                // outstanding amount. With 100 credit left in the example this goes 120, then 100,
                // then 70. allocatedAmount is set before posting, so it holds the attempted amount
                // even if the allocation fails.
                if (grossDebitAmount > grossCreditAmount)
                    grossDebitAmount = Math.Round(grossCreditAmount, 2);

                if (grossDebitAmount > grossDebitOutstandingAmount)
                    grossDebitAmount = Math.Round(grossDebitOutstandingAmount, 2);

                allocatedAmount = grossDebitAmount;
                // Converts to base by dividing by FOREIGN_RATE; at a rate of 1.25, 70 becomes
                // 56.00.
                var baseAmount = Math.Round(grossDebitAmount / exchRate, 2);

                if (post.AllocatePayment(debitSplitNo, creditSplitNo, baseAmount, DateTime.Now))
                {
                    result.Result = Sage50.Objects.TransactionAllocationResultEnum.SuccessfullyAllocated;
                    result.Message = string.Format("Successfully allocated {0} {1} ({2} {3}) from {4} against {5}.", grossDebitAmount, CurrencyHelper.CurrencyNumberToIso(ws, currency + 1), baseAmount, CurrencyHelper.GetBaseCurrencyIsoCode(ws), creditSplitNo, debitSplitNo);
                    // Credit left after the example: 100 − 70 = 30.
                    grossCreditAmount = Math.Round(grossCreditAmount - grossDebitAmount, 2);
                }
                else
                {
                    // On failure the engine's last error text goes into the result message, and
                    // grossCreditAmount is left unchanged.
                    string errorText = ((ISDOError)engine.LastError).Text;
                    result.Result = Sage50.Objects.TransactionAllocationResultEnum.FailedToAllocate;
                    result.Message = string.Format("Failed to allocate {0} {1} ({2} {3}) from {4} against {5}: {6}.", grossDebitAmount, CurrencyHelper.CurrencyNumberToIso(ws, currency + 1), baseAmount, CurrencyHelper.GetBaseCurrencyIsoCode(ws), creditSplitNo, debitSplitNo, errorText);
                }
            }

            return result;

        }

        /// <summary>
        /// Accepts 1 to 1000 inclusive, so 0, negative values and 1001 fail.
        /// GetDisputeCodeFromReason searches the same range.
        /// </summary>
        public static Boolean IsValidDisputeCode(int disputeCode)
        {
            return (disputeCode > 0 && disputeCode <= 1000);
        }

        /// <summary>
        /// Reverse lookup by name. Both sides are trimmed and lower-cased, codes 1 to 1000 are
        /// scanned in order, and the first match is returned, or null if none matches, which can
        /// take up to 1000 loads. A null reason would throw on ToLower; ValidateTransactionUpdate
        /// only calls this with a non-empty one.
        /// </summary>
        public static int? GetDisputeCodeFromReason(WorkSpace ws, string disputeReason)
        {
            int? result = null;
            disputeReason = disputeReason.ToLower().Trim();

            dynamic disputeReasonObj = ws.CreateDisputedReason();
            for (int i = 1; i <= 1000; i++)
            {
                object code = i;
                disputeReasonObj.Load(ref code);
                if (disputeReasonObj.Name.ToLower().Trim() == disputeReason)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the reason name for a code, or null when no record loads.
        /// </summary>
        public static string GetDisputeReasonFromCode(WorkSpace ws, int disputeCode)
        {
            string result = null;

            dynamic disputeReasonObj = ws.CreateDisputedReason();
            object code = disputeCode;
            if (disputeReasonObj.Load(ref code))
                result = disputeReasonObj.Name;

            return result;
        }
        /// <summary>
        /// Applies an update already accepted by ValidateTransactionUpdate. It finds the split by
        /// TransactionNumber and writes the dispute status and code when Disputed is given. When
        /// the status really changes, it moves the header's and the customer's or supplier's
        /// disputed counters with it, then sets the document link. Any exception, including
        /// int.Parse on a non-numeric number, is logged, added as an error and returns false.
        /// </summary>
        public static bool UpdateTransaction(Sage50Company company, Transaction transaction, ILog log)
        {
            bool result = true;
            try
            {
                var oSplitData = (SplitData)company.Workspace.CreateObject("SplitData");
                var oHeaderData = (HeaderData)company.Workspace.CreateObject("HeaderData");
                if (oSplitData.FindFirst("TRAN_NUMBER", int.Parse(transaction.TransactionNumber)))
                {
                    //Update the dispute flag
                    if (transaction.Disputed.HasValue)
                    {
                        // STATUS 1 marks disputed and 0 not. Comparing first means repeating the
                        // same request leaves every counter alone.
                        int statusValue = oSplitData.Fields.GetInt("STATUS");
                        int status = transaction.Disputed.Value ? 1 : 0; // Expecting 1 if disputed and 0 otherwise
                        bool statusChanged = statusValue != status;
                        if (statusChanged)
                        {
                            oSplitData.Fields.SetField("STATUS", status);
                        }

                        // DISPUTE_TYPE is written even when a dispute is cleared, as 0 when no
                        // code is present.
                        oSplitData.Fields.SetField("DISPUTE_TYPE", transaction.DisputeCode.GetValueOrDefault());
                        result = oSplitData.Write(oSplitData.RecordNumber);
                        if (result && statusChanged)
                        {
                            // Counters move by +1 when becoming disputed and −1 when cleared, and
                            // only after the split write has succeeded.
                            oHeaderData.Read(oSplitData.Fields.GetInt("HEADER_NUMBER"));
                            int incrementer = transaction.Disputed.Value ? 1 : -1;
                            int val = oHeaderData.Fields.GetInt("NO_DISPUTED") + incrementer;

                            oHeaderData.Fields.SetField("NO_DISPUTED", val);
                            oHeaderData.Write(oHeaderData.RecordNumber);

                            // Needed to update customer/supplier disputed count
                            transaction.AccountReference = oHeaderData.Fields.GetString("ACCOUNT_REF");

                            // The customer or supplier is picked by TransactionType, which
                            // ValidateTransactionUpdate set from the stored split type.
                            // AccountReference is taken from the header, so the right record is
                            // edited. Failures here only log a warning and leave result true.
                            if (transaction.TransactionType == TransactionType.SalesInvoice)
                            {
                                var salesRecord = (SalesRecord)company.Workspace.CreateObject("SalesRecord");
                                salesRecord.Fields.SetField("ACCOUNT_REF", transaction.AccountReference);
                                if (salesRecord.Find() && salesRecord.Edit())
                                {
                                    val = salesRecord.Fields.GetInt("DISPUTED") + incrementer;
                                    salesRecord.Fields.SetField("DISPUTED", val);
                                    var success = salesRecord.Update();
                                    if (!success)
                                    {
                                        log.Warning($"Failed to update customer with A/C {transaction.AccountReference}. Disputed field not updated.");
                                    }
                                }
                                else
                                {
                                    log.Warning($"Failed to find or edit customer with A/C {transaction.AccountReference}. Disputed field not updated.");
                                }
                            }
                            else 
                            if (transaction.TransactionType == TransactionType.PurchaseInvoice)
                            {
                                var purchaseRecord = (PurchaseRecord)company.Workspace.CreateObject("PurchaseRecord");
                                purchaseRecord.Fields.SetField("ACCOUNT_REF", transaction.AccountReference);
                                if (purchaseRecord.Find() && purchaseRecord.Edit())
                                {
                                    val = purchaseRecord.Fields.GetInt("DISPUTED") + incrementer;
                                    purchaseRecord.Fields.SetField("DISPUTED", val);
                                    var success = purchaseRecord.Update();
                                    if (!success)
                                    {
                                        log.Warning($"Failed to update supplier with A/C {transaction.AccountReference}. Disputed field not updated.");
                                    }
                                }
                                else
                                {
                                    log.Warning($"Failed to find or edit supplier with A/C {transaction.AccountReference}. Disputed field not updated.");
                                }
                            }
                        }
                        else if (!result)
                        {
                            // A failed split write logs the engine's last error text and also adds
                            // it to the transaction's errors.
                            log.Error($"Failed to update transaction {transaction.TransactionNumber}: {((ISDOError)company.Engine.LastError).Text}");

                            transaction.Errors.Add(new Error("Update Error", ((ISDOError)company.Engine.LastError).Text));
                        }
                    }

                    // The document link is attempted only when the dispute write succeeded or none
                    // was requested. oHeaderData may still be unread here; SetDocumentLink reads
                    // it itself before writing to it.
                    if (result)
                        result = SetDocumentLink(company, transaction, oHeaderData, oSplitData, log);
                }
                else
                {
                    log.Error($"Failed to update transaction {transaction.TransactionNumber}: The transaction was not found");
                    transaction.Errors.Add(new Error("Update Error", "The transaction was not found"));
                    result = false;
                }
            }
            catch (Exception ex)
            {
                log.Error($"Failed to update transaction {transaction.TransactionNumber}", ex);
                transaction.Errors.Add(new Error("Update Error", ex.Message));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sets or clears the external document link of a split and keeps the HAS_EXTERNAL_LINK
        /// flags in step. A null DocumentLink changes nothing and returns true, while an empty
        /// string deletes the link. Versions below 24 are refused, and so is version 27 when the
        /// header object has no HAS_EXTERNAL_LINK field; both refusals only log a warning.
        /// </summary>
        public static bool SetDocumentLink(Sage50Company company, Transaction transaction, HeaderData oHeaderData, SplitData oSplitData, ILog log)
        {
            var result = true;

            if (transaction.DocumentLink != null)
            {
                if (company.MajorVersion < 24)
                {
                    log.Warning("DocumentLink can only be set in Sage version 24 and above");
                    result = false;
                }
                else if (company.MajorVersion == 27 && oHeaderData.Fields.LookupField("HAS_EXTERNAL_LINK") == null)
                {
                    log.Warning("DocumentLink can't be set in Sage version 27.0, please upgrade to 27.1 or above");
                    result = false;
                }
                else
                {
                    // The link is addressed by transaction number, so a non-integer
                    // TransactionNumber is reported as an error instead of throwing.
                    if (int.TryParse(transaction.TransactionNumber, out var tranNumber))
                    {
                        dynamic documentLink = company.Workspace.CreateObject("DocumentLink");
                        documentLink.Load(tranNumber);
                        bool linkExists = !string.IsNullOrEmpty(transaction.DocumentLink);
                        if (linkExists)
                        {
                            documentLink.DocumentLink = transaction.DocumentLink;
                        }
                        else
                        {
                            documentLink.Delete();
                        }
                        try
                        {
                            // Update can throw. Catching it means the flags below are only written
                            // once the link itself was saved.
                            documentLink.Update();
                        }
                        catch (Exception ex)
                        {
                            log.Error($"Failed to update DocumentLink for transaction {tranNumber}", ex);
                            transaction.Errors.Add(new Error("Update Error", ex.Message));
                            result = false;
                        }

                        if (result)
                        {
                            int hasExternalLink = linkExists ? 1 : 0;
                            // The split flag becomes 1 when a link was set and 0 when it was
                            // deleted.
                            oSplitData.Fields.SetField("HAS_EXTERNAL_LINK", hasExternalLink);
                            oSplitData.Write(oSplitData.RecordNumber);

                            // HAS_EXTERNAL_LINK is a new field on the batch data object in V27.1+ so we need to update that record
                            if (company.MajorVersion >= 27)
                            {
                                oHeaderData.Read(oSplitData.Fields.GetInt("HEADER_NUMBER"));
                                // Setting a link always sets the batch flag. Clearing one clears
                                // the batch flag directly only when the batch holds a single
                                // split.
                                if (linkExists || oHeaderData.Fields.GetInt("NO_OF_SPLIT") == 1) // simplest way to set the batch field is to go with split
                                {
                                    oHeaderData.Fields.SetField("HAS_EXTERNAL_LINK", hasExternalLink);
                                    oHeaderData.Write(oHeaderData.RecordNumber);
                                }
                                else // need to check to see if all other splits are false
                                {
                                    bool linkFound = false;
                                    // Otherwise the batch's splits are walked from FIRST_SPLIT
                                    // through NEXT_SPLIT until a number of 0 or less, stopping at
                                    // the first split still flagged. The batch flag is cleared
                                    // only if none is flagged; the current split was written
                                    // above, so it already reads as 0.
                                    int splitNumber = oHeaderData.Fields.GetInt("FIRST_SPLIT");
                                    SplitData tempSplit = (SplitData)company.Workspace.CreateObject("SplitData");
                                    while (splitNumber > 0) 
                                    {
                                        tempSplit.Read(splitNumber);
                                        if (tempSplit.Fields.GetInt("HAS_EXTERNAL_LINK") == 1)
                                        {
                                            linkFound = true;
                                            break;
                                        }
                                        splitNumber = tempSplit.Fields.GetInt("NEXT_SPLIT");
                                    }
                                    if (!linkFound)
                                    {
                                        oHeaderData.Fields.SetField("HAS_EXTERNAL_LINK", 0);
                                        oHeaderData.Write(oHeaderData.RecordNumber);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        var message = "Failed to set DocumentLink, the transaction number " + transaction.TransactionNumber + " is not valid";
                        log.Error(message);
                        transaction.Errors.Add(new Error("Update Error", message));
                        result = false;
                    }
                }
            }
            return result;
        }
    }
}
