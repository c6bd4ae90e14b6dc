/*
 * Imports a company's transactions into Sage 200 in two passes and sorts each group of
 * transactions into a success or failure collection. The first pass validates every transaction
 * and then each whole group, moving failed groups from InputCompany to FailCompany and driving
 * progress from 0 to 50. The second pass posts each remaining group through the TransactionHelper
 * method matching its type, records the resulting Sage transaction number against every
 * transaction, runs trading post-processing for sales and purchase groups, and drives progress
 * from 50 to 100. The task's settings are copied into static TransactionHelper properties before
 * either pass, so every helper call in the run sees them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Design;
using WeltaFen.Objects;
using WeltaFen.Sage200V8.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using TaskCategories = Quaberia.Core.Consts.TaskType;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V8
{
    /// <summary>
    /// Workflow task whose public boolean properties are grouped under "Import Settings" in the
    /// property grid; each one is copied into TransactionHelper or passed to validation at the
    /// start of a run.
    /// </summary>
    [Serializable]
    [TaskAttribute("Import Transactions", TaskCategories.Workflow)]
    [HelpLinkAttribute("sage-200/import-transactions.html")]
    public class ImportTransactions : BaseImportTask<Transaction>
    {
        /// <summary>
        /// Copied into TransactionHelper.AllocateTransactions at the start of each run; left at the
        /// bool default of false by the constructor.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Allocate Transactions")]
        [Description("Do you want to allocate transactions during import.")]
        public bool AllocateTransactions { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Allocate")]
        [Description("Do you want to use Sage 200 automatic allocations.")]
        public bool AutoAllocate { get; set; }

        /// <summary>
        /// Shown as "Check References" but stored as LogWarnings, and its value goes to
        /// TransactionHelper.LogWarnings; defaults to true.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Check References")]
        [Description("Prevents transactions being imported where a transaction with the same Type and Reference already exists in Sage.")]
        public bool LogWarnings { get; set; }

        /// <summary>
        /// Passed with the parent Id to each ValidateTransaction call during the first pass;
        /// defaults to true.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevents transactions with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// When true the active Sage login's user name goes to TransactionHelper.UserName,
        /// otherwise an empty string is used; defaults to true.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Allocate As Current User")]
        [Description("Restrict the allocation routine to only allocate against transactions created by the current user.")]
        public bool AllocateAsCurrentUser { get; set; }

        /// <summary>
        /// Turns on current-user allocation, reference checking and duplicate prevention by
        /// default, while both allocation switches stay false until set.
        /// </summary>
        public ImportTransactions()
            : base("transactions")
        {
            Name = "Import Transactions";
            AllocateAsCurrentUser = true;
            LogWarnings = true;
            PreventDuplicates = true;
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            try
            {
                float totalCount;
                // totalCount is a float so pass / totalCount divides as floating point; with 200
                // transactions, pass 100 gives 0.5 * 50 = 25 percent.
                totalCount = InCount = InputCompany.Transactions.Count;
                var current = 0;
                var pass = 0;

                // These static settings must be assigned before validation and posting, because
                // the helper reads them during those calls rather than taking them as arguments.
                TransactionHelper.AutoAllocate = AutoAllocate;
                TransactionHelper.AllocateTransactions = AllocateTransactions;
                TransactionHelper.LogWarnings = LogWarnings;
                TransactionHelper.UserName = AllocateAsCurrentUser ? Sage.Accounting.Security.LoginCoordinator.ActiveUserLogin.UserName : string.Empty;

                // Pre validation
                foreach (var transactionGroup in InputCompany.Transactions.Groups)
                {
                    var isValid = true;
                    // Every transaction in the group is validated even after one fails, so each
                    // one collects its own errors before the group is judged.
                    foreach (var transaction in transactionGroup)
                    {
                        if (!TransactionHelper.ValidateTransaction(transaction, Company.MMSApp, this.Parent.Id, PreventDuplicates, log))
                        {
                            isValid = false;
                        }
                        pass++;
                        progress.Update(Convert.ToInt32((pass / totalCount) * 50));
                    }

                    // The group-level check runs only when all of its transactions passed
                    // individually.
                    if (isValid)
                    {
                        isValid = TransactionHelper.ValidateTransactionGroup(transactionGroup);
                    }

                    // A failed group is moved in full: each transaction goes to FailCompany and
                    // out of InputCompany, so the posting pass does not see it; only the first
                    // error of each transaction is logged.
                    if (!isValid)
                    {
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

                // The second half of the progress bar counts the groups that survived validation,
                // not transactions; with 4 groups, the first finished group reports 50 +
                // Convert.ToInt32(12.5), which rounds to even and gives 62.
                totalCount = InputCompany.Transactions.Groups.Count;
                bool success = false;
                foreach (var transactionGroup in InputCompany.Transactions.Groups)
                {
                    var transactionType = transactionGroup.GetTransactionType();
                    success = false;
                    
                    // The log line names the group by its first transaction's Id, or by its
                    // Reference when the Id is null or empty.
                    log.Info($"Processing Transaction: {(!string.IsNullOrEmpty(transactionGroup.First().Id) ? transactionGroup.First().Id : transactionGroup.First().Reference)}");

                    long transactionNo = 0L;
                    // Each case posts the whole group and returns the Sage transaction number
                    // through transactionNo; a type with no case leaves success false and the
                    // group is treated as failed. Nominal and project postings take no parent Id.
                    switch (transactionType)
                    {
                        case TransactionType.SalesInvoice:
                            success = TransactionHelper.PostSalesInvoice(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.SalesCredit:
                            success = TransactionHelper.PostSalesCredit(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.SalesReceipt:
                            success = TransactionHelper.PostSalesReceipt(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.SalesPayment:
                            success = TransactionHelper.PostSalesPayment(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.PurchaseInvoice:
                            success = TransactionHelper.PostPurchaseInvoice(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.PurchaseCredit:
                            success = TransactionHelper.PostPurchaseCredit(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.PurchaseReceipt:
                            success = TransactionHelper.PostPurchaseReceipt(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.PurchasePayment:
                            success = TransactionHelper.PostPurchasePayment(Company.MMSApp, transactionGroup, log, this.Parent.Id, out transactionNo);
                            break;
                        case TransactionType.NominalReceipt:
                            success = TransactionHelper.PostNominalReceipt(Company.MMSApp, transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.NominalPayment:
                            success = TransactionHelper.PostNominalPayment(Company.MMSApp, transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.NominalReceiptNoVat:
                            success = TransactionHelper.PostNominalNonTaxableReceipt(Company.MMSApp, transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.NominalPaymentNoVat:
                            success = TransactionHelper.PostNominalNonTaxablePayment(Company.MMSApp, transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.NominalCreditor:
                        case TransactionType.NominalDebtor:
                            success = TransactionHelper.PostNominalJournal(Company.MMSApp, transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.ProjectCostOpeningBalance:
                            success = TransactionHelper.PostProjectCostOpeningBalance(transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.ProjectRevenueOpeningBalance:
                            success = TransactionHelper.PostProjectRevenueOpeningBalance(transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.ProjectCostAdjustment:
                            success = TransactionHelper.PostProjectCostAdjustment(transactionGroup, log, out transactionNo);
                            break;
                        case TransactionType.ProjectRevenueAdjustment:
                            success = TransactionHelper.PostProjectRevenueAdjustment(transactionGroup, log, out transactionNo);
                            break;
                    }

                    if (success)
                    {
                        // Project opening balances are excluded from numbering, so their
                        // transactions get no TransactionNumber and no external-id mapping.
                        if (transactionGroup.First().TransactionType != TransactionType.ProjectCostOpeningBalance &&
                            transactionGroup.First().TransactionType != TransactionType.ProjectRevenueOpeningBalance)
                        {
                            foreach (var transaction in transactionGroup)
                            {
                                transaction.TransactionNumber = transactionNo.ToString();
                                // Stores the mapping from the transaction's own Id to the Sage
                                // number under the parent Id; every transaction in the group
                                // shares the same number.
                                Truth.UpsertWithExternalId(transaction, transaction.Id, transaction.TransactionNumber, this.Parent.Id);
                            }
                        }
                        // Only sales and purchase groups get trading-ledger post-processing; the
                        // entries object comes from the purchase factory when the type is not
                        // sales, which here means it is a purchase type.
                        if (TransactionHelper.IsSales(transactionGroup.First().TransactionType) || TransactionHelper.IsPurchase(transactionGroup.First().TransactionType))
                        {
                            Sage.Accounting.TradeLedger.PostedTradingAccountEntries postingEntries;

                            if (!TransactionHelper.IsSales(transactionGroup.First().TransactionType))
                            {
                                postingEntries = Sage.Accounting.PurchaseLedger.PostedPurchaseAccountEntriesFactory.Factory.CreateNew();
                            }
                            else
                            {
                                postingEntries = Sage.Accounting.SalesLedger.PostedSalesAccountEntriesFactory.Factory.CreateNew();
                            }

                            TransactionHelper.PostProcessTradingTransaction(postingEntries, transactionNo, transactionGroup, log);
                        }

                        // Posted groups are copied into SuccessCompany and failed ones into
                        // FailCompany; neither is removed from InputCompany.
                        this.SetTransactions(this.SuccessCompany.Transactions, transactionGroup);
                    }
                    else
                    {
                        this.SetTransactions(this.FailCompany.Transactions, transactionGroup);
                    }
                    current++;
                    progress.Update(50 + Convert.ToInt32((current / totalCount) * 50));
                }
                LastResult = ResultCode.Success;
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }
            // Counts are taken after both the normal and the exception path, so they reflect
            // whatever reached each collection before the run stopped.
            OutCount = SuccessCompany.Transactions.Count;
            ErrorCount = FailCompany.Transactions.Count;
        }

        /// <summary>
        /// Appends each transaction of the group to the target collection in order.
        /// </summary>
        private void SetTransactions(TransactionCollection transactionList, List<Transaction> transactionGroup)
        {
            foreach (var transaction in transactionGroup)
            {
                transactionList.Add(transaction);
            }
        }
    }
}
