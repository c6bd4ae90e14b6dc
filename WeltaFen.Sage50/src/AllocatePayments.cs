/*
 * Allocates unallocated receipts, payments and optionally credit notes against open invoices in a
 * Sage 50 sales or purchase ledger, then writes the allocated transactions to an XML file.
 * RunInternal parses the date range and loads four tables through the base class's Query, Filter,
 * Sort and ExecuteQuery: account balances, unallocated credit totals, credit-side headers and open
 * debit-side headers. For each credit header it runs ValidateAccount and then
 * AllocateHeaderTransaction. AllocateHeaderTransaction walks the split chains of both headers
 * through Sage Data Objects and posts allocations. Each query method assigns Query immediately
 * before ExecuteQuery, so those two calls must stay together.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Sage50.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using SageDataObject120;
using WSObject = SageDataObject120.WorkSpace;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// A workflow task whose settings are the public properties below. RunInternal is its entry
    /// point, and the private methods share state through the fields that RunInternal sets up.
    /// </summary>
    [Serializable]
    [Task("Allocate Payments", "Workflow")]
    [HelpLink("sage-50-uk/allocate-payments.html")]
    public class AllocatePayments : BaseOdbcSage50Task
    {
        /// <summary>
        /// Copied from RunInternal's arguments so that the query helpers can pass them to
        /// ExecuteQuery without extra parameters.
        /// </summary>
        private IProgress _progress;
        private ILog _log;
        /// <summary>
        /// Collects every allocated debit and every credit that ended with a successful allocation;
        /// it is serialized to OutputFile and its count becomes OutCount.
        /// </summary>
        private Company _company;
        /// <summary>
        /// Created once per run before the credit loop, because AllocateHeaderTransaction reads it
        /// to get the currency symbol used in log messages.
        /// </summary>
        private CurrencyData _currencies;
        /// <summary>
        /// Parsed from DateFromObject and DateToObject at the start of RunInternal; both
        /// transaction queries embed them, so they must be set before those queries are built.
        /// </summary>
        private DateTime _workingDateFrom;
        private DateTime _workingDateTo;

        #region Inputs
        /// <summary>
        /// When this value is empty, no file is written and the task returns an empty output
        /// object.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("THe XML file to output the allocations to")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Chooses the ledger table for balances and the type codes used in every transaction
        /// query.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Ledger Type")]
        [Description("Choose whether to allocate payments in the sales or purchase ledger")]
        public LedgerAccountType LedgerType { get; set; }

        /// <summary>
        /// When true, a credit with an empty INV_REF is never allocated, because
        /// AllocateHeaderTransaction skips its debit loop entirely.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Match Transaction Reference")]
        [Description("Set to true to only allocate payments to transactions with a matching reference")]
        public bool MatchTransactionReference { get; set; }

        /// <summary>
        /// When true, the credit's outstanding amount must equal the debit's outstanding amount to
        /// two decimal places.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Match Transaction Amount")]
        [Description("Set to true to only allocate payments to transactions with a matching amount")]
        public bool MatchTransactionAmount { get; set; }

        /// <summary>
        /// When false, a credit is skipped for any debit whose outstanding amount is smaller than
        /// the credit's own outstanding amount.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allow Partial Allocations")]
        [Description("Set to true to allow partial allocations")]
        public bool AllowPartialAllocations { get; set; }

        /// <summary>
        /// Adds the third credit type code to the credit-side query for the chosen ledger.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Automatically Allocate Credit Notes")]
        [Description("Set to true to allocate credit transactions")]
        public bool AutoAllocateCredits { get; set; }

        /// <summary>
        /// Held as text and parsed with DateTime.TryParse at run time; an unparsable value fails
        /// the whole run.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Date From")]
        [Description("Only transactions since this date will be allocated")]
        public QuaberiaObject DateFromObject { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Date To")]
        [Description("Only transactions up to this date will be allocated")]
        public QuaberiaObject DateToObject { get; set; }

        /// <summary>
        /// Hidden from the property grid; Upgrade reads it to fill DateFromObject from settings
        /// saved in the older form.
        /// </summary>
        [Browsable(false)]
        public DateTime DateFrom { get; set; }

        [Browsable(false)]
        public DateTime DateTo { get; set; }

        /// <summary>
        /// Drives both GetUnallocatedCredits and the third check in ValidateAccount; it also makes
        /// GetCustomers load the account list.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Skip Accounts with Unallocated Credits")]
        [Description("Skip accounts that have unallocated Discount and Credit transactions.")]
        public bool SkipAccountsWithUnallocatedCredits { get; set; }

        /// <summary>
        /// An account that is missing from the balance list is not rejected by this check.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Only Check Zero Balance Accounts")]
        [Description("Only check transactions on accounts that have a zero balance.")]
        public bool OnlyZeroBalanceAccounts { get; set; }
        #endregion

        /// <summary>
        /// The {0} slot takes an OR list of type tests; the parentheses keep that list grouped, so
        /// DELETED_FLAG = 0 applies to every type. For example, this gives "(TYPE = 'SA' OR TYPE =
        /// 'SR') AND DELETED_FLAG = 0".
        /// </summary>
        private string _transactionQuery = "SELECT HEADER_NUMBER, TRAN_NUMBER, CURRENCY, INV_REF, ACCOUNT_REF, NET_AMOUNT, TAX_AMOUNT, AMOUNT_PAID, FOREIGN_NET_AMOUNT, FOREIGN_TAX_AMOUNT, FOREIGN_AMOUNT_PAID, TYPE, DATE FROM AUDIT_HEADER WHERE ({0}) AND DELETED_FLAG = 0";

        #region Constructor
        /// <summary>
        /// Defaults: sales ledger, match both reference and amount, no partial allocations, skip
        /// accounts with unallocated credits, and a date range wide enough to include most data.
        /// </summary>
        public AllocatePayments()
        {
            Name = "Allocate Payments";

            // Setup QuaberiaObjects
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_50_allocate_payments.xml");
            LedgerType = LedgerAccountType.Sales;
            MatchTransactionReference = true;
            MatchTransactionAmount = true;
            AllowPartialAllocations = false;
            AutoAllocateCredits = false;
            DateFromObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, "01/01/1980");
            DateToObject = new QuaberiaObject(QuaberiaObjectType.StaticValue, "01/01/2099");
            SkipAccountsWithUnallocatedCredits = true;
            OnlyZeroBalanceAccounts = false;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns the file object when OutputFile is set, otherwise an empty QuaberiaObject.
        /// LastResult is Success when the loop finishes, even if individual transactions failed and
        /// were only logged.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject output = new QuaberiaObject();

            // These are stored before any helper runs, because GetCustomers and the other query
            // methods read them.
            _progress = progress;
            _log = log;

            // Create output object
            _company = new Company();

            // If the connection fails, nothing is queried, but the output file is still written
            // below with an empty transaction list.
            if (Connect())
            {
                try
                {
                    // DateFromObject is converted to its text and parsed with the current culture;
                    // the exception thrown here is caught below and sets LastResult to Fail.
                    if (!DateTime.TryParse(DateFromObject, out _workingDateFrom))
                    {
                        throw new Exception(string.Format("The value '{0}' for the Date From setting is not a valid date", DateFromObject));
                    }

                    if (!DateTime.TryParse(DateToObject, out _workingDateTo))
                    {
                        throw new Exception(string.Format("The value '{0}' for the Date To setting is not a valid date", DateToObject));
                    }

                    // Get data to use for validation
                    DataTable accounts = GetCustomers();
                    DataTable unallocatedCredits = GetUnallocatedCredits();

                    // Get transactions
                    DataTable creditHeaderTransactions = GetCreditHeaderTransactions();
                    // The credit and debit queries run only after both dates have parsed, because
                    // each one appends _workingDateFrom and _workingDateTo to its SQL.
                    DataTable debitHeaderTransactions = GetDebitHeaderTransactions();

                    _currencies = (CurrencyData)Company.Workspace.CreateObject("CurrencyData");

                    // Loop through credit transactions
                    float inputLength = creditHeaderTransactions.Rows.Count;
                    // inputLength above is a float, so the division for progress is not integer
                    // division, which would stay at 0 until the last row.
                    int inputCounter = 0;

                    // Credits are processed in the order ExecuteQuery returns them. An allocation
                    // changes the ledger through SDO, but debitHeaderTransactions is not reloaded,
                    // so later credits still see the amounts as they were at load time.
                    foreach (DataRow creditHeaderTransaction in creditHeaderTransactions.Rows)
                    {
                        // Allocate credit transactions
                        try
                        {
                            // A credit that fails validation is skipped silently here;
                            // ValidateAccount has already written the reason to the log.
                            if (ValidateAccount(accounts, creditHeaderTransaction, unallocatedCredits))
                            {
                                if (AllocateHeaderTransaction(creditHeaderTransaction, debitHeaderTransactions))
                                {
                                    // The credit itself is recorded after its debit allocations,
                                    // which AllocateHeaderTransaction has already added to
                                    // _company.
                                    _company.Transactions.Add(new Transaction
                                    {
                                        AccountReference = creditHeaderTransaction.GetString("ACCOUNT_REF"),
                                        Reference = creditHeaderTransaction.GetString("INV_REF"),
                                        TransactionDate = creditHeaderTransaction.GetNullableDateTime("DATE"),
                                        TransactionNumber = creditHeaderTransaction.GetString("TRAN_NUMBER"),
                                        NetAmount = creditHeaderTransaction.GetDouble("NET_AMOUNT"),
                                        TaxAmount = creditHeaderTransaction.GetDouble("TAX_AMOUNT"),
                                        TransactionType = TransactionHelper.GetTransactionType(creditHeaderTransaction.GetString("TYPE")),
                                    });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing credit is logged and the loop continues with the next
                            // credit instead of failing the run.
                            Parent.Log.Error("Failed to allocate transaction with reference " + creditHeaderTransaction.GetString("INV_REF"), ex);
                        }

                        // The post-increment uses the old counter value; with 4 credits the
                        // updates are 0, 25, 50 and 75, and progress.Complete below supplies the
                        // end.
                        progress.Update(Convert.ToInt32((inputCounter++ / inputLength) * 100));
                    }

                    // Success here means the loop finished; per-row failures are caught inside it
                    // and do not change this.
                    LastResult = ResultCode.Success;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    LastResult = ResultCode.Fail;
                }
            }
            else
            {
                LastResult = ResultCode.Fail;
            }

            // Write output file
            if (!string.IsNullOrEmpty(OutputFile))
            {
                // Reached after both success and failure, so the file holds whatever was collected
                // before the run stopped, possibly nothing.
                using (Stream outputFile = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    outputFile.Serialize(_company);
                }

                output = OutputFile.ToTaskReturnFile();
            }

            // Set output count
            OutCount = _company.Transactions.Count;

            // OutCount above counts entries in _company, which holds debit allocations plus
            // credits, not the number of credit rows processed.
            progress.Complete();

            return output;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns null unless one of the three account-level checks needs balances, so
        /// ValidateAccount must guard each use of the table by the same setting.
        /// </summary>
        private DataTable GetCustomers()
        {
            DataTable accounts = null;

            // Check whether we are skipping credits
            if (OnlyZeroBalanceAccounts || SkipAccountsWithUnallocatedCredits || Filter.IsNotNullOrEmpty())
            {
                // The table name is the only thing that changes between ledgers; both tables
                // provide ACCOUNT_REF and BALANCE.
                switch (LedgerType)
                {
                    case LedgerAccountType.Sales:
                        Query = string.Format("SELECT ACCOUNT_REF, BALANCE FROM {0}", "SALES_LEDGER");
                        break;
                    case LedgerAccountType.Purchase:
                        Query = string.Format("SELECT ACCOUNT_REF, BALANCE FROM {0}", "PURCHASE_LEDGER");
                        break;
                }

                // Unlike the other query methods, this call leaves the task's Filter and Sort
                // unchanged, and ValidateAccount treats the result as the accounts that passed the
                // Filter.
                accounts = ExecuteQuery(_progress, _log);
            }

            return accounts;
        }

        /// <summary>
        /// Returns one row per account with the summed GROSS_AMOUNT of its unpaid credit and
        /// discount splits for the ledger, or null when the skip setting is off.
        /// </summary>
        private DataTable GetUnallocatedCredits()
        {
            DataTable unallocatedCredits = null;

            // Check whether we are skipping accounts with unallocated credits
            if (SkipAccountsWithUnallocatedCredits)
            {
                switch (LedgerType)
                {
                    case LedgerAccountType.Sales:
                        // The two codes are the ledger's credit and discount types, matching the
                        // counterparts used for purchase below.
                        Query = string.Format("SELECT ACCOUNT_REF, SUM(GROSS_AMOUNT) AS AMOUNT FROM AUDIT_SPLIT WHERE ((TYPE = '{0}') OR (TYPE = '{1}')) AND (PAID_FLAG = 'N') GROUP BY ACCOUNT_REF", 
                            "SC", "SD");
                        break;
                    case LedgerAccountType.Purchase:
                        Query = string.Format("SELECT ACCOUNT_REF, SUM(GROSS_AMOUNT) AS AMOUNT FROM AUDIT_SPLIT WHERE ((TYPE = '{0}') OR (TYPE = '{1}')) AND (PAID_FLAG = 'N') GROUP BY ACCOUNT_REF", 
                            "PC", "PD");
                        break;
                }

                // Filter and Sort are blanked for this one ExecuteQuery call and put back
                // afterwards, so the user's account filter does not affect this aggregate.
                QuaberiaObject oldFilter = Filter;
                QuaberiaObject oldSort = Sort;

                Filter = new QuaberiaObject();
                Sort = new QuaberiaObject();

                unallocatedCredits = ExecuteQuery(_progress, _log);

                Filter = oldFilter;
                Sort = oldSort;
            }

            return unallocatedCredits;
        }

        /// <summary>
        /// Builds the credit-side query: the two payment type codes for the ledger, plus the
        /// credit-note code when AutoAllocateCredits is set, limited to the working date range.
        /// </summary>
        private DataTable GetCreditHeaderTransactions()
        {
            string typeWhere = string.Empty;

            switch (LedgerType)
            {
                case LedgerAccountType.Sales:
                    // The OR list goes inside the parentheses of _transactionQuery, so no extra
                    // grouping is needed here.
                    typeWhere = "TYPE = 'SA' OR TYPE = 'SR'";

                    if(AutoAllocateCredits)
                    {
                        typeWhere += " OR TYPE = 'SC'";
                    }

                    Query = string.Format(_transactionQuery, typeWhere);
                    break;

                case LedgerAccountType.Purchase:
                    typeWhere = "TYPE = 'PA' OR TYPE = 'PP'";

                    if(AutoAllocateCredits)
                    {
                        typeWhere += " OR TYPE = 'PC'";
                    }

                    Query = string.Format(_transactionQuery, typeWhere);
                    break;
            }

            // The range is inclusive at both ends, with dates written as yyyy-MM-dd text. An
            // unmatched LedgerType would leave Query unset, so only the two enum cases are
            // handled.
            Query += string.Format(" AND DATE >= '{0}' AND DATE <= '{1}'", _workingDateFrom.ToString("yyyy-MM-dd"), _workingDateTo.ToString("yyyy-MM-dd"));

            // Same save, blank and restore as in GetUnallocatedCredits, so every credit in range
            // is loaded whatever the account filter is.
            QuaberiaObject oldFilter = Filter;
            QuaberiaObject oldSort = Sort;

            Filter = new QuaberiaObject();
            Sort = new QuaberiaObject();

            DataTable creditHeaderTransactions = ExecuteQuery(_progress, _log);

            Filter = oldFilter;
            Sort = oldSort;

            return creditHeaderTransactions;
        }

        /// <summary>
        /// Loads the open debit-side headers, meaning invoices and the second debit type, that are
        /// candidates for allocation; only rows with PAID_FLAG 'N' inside the date range qualify.
        /// </summary>
        private DataTable GetDebitHeaderTransactions()
        {
            switch (LedgerType)
            {
                case LedgerAccountType.Sales:
                    Query = string.Format(_transactionQuery, "TYPE = 'SI' OR TYPE = 'SP'");
                    break;
                case LedgerAccountType.Purchase:
                    Query = string.Format(_transactionQuery, "TYPE = 'PI' OR TYPE = 'PR'");
                    break;
            }

            // Unlike the credit query, this one also requires PAID_FLAG = 'N', so fully paid
            // invoices never reach the allocation loop.
            Query += string.Format(" AND PAID_FLAG = 'N' AND DATE >= '{0}' AND DATE <= '{1}'", _workingDateFrom.ToString("yyyy-MM-dd"), _workingDateTo.ToString("yyyy-MM-dd"));

            QuaberiaObject oldFilter = Filter;
            QuaberiaObject oldSort = Sort;

            Filter = new QuaberiaObject();
            Sort = new QuaberiaObject();

            DataTable debitHeaderTransactions = ExecuteQuery(_progress, _log);

            Filter = oldFilter;
            Sort = oldSort;

            return debitHeaderTransactions;
        }

        /// <summary>
        /// Returns false when any enabled check rejects the credit's account. The checks are: the
        /// account was not found under the Filter, its balance is non-zero, or it has a non-zero
        /// unallocated credit total. All three run, so every failing reason is logged.
        /// </summary>
        private bool ValidateAccount(DataTable accounts, DataRow creditTransaction, DataTable unallocatedCredits)
        {
            bool valid = true;

            bool foundAccount = true;
            bool tidyBalance = true;
            bool hasCreditBalance = true;

            // Apostrophes are doubled so the reference can sit inside a quoted DataTable.Select
            // literal; for example, AB'C becomes AB''C.
            string accountReference = creditTransaction.GetString("ACCOUNT_REF").Replace("'", "''");
            int transactionNumber = creditTransaction.GetInt("TRAN_NUMBER");

            // Check whether the customer was found
            if (Filter.IsNotNullOrEmpty())
            {
                // accounts is non-null here, because GetCustomers loads it whenever Filter is
                // non-empty.
                if (accounts.Select(string.Format("ACCOUNT_REF = '{0}'", accountReference)).Length == 0)
                {
                    foundAccount = false;
                    _log.Warning(string.Format("{0} - Account not found: {1}", accountReference, transactionNumber));
                }
            }

            // Check whether the customer has a zero balance
            if (OnlyZeroBalanceAccounts)
            {
                if (accounts != null)
                {
                    // Only the first matching row is checked; an account with no row passes this
                    // check.
                    DataRow[] filteredAccounts = accounts.Select(string.Format("ACCOUNT_REF = '{0}'", accountReference));

                    if (filteredAccounts.Length > 0)
                    {
                        // Check whether the balance is 0
                        if (filteredAccounts[0].GetDouble("BALANCE") != 0)
                        {
                            tidyBalance = false;
                            _log.Debug(string.Format("{0} - Account balance is not zero: {1}", accountReference, transactionNumber));
                        }
                    }
                }
            }

            // Check whether the account has unallocated credits
            if (SkipAccountsWithUnallocatedCredits)
            {
                if (unallocatedCredits != null)
                {
                    // An account with no unpaid credit rows passes, because the grouped query
                    // returns no row for it.
                    DataRow[] filteredCreditAccounts = unallocatedCredits.Select(string.Format("ACCOUNT_REF = '{0}'", accountReference));

                    if (filteredCreditAccounts.Length > 0)
                    {
                        // Check whether the unallocated amount is 0
                        if (filteredCreditAccounts[0].GetDouble("AMOUNT") != 0)
                        {
                            hasCreditBalance = false;
                            _log.Debug(string.Format("{0} - Account has unallocated credits: {1}", accountReference, transactionNumber));
                        }
                    }
                }
            }

            // The flags start true, so a check that is disabled or finds no data never rejects the
            // account.
            if (!foundAccount || !tidyBalance || !hasCreditBalance)
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Returns the outcome of the last AllocatePayment call it made. It is false when no debit
        /// matched or every candidate was skipped, and also when a later attempt fails after an
        /// earlier one succeeded.
        /// </summary>
        private bool AllocateHeaderTransaction(DataRow creditHeaderTransaction, DataTable debitHeaderTransactions)
        {
            bool success = false;

            string accountReference = creditHeaderTransaction.GetString("ACCOUNT_REF");
            int headerNumber = creditHeaderTransaction.GetInt("HEADER_NUMBER");
            int transactionNumber = creditHeaderTransaction.GetInt("TRAN_NUMBER");
            string invoiceReference = creditHeaderTransaction.GetString("INV_REF");

            double netAmount = 0.0;
            double taxAmount = 0.0;
            double amountPaid = 0.0;

            int currency = creditHeaderTransaction.GetInt("CURRENCY");
            // The credit's currency decides which amount columns are read for the credit and also
            // for every debit and split compared with it.
            int baseCurrency = CurrencyHelper.GetBaseCurrency(Company.Workspace);

            if (currency == baseCurrency)
            {
                netAmount = Math.Abs(creditHeaderTransaction.GetDouble("NET_AMOUNT"));
                taxAmount = Math.Abs(creditHeaderTransaction.GetDouble("TAX_AMOUNT"));
                amountPaid = Math.Abs(creditHeaderTransaction.GetDouble("AMOUNT_PAID"));
            }
            else
            {
                netAmount = Math.Abs(creditHeaderTransaction.GetDouble("FOREIGN_NET_AMOUNT"));
                taxAmount = Math.Abs(creditHeaderTransaction.GetDouble("FOREIGN_TAX_AMOUNT"));
                amountPaid = Math.Abs(creditHeaderTransaction.GetDouble("FOREIGN_AMOUNT_PAID"));
            }

            // Each part is rounded to two places before subtracting, so float noise cannot break
            // the equality test used later. For example, net 50.10, tax 10.02 and paid 20.00 give
            // 40.12.
            double outstandingAmount = Math.Round(Math.Round(netAmount + taxAmount, 2) - Math.Round(amountPaid, 2), 2);

            // Get related debit transactions
            string filter = string.Format("ACCOUNT_REF = '{0}'", accountReference.Replace("'","''"));

            // With reference matching on, the candidate debits are narrowed to the same account
            // and INV_REF; otherwise any open debit on the account is a candidate.
            if (MatchTransactionReference && !string.IsNullOrEmpty(invoiceReference))
            {
                filter = string.Format("{0} AND INV_REF = '{1}'", filter, invoiceReference.Replace("'", "''"));
            }

            // The candidates are tried in the row order of debitHeaderTransactions, so earlier
            // rows get the credit first.
            DataRow[] debitTransactions = debitHeaderTransactions.Select(filter);

            // This is the same as !MatchTransactionReference || a non-empty reference: a credit
            // with a blank reference is never allocated while matching is on.
            if (!MatchTransactionReference || (MatchTransactionReference && !string.IsNullOrEmpty(invoiceReference)))
            {
                // Debit transactions should already be in allocation order
                foreach (DataRow debitHeaderTransaction in debitTransactions)
                {
                    int debitHeaderNumber = debitHeaderTransaction.GetInt("HEADER_NUMBER");
                    int debitTransactionNumber = debitHeaderTransaction.GetInt("TRAN_NUMBER");
                    string debitInvoiceRef = debitHeaderTransaction.GetString("INV_REF");

                    // string.Equals is ordinal and case-sensitive, so it also rejects rows that
                    // the Select filter may have let through with different letter case.
                    if (MatchTransactionReference && !string.Equals(invoiceReference, debitInvoiceRef))
                    {
                        _log.Debug(string.Format("{0} - Transaction reference does not match: {1}", accountReference, transactionNumber));
                    }
                    else
                    {
                        double debitNetAmount = 0.0;
                        double debitTaxAmount = 0.0;
                        double debitAmountPaid = 0.0;

                        // The debit's amounts are taken from base or foreign columns according to
                        // the credit's currency, not the debit's own.
                        if (currency == baseCurrency)
                        {
                            debitNetAmount = Math.Abs(debitHeaderTransaction.GetDouble("NET_AMOUNT"));
                            debitTaxAmount = Math.Abs(debitHeaderTransaction.GetDouble("TAX_AMOUNT"));
                            debitAmountPaid = Math.Abs(debitHeaderTransaction.GetDouble("AMOUNT_PAID"));
                        }
                        else
                        {
                            debitNetAmount = Math.Abs(debitHeaderTransaction.GetDouble("FOREIGN_NET_AMOUNT"));
                            debitTaxAmount = Math.Abs(debitHeaderTransaction.GetDouble("FOREIGN_TAX_AMOUNT"));
                            debitAmountPaid = Math.Abs(debitHeaderTransaction.GetDouble("FOREIGN_AMOUNT_PAID"));
                        }

                        // This is rounded in the same way as outstandingAmount. For example, a
                        // credit of 120.00 against an invoice with 120.00 outstanding passes the
                        // amount match, while 150.00 against 120.00 fails it.
                        double debitOutstanding = Math.Round(Math.Round(debitNetAmount + debitTaxAmount, 2) - Math.Round(debitAmountPaid, 2), 2);

                        // Check whether to allocate the amount
                        if (MatchTransactionAmount && !object.Equals(Math.Abs(outstandingAmount), debitOutstanding))
                        {
                            _log.Debug(string.Format("{0} - Transaction amount does not match: {1}", accountReference, transactionNumber));
                        }
                        else if (!AllowPartialAllocations && (outstandingAmount > debitOutstanding))
                        {
                            // This is reached only when the amount check passed or was off. For
                            // example, a credit of 150.00 against 120.00 outstanding is skipped
                            // unless partial allocation is allowed.
                            _log.Debug(string.Format("{0} - Skipping {1} {2}: Can't fully allocate the outstanding amount {3} from {4} {5} to this transaction", accountReference, debitHeaderTransaction.GetString("TYPE"), debitTransactionNumber, outstandingAmount, creditHeaderTransaction.GetString("TYPE"), transactionNumber));
                        }
                        else
                        {

                            #region Allocate credit transactions
                            // New SDO objects are created for each matched debit, so split reads
                            // for one debit do not carry over to the next.
                            TransactionPost post = (TransactionPost)Company.Workspace.CreateObject("TransactionPost");
                            HeaderData creditHeaderData = (HeaderData)Company.Workspace.CreateObject("HeaderData");
                            SplitData creditSplitData = (SplitData)Company.Workspace.CreateObject("SplitData");

                            HeaderData debitHeaderData = (HeaderData)Company.Workspace.CreateObject("HeaderData");
                            SplitData debitSplitData = (SplitData)Company.Workspace.CreateObject("SplitData");

                            TransactionPost headerPost = (TransactionPost)Company.Workspace.CreateObject("TransactionPost");

                            // Get credit header
                            creditHeaderData.Read(headerNumber);

                            // Get credit split
                            int creditSplit = creditHeaderData.Fields.GetInt("FIRST_SPLIT");

                            // Get currencies used later for logging messages
                            _currencies.Read(creditHeaderData.Fields.GetInt("CURRENCY") + 1);
                            // The symbol comes from the currency record read at the credit
                            // header's CURRENCY value plus one, and it is used only in the log
                            // line below.
                            string currencySymbol = _currencies.Fields.GetString("SYMBOL");

                            // Splits form a linked list from FIRST_SPLIT through NEXT_SPLIT, and 0
                            // ends it; NEXT_SPLIT must be read after all work on the current
                            // split.
                            while (creditSplit != 0)
                            {
                                // Process amount
                                creditSplitData.Read(creditSplit);

                                bool deletedFlag = creditSplitData.Fields.GetBool("DELETED_FLAG");

                                // Calculate amount to allocate
                                double creditNetAmount = 0;
                                double creditTaxAmount = 0;
                                double creditAmountPaid = 0;

                                if (currency == baseCurrency)
                                {
                                    creditNetAmount = creditSplitData.Fields.GetDouble("NET_AMOUNT");
                                    creditTaxAmount = creditSplitData.Fields.GetDouble("TAX_AMOUNT");
                                    creditAmountPaid = creditSplitData.Fields.GetDouble("AMOUNT_PAID");
                                }
                                else
                                {
                                    creditNetAmount = creditSplitData.Fields.GetDouble("FOREIGN_NET_AMOUNT");
                                    creditTaxAmount = creditSplitData.Fields.GetDouble("FOREIGN_TAX_AMOUNT");
                                    creditAmountPaid = creditSplitData.Fields.GetDouble("FOREIGN_AMOUNT_PAID");
                                }

                                // Per-split amounts are used as stored, without Math.Abs, so the
                                // inner loop runs only when this difference is positive.
                                double amountRemaining = creditNetAmount + creditTaxAmount - creditAmountPaid;

                                bool fullyAllocated = amountRemaining == 0.0;

                                // Deleted splits and splits whose remaining amount is exactly zero
                                // are passed over, but the chain still advances to NEXT_SPLIT.
                                if (!deletedFlag && !fullyAllocated)
                                {
                                    // Process amount
                                    debitHeaderData.Read(debitHeaderNumber);

                                    // Get debit split
                                    int debitSplit = debitHeaderData.Fields.GetInt("FIRST_SPLIT");

                                    bool continueAllocating = true;

                                    // The loop stops when the credit split is used up, the debit
                                    // chain ends or continueAllocating is cleared.
                                    while (amountRemaining > 0 && debitSplit != 0 && continueAllocating)
                                    {
                                        debitSplitData.Read(debitSplit);

                                        bool debitDeletedFlag = debitSplitData.Fields.GetBool("DELETED_FLAG");

                                        // Calculate amount to allocate
                                        double debitSplitNetAmount = 0;
                                        double debitSplitTaxAmount = 0;
                                        double debitSplitAmountPaid = 0;

                                        if (currency == baseCurrency)
                                        {
                                            debitSplitNetAmount = debitSplitData.Fields.GetDouble("NET_AMOUNT");
                                            debitSplitTaxAmount = debitSplitData.Fields.GetDouble("TAX_AMOUNT");
                                            debitSplitAmountPaid = debitSplitData.Fields.GetDouble("AMOUNT_PAID");
                                        }
                                        else
                                        {
                                            debitSplitNetAmount = debitSplitData.Fields.GetDouble("FOREIGN_NET_AMOUNT");
                                            debitSplitTaxAmount = debitSplitData.Fields.GetDouble("FOREIGN_TAX_AMOUNT");
                                            debitSplitAmountPaid = debitSplitData.Fields.GetDouble("FOREIGN_AMOUNT_PAID");
                                        }

                                        double debitSplitAmountRemaining = debitSplitNetAmount + debitSplitTaxAmount - debitSplitAmountPaid;

                                        fullyAllocated = debitSplitAmountRemaining == 0.0;

                                        // Check whether to allocate the amount
                                        if (!debitDeletedFlag && !fullyAllocated)
                                        {
                                            // Both amounts are rounded to pennies before
                                            // allocation, so the helper sees two-decimal values.
                                            amountRemaining = Math.Round(amountRemaining, 2);
                                            debitSplitAmountRemaining = Math.Round(debitSplitAmountRemaining, 2);

                                            // This caps the figure shown in the log at what the
                                            // credit can still give; it does not change what is
                                            // passed to the helper.
                                            if (debitSplitAmountRemaining > amountRemaining)
                                            {
                                                debitSplitAmountRemaining = Math.Round(amountRemaining, 2);
                                            }

                                            double alreadyAllocated = 0.0;
                                            // amountRemaining is passed by reference so the helper
                                            // can return what is left of the credit split, and
                                            // alreadyAllocated comes back for the output record.
                                            TransactionAllocationResult allocateResult = TransactionHelper.AllocatePayment(Company.Engine, Company.Workspace, headerPost, debitHeaderData, debitSplitData, debitSplit, creditSplit, ref amountRemaining, Company.MajorVersion, out alreadyAllocated, false);

                                            // This overwrites the earlier result each time, which
                                            // is why the method returns the outcome of the last
                                            // attempt.
                                            success = allocateResult.Result == TransactionAllocationResultEnum.SuccessfullyAllocated;

                                            if (success)
                                            {
                                                // Check whether the debit has now been allocated fully
                                                string fullStop = "*";

                                                // The split is read again after allocation to see
                                                // its new paid state. Its base NET_AMOUNT,
                                                // TAX_AMOUNT and AMOUNT_PAID fields decide the log
                                                // suffix: empty when settled, "p" when partly paid,
                                                // "*" otherwise.
                                                debitSplitData.Read(debitSplit);

                                                double fullAmount = debitSplitData.Fields.GetDouble("NET_AMOUNT") + debitSplitData.Fields.GetDouble("TAX_AMOUNT");
                                                double paidAmount = debitSplitData.Fields.GetDouble("AMOUNT_PAID");

                                                if (Math.Round(fullAmount, 2) - Math.Round(paidAmount, 2) == 0)
                                                {
                                                    fullStop = string.Empty;
                                                }
                                                else if (paidAmount > 0)
                                                {
                                                    fullStop = "p";
                                                }

                                                _log.Info(string.Format("{0} - Allocated {1}{2} from {3}{4} to {5}{6} {7}", accountReference, currencySymbol, Math.Round(debitSplitAmountRemaining, 2), GetTransactionType(creditHeaderData.Fields.GetString("TYPE")), creditSplit, GetTransactionType(debitHeaderData.Fields.GetString("TYPE")), debitSplit, fullStop));

                                                // NetAmount and TaxAmount are the debit header's
                                                // absolute figures, while TransactionType comes from
                                                // the split's numeric TYPE.
                                                _company.Transactions.Add(new Transaction
                                                {
                                                    AccountReference = accountReference,
                                                    Reference = debitInvoiceRef,
                                                    TransactionDate = debitHeaderData.Fields.GetNullableDateTime("DATE"),
                                                    TransactionNumber = debitTransactionNumber.ToString(),
                                                    NetAmount = debitNetAmount,
                                                    TaxAmount = debitTaxAmount,
                                                    TransactionType = (TransactionType)debitSplitData.Fields.GetInt("TYPE"),
                                                    OutstandingAmount = debitNetAmount + debitTaxAmount - alreadyAllocated
                                                });
                                            }
                                            else if (allocateResult.Result == TransactionAllocationResultEnum.FailedToAllocate)
                                            {
                                                // Results other than success or FailedToAllocate are
                                                // neither logged nor recorded.
                                                _log.Error(allocateResult.Message);
                                            }

                                            // Check for remaining amount
                                            if (amountRemaining <= 0)
                                            {
                                                continueAllocating = false;
                                            }
                                        }

                                        // The next debit split is taken whether or not this one
                                        // was allocated, so skipped splits do not stop the walk.
                                        debitSplit = debitSplitData.Fields.GetInt("NEXT_SPLIT");
                                    }
                                }

                                // The next split is read from creditSplitData, which the inner
                                // loop never reloads, so this still follows the credit chain.
                                creditSplit = creditSplitData.Fields.GetInt("NEXT_SPLIT");
                            }
                            #endregion
                        }
                    }
                }
            }

            // This is false when no allocation was attempted, and RunInternal then does not record
            // the credit.
            return success;
        }

        /// <summary>
        /// Maps the numeric TYPE text from a header record to a two-letter code followed by a space
        /// for log messages, for example "4" to "SA "; unknown values give an empty string.
        /// </summary>
        private string GetTransactionType(string type)
        {
            string typeCode = string.Empty;

            switch (type)
            {
                case "1":
                    typeCode = "SI ";
                    break;
                case "2":
                    typeCode = "SC ";
                    break;
                case "3":
                    typeCode = "SR ";
                    break;
                case "4":
                    typeCode = "SA ";
                    break;
                case "5":
                    typeCode = "SD ";
                    break;
                case "24":
                    typeCode = "SP ";
                    break;
                case "6":
                    typeCode = "PI ";
                    break;
                case "7":
                    typeCode = "PC ";
                    break;
                case "8":
                    typeCode = "PP ";
                    break;
                case "9":
                    typeCode = "PA ";
                    break;
                case "10":
                    typeCode = "PD ";
                    break;
                case "25":
                    typeCode = "PR ";
                    break;
            }

            return typeCode;
        }
        #endregion

        /// <summary>
        /// Settings saved before 2.12.0 held the dates in DateFrom and DateTo. They are copied into
        /// the string-based QuaberiaObject settings that are used now.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            // ShouldUpgrade decides from the stored version whether these settings still need the
            // move to the text-based date objects.
            Version version2120 = new Version("2.12.0");

            if (ShouldUpgrade(serializedVersion, version2120))
            {
                // DateTime.ToString() uses the current culture, and RunInternal later parses the
                // text back with DateTime.TryParse under the culture in effect at run time.
                DateFromObject = DateFrom.ToString();
                DateToObject = DateTo.ToString();

                serializedVersion = version2120;
            }
        }

    }
}
