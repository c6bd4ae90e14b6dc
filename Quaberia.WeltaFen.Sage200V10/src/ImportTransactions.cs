/*
 * Imports a company's transactions into Sage 200 in two passes over groups of transactions,
 * posting each group as one Sage document. The first pass validates every transaction and then its
 * group, and moves whole failing groups from InputCompany to FailCompany. The second pass picks a
 * TransactionHelper posting method by the group's transaction type and copies each group to
 * SuccessCompany or FailCompany depending on the result. Import settings are copied onto
 * TransactionHelper before either pass. Progress runs from 0 to 50 during validation and from 50
 * to 100 during posting, and OutCount and ErrorCount are read from the collection sizes at the
 * end, even after an exception.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using System.Linq;
    using WeltaFen.Objects;
    using WeltaFen.Sage200V10.Helpers;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;


    /// <summary>
    /// The five bool settings below are described to property editors by the System.ComponentModel
    /// attributes and are read once at the start of each run.
    /// </summary>
    [Serializable]
    [Task("Import Transactions", "Workflow")]
    [HelpLink("sage-200/import-transactions.html")]
    public class ImportTransactions : BaseImportTask<Transaction>
    {
        /// <summary>
        /// Copied to TransactionHelper.AllocateTransactions at the start of each run; it defaults
        /// to false because the constructor leaves it unset.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Allocate Transactions")]
        [System.ComponentModel.Description("Do you want to allocate transactions during import.")]
        public bool AllocateTransactions
        {
            get;
            set;
        }

        /// <summary>
        /// Copied to TransactionHelper.AutoAllocate at the start of each run; it defaults to false
        /// because the constructor leaves it unset.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Auto Allocate")]
        [System.ComponentModel.Description("Do you want to use Sage 200 automatic allocations.")]
        public bool AutoAllocate
        {
            get;
            set;
        }

        /// <summary>
        /// Shown under the display name Check References and copied to
        /// TransactionHelper.LogWarnings at the start of each run; the constructor defaults it to
        /// true.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Check References")]
        [System.ComponentModel.Description("Prevents transactions being imported where a transaction with the same Type and Reference already exists in Sage.")]
        public bool LogWarnings
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to TransactionHelper.ValidateTransaction for every transaction in the validation
        /// pass; the constructor defaults it to true.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Prevent Duplicates")]
        [System.ComponentModel.Description("Prevents transactions with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates
        {
            get;
            set;
        }

        /// <summary>
        /// Decides whether TransactionHelper.UserName receives the active Sage login's user name or
        /// an empty string; the constructor defaults it to true.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Allocate As Current User")]
        [System.ComponentModel.Description("Restrict the allocation routine to only allocate against transactions created by the current user.")]
        public bool AllocateAsCurrentUser
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the display name and turns on AllocateAsCurrentUser, LogWarnings and
        /// PreventDuplicates; the two allocation flags stay false.
        /// </summary>
        public ImportTransactions() : base("transactions")
        {
            Name = "Import Transactions";
            AllocateAsCurrentUser = true;
            LogWarnings = true;
            PreventDuplicates = true;
        }
        /// <summary>
        /// An exception from either pass stops processing of the remaining groups, is logged, and
        /// sets LastResult to Fail; groups already posted stay in SuccessCompany.
        /// </summary>
        protected override void RunSageImportInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // totalCount is a float so the progress ratios below are divided in floating point
                // instead of truncating to zero. InCount records the input size before any groups
                // are removed.
                float totalCount = InCount = InputCompany.Transactions.Count;
                int itemCount = 0;
                int errorCount = 0;

                TransactionHelper.AutoAllocate = AutoAllocate;
                TransactionHelper.AllocateTransactions = AllocateTransactions;
                TransactionHelper.LogWarnings = LogWarnings;
                // These settings are assigned on the TransactionHelper type itself, so they are
                // shared state, set here before the first helper call of the run.
                TransactionHelper.UserName = AllocateAsCurrentUser ? Sage.Accounting.Security.LoginCoordinator.ActiveUserLogin.UserName : string.Empty;

                // Remove failed transactions
                foreach (var transactionGroup in InputCompany.Transactions.Groups)
                {
                    // One failing transaction marks the whole group invalid, but the loop still
                    // checks every member and counts each one for progress.
                    bool validGroup = true;
                    foreach (var transaction in transactionGroup)
                    {
                        // Check if already been imported
                        if (!TransactionHelper.ValidateTransaction(transaction, Company.MMSApp, Parent.Id, PreventDuplicates, log))
                        {
                            validGroup = false;
                        }

                        // errorCount counts checked transactions, not errors. With 40
                        // transactions, after the 10th the bar is set to Convert.ToInt32(10 / 40f
                        // * 50) = Convert.ToInt32(12.5), which rounds to the even value 12.
                        errorCount++;
                        progress.Update(Convert.ToInt32((errorCount / totalCount) * 50));
                    }

                    // Check if group has enough information to create
                    if (validGroup)
                    {
                        // The group-level check runs only when every member passed, so
                        // ValidateTransactionGroup is never called for a group already found
                        // invalid.
                        validGroup = TransactionHelper.ValidateTransactionGroup(transactionGroup);
                    }

                    // If invalid then remove from import collection and move to fail.
                    if (!validGroup)
                    {
                        // Every member of an invalid group is moved, including members that passed
                        // on their own, so a group is never posted partially; only the first error
                        // of each transaction is logged.
                        foreach (var transaction in transactionGroup)
                        {
                            if (transaction.Errors.Count > 0)
                            {
                                log.Error($"Error importing transaction {transaction.Id} - {transaction.Errors[0].Description}");
                            }

                            FailCompany.Transactions.Add(transaction);
                            InputCompany.Transactions.Remove(transaction);
                        }
                    }
                }

                // The posting pass advances per group, so the progress denominator changes from
                // transactions to the groups left after removal.
                totalCount = InputCompany.Transactions.Groups.Count;

                bool postTransaction;

                foreach (var transactionGroup in InputCompany.Transactions.Groups)
                {
                    // The group's type selects the posting method. Sales and purchase methods also
                    // receive Parent.Id, nominal methods do not, and project methods receive
                    // neither Company.MMSApp nor Parent.Id.
                    var transactionType = transactionGroup.GetTransactionType();
                    // Reset for each group, so a type the switch does not handle leaves it false
                    // and sends the group to FailCompany.
                    postTransaction = false;
                    // Logs the first transaction's Id, or its Reference when the Id is null or
                    // empty.
                    log.Info($"Processing Transaction: {(!String.IsNullOrEmpty(transactionGroup.First().Id) ? transactionGroup.First().Id : transactionGroup.First().Reference)}");

                    // Each posting method returns the Sage transaction number through this out
                    // value, which is used below for the external id mapping and for trading
                    // post-processing.
                    long transactionNumber = 0;
                    switch (transactionType)
                    {
                        case TransactionType.SalesInvoice:
                            postTransaction = TransactionHelper.PostSalesInvoice(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.SalesCredit:
                            postTransaction = TransactionHelper.PostSalesCredit(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.SalesReceipt:
                            postTransaction = TransactionHelper.PostSalesReceipt(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.SalesPayment:
                            postTransaction = TransactionHelper.PostSalesPayment(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.PurchaseInvoice:
                            postTransaction = TransactionHelper.PostPurchaseInvoice(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.PurchaseCredit:
                            postTransaction = TransactionHelper.PostPurchaseCredit(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.PurchaseReceipt:
                            postTransaction = TransactionHelper.PostPurchaseReceipt(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.PurchasePayment:
                            postTransaction = TransactionHelper.PostPurchasePayment(Company.MMSApp, transactionGroup, log, Parent.Id, out transactionNumber);
                            break;

                        case TransactionType.NominalReceipt:
                            postTransaction = TransactionHelper.PostNominalReceipt(Company.MMSApp, transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.NominalPayment:
                            postTransaction = TransactionHelper.PostNominalPayment(Company.MMSApp, transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.NominalReceiptNoVat:
                            postTransaction = TransactionHelper.PostNominalNonTaxableReceipt(Company.MMSApp, transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.NominalPaymentNoVat:
                            postTransaction = TransactionHelper.PostNominalNonTaxablePayment(Company.MMSApp, transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.NominalCreditor:
                        // Creditor and debtor groups share the nominal journal posting path.
                        case TransactionType.NominalDebtor:
                            postTransaction = TransactionHelper.PostNominalJournal(Company.MMSApp, transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.ProjectCostOpeningBalance:
                            postTransaction = TransactionHelper.PostProjectCostOpeningBalance(transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.ProjectRevenueOpeningBalance:
                            postTransaction = TransactionHelper.PostProjectRevenueOpeningBalance(transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.ProjectCostAdjustment:
                            postTransaction = TransactionHelper.PostProjectCostAdjustment(transactionGroup, log, out transactionNumber);
                            break;

                        case TransactionType.ProjectRevenueAdjustment:
                            postTransaction = TransactionHelper.PostProjectRevenueAdjustment(transactionGroup, log, out transactionNumber);
                            break;
                    }

                    // Post-processing branches on the first member's TransactionType rather than
                    // on the transactionType value the switch used.
                    if (postTransaction)
                    {
                        // Post processing
                        if (transactionGroup.First().TransactionType != TransactionType.ProjectCostOpeningBalance &&
                            transactionGroup.First().TransactionType != TransactionType.ProjectRevenueOpeningBalance)
                        {
                            // Project opening balances skip this step. For every other type, each
                            // member gets the Sage number as text and is upserted in RunTime.Truth
                            // with its own Id and that number under Parent.Id.
                            foreach (var transaction in transactionGroup)
                            {
                                // Concatenating with an empty string turns the long into its
                                // decimal text, so 1042 becomes "1042".
                                transaction.TransactionNumber = transactionNumber + "";
                                RunTime.Truth.UpsertWithExternalId(transaction, transaction.Id, transaction.TransactionNumber, Parent.Id);
                            }
                        }

                        if (TransactionHelper.IsSales(transactionGroup.First().TransactionType) || TransactionHelper.IsPurchase(transactionGroup.First().TransactionType))
                        {
                            // The entries object comes from the sales ledger factory for sales
                            // types and from the purchase ledger factory otherwise, and both kinds
                            // go through one shared post-processing call.
                            Sage.Accounting.TradeLedger.PostedTradingAccountEntries postedTradingAccount;
                            if (TransactionHelper.IsSales(transactionGroup.First().TransactionType))
                                postedTradingAccount = Sage.Accounting.SalesLedger.PostedSalesAccountEntriesFactory.Factory.CreateNew();
                            else
                                postedTradingAccount = Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntriesFactory.Factory.CreateNew();

                            TransactionHelper.PostProcessTradingTransaction(postedTradingAccount, transactionNumber, transactionGroup, log);
                        }

                        // SetTransactions copies the group into the target collection; the group
                        // also stays in InputCompany.
                        SetTransactions(SuccessCompany.Transactions, transactionGroup);
                    }
                    else
                    {
                        SetTransactions(FailCompany.Transactions, transactionGroup);
                    }

                    itemCount++;
                    // Progress in this pass runs from 50 to 100. After 3 of 4 groups it is 50 +
                    // Convert.ToInt32(3 / 4f * 50) = 50 + 38 = 88, because 37.5 rounds to the even
                    // 38.
                    progress.Update(50 + Convert.ToInt32((itemCount / totalCount) * 50));
                }

                // Reaching this line means the loop finished; individual groups may still have
                // failed.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // These counts are set after the try block, so they are filled in even when an
            // exception ended the run early.
            OutCount = SuccessCompany.Transactions.Count;
            ErrorCount = FailCompany.Transactions.Count;
        }

        /// <summary>
        /// Adds each transaction of the group to the given collection in order, without removing it
        /// from any other collection.
        /// </summary>
        void SetTransactions(WeltaFen.Objects.TransactionCollection transactionList, System.Collections.Generic.List<Transaction> transactionGroup)
        {
            foreach (var transaction in transactionGroup)
            {
                transactionList.Add(transaction);
            }
        }
    }
}
