/*
 * Imports a batch of transactions into a Sage 50 company in three passes. The first pass fills in
 * blank account references. The second vets each group of consecutive transactions as a unit and
 * can add a balancing journal line. The third posts the vetted transactions through
 * TransactionPost objects, one post per group, with updates and bank transfers handled on their
 * own. Results are recorded in the shared success and failure collections and the Truth store.
 * When auto allocation is on, the posting numbers stored during posting drive a final pass that
 * matches payments to transactions by reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Editors;
using static Quaberia.Core.RunTime;
using WeltaFen.Sage50.Objects;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Database.SqlBuilder;
using SageDataObject120;
using WeltaFen.Sage50.OptionProviders;
using System.Linq;
using Quaberia.Sage.Sage50.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Import Transactions", "Workflow")]
    [HelpLink("sage-50-uk/import-transactions.html")]
    public class ImportTransactions : BaseImportTask<Transaction>
    {
        /// <summary>
        /// Keyed by Sage posting number and holding the payment-type transaction stored for that
        /// posting. The import run creates it just before posting, StorePostedNumber fills it, and
        /// AllocatePayments reads it, so it is null outside an import run. XmlIgnore keeps it out
        /// of XML serialization of the task.
        /// </summary>
        [XmlIgnore]
        private Dictionary<int, Transaction> PostedTransactions;

        /// <summary>
        /// Read only after posting. When true, StorePostedNumber records qualifying postings and
        /// AllocatePayments runs once every group has been posted.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Allocate Payments")]
        [Description("Attempt to auto allocate any SR, SA, PP or PA transactions during the import based on Reference.")]
        public bool AutoAllocateTransactions { get; set; }

        /// <summary>
        /// Passed to TransactionHelper.ValidateTransaction during vetting, which decides what
        /// counts as a duplicate.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevents transactions with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// Holds a nominal code as text. When it is non-blank, an unbalanced group gets an extra
        /// journal line posted to this code instead of failing. It must parse as an integer and be
        /// either a bank or a valid nominal, or the import stops before any transaction is vetted.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Journal Variance Nominal Code")]
        [Description("The nominal to post journal variances to. If left blank, nominals which don't balance will fail to import.")]
        [Editor(typeof(DynamicOptionTypeEditor<NominalCodeOptionProvider, Sage50Company>), typeof(System.Drawing.Design.UITypeEditor))]
        public QuaberiaObject JournalVarianceNominal { get; set; }

        /// <summary>
        /// Sets the defaults that apply until the user changes them. Duplicates are prevented, auto
        /// allocation is off, and the variance nominal is an empty static value, so unbalanced
        /// journals fail.
        /// </summary>
        public ImportTransactions()
            : base("transactions")
        {
            Name = "Import Transactions";
            AutoAllocateTransactions = false;
            PostedTransactions = null;
            PreventDuplicates = true;
            JournalVarianceNominal = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Runs the full import over _company.Transactions and sorts every input into
        /// successTransactions or failTransactions. It keeps InCount, OutCount and ErrorCount up to
        /// date. A group's members always pass or fail together, both in vetting and in posting.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var successTransactions = new TransactionCollection();
            var failTransactions = new TransactionCollection();
            // The output collections are attached to the success and failure companies first, so
            // every Add below is visible through those companies, including the lookups in
            // AllocatePayments.
            _successCompany.Transactions = successTransactions;
            _failCompany.Transactions = failTransactions;
            
            // Kept as an object because it is passed by reference to SDOCollection.Add for each
            // split.
            object saveType = -1;
            int majorVersion = this.Company.MajorVersion;
            int baseCurrency = CurrencyHelper.GetBaseCurrency(Company.Workspace);
            // Charity gift aid counts as enabled only when the setup value is exactly the string
            // "1". Any other value, including an empty one, disables it.
            bool bankHasCharityGiftAid = GeneralHelper.GetSetupValue(Company.Workspace, "CHARITY_ENABLED") == "1";
            // The nominal code is checked up front, so a bad setting throws before any transaction
            // is vetted or posted.
            string journalVarianceNominalCode = (string)JournalVarianceNominal;
            if (!string.IsNullOrEmpty(journalVarianceNominalCode))
            {
                int nominalCode;
                if (!int.TryParse(journalVarianceNominalCode, out nominalCode))
                {
                    throw new Exception("The journal variance nominal code is not a valid integer.");
                }

                string errorMessage = null;
                // The code is rejected only when both checks fail, so a bank code passes without
                // the nominal check. errorMessage is only set by the nominal check and is added to
                // the exception text when present.
                if (!BankHelper.IsValidBank(Company.Workspace, journalVarianceNominalCode) && !GeneralHelper.IsValidNominal(Company.Workspace, journalVarianceNominalCode, out errorMessage, true))
                {
                    throw new Exception("Invalid journal variance nominal code" + (!string.IsNullOrEmpty(errorMessage) ? ": " + errorMessage : ".")); //must be either a bank or a valid non-bank nominal.
                }
            }

            TransactionCollection outerTransactions = new TransactionCollection();
            TransactionCollection innerFailTransactions = new TransactionCollection();
            // OSS/IOSS tax codes are fetched only when there is something to vet. With no
            // transactions the list stays null and is never used.
            List<int> ossIossTaxCodes = _company.Transactions.Count > 0 ? GeneralHelper.GetOssIossTaxCodes(Company, null) : null;

            // Loop through the transactions.
            for (int i = 0; i < _company.Transactions.Count; i++)
            {
                // Sales transactions use CustomerHelper and purchase transactions use
                // SupplierHelper. Both are given CustomerId and the parent's Id, and the result
                // replaces AccountReference. Other types are left unchanged.
                Transaction transaction = _company.Transactions[i];
                if (TransactionHelper.IsSales(transaction))
                {
                    transaction.AccountReference = CustomerHelper.GetAccountRefIfBlank(transaction.AccountReference, transaction.CustomerId, Parent.Id);

                }
                else if (TransactionHelper.IsPurchase(transaction))
                {
                    transaction.AccountReference = SupplierHelper.GetAccountRefIfBlank(transaction.AccountReference, transaction.CustomerId, Parent.Id);
                }
            }

            // Vet the transactions. Transactions that belong to the same group must be vetted together.
            for (int i = 0; i < _company.Transactions.Count; i++)
            {
                // outerTransactions builds up consecutive transactions until the next one is no
                // longer a split of the current one (IsSplit). Only then is the group vetted as a
                // whole.
                Transaction transaction = _company.Transactions[i];
                outerTransactions.Add(transaction);
                bool addTransactionToInnerFailures = true;
                if (i < _company.Transactions.Count - 1)
                {
                    // Lookahead to the next transaction, as this one could be part of a group.
                    Transaction nextTransaction = _company.Transactions[i + 1];
                    // The last transaction in the list always closes the group, because it has
                    // nothing to look ahead to.
                    addTransactionToInnerFailures = !transaction.IsSplit(nextTransaction, false);
                }

                // Reached once per group, on its last member. For example, with inputs SI, TAX, SI
                // where the first two are splits of each other, this runs at i = 1 for the first
                // two items and at i = 2 for the third.
                if (addTransactionToInnerFailures)
                {
                    // If the transaction before this contains more than one transaction, all transactions in that list need to pass / fail together by being added to failTransactions in one go.
                    var transactionOperationErrorOccurred = false;

                    // Use "outer transaction" instead of "Transaction" to clarify this isn't a split, just an overview of the transactions which need to be processed together - ie SI and TAX.
                    // The position in the transaction collection is used as the reference when a transaction has no Id.
                    int outerTransactionOffset = i - outerTransactions.Count + 1;
                    var outerTransactionRefForLogging = string.Empty;
                    foreach (Transaction outerTransaction in outerTransactions)
                    {
                        outerTransactionRefForLogging = "Ref: " + (!string.IsNullOrEmpty(outerTransaction.Id) ? outerTransaction.Id : outerTransactionOffset.ToString());
                        log.Debug($"Vetting Transaction - {outerTransactionRefForLogging}");
                        outerTransactionOffset++;
                        // Vetting stops at the first invalid member. Later members of the group
                        // are not validated and fail with it.
                        if (!TransactionHelper.ValidateTransaction(Company.Workspace, outerTransaction, outerTransactionRefForLogging, majorVersion, this.PreventDuplicates, bankHasCharityGiftAid, ossIossTaxCodes, log))
                        {
                            log.Debug($"Invalid Transaction - {outerTransactionRefForLogging}");
                            transactionOperationErrorOccurred = true;
                            break;
                        }
                        else
                        {
                            log.Debug($"Valid Transaction - {outerTransactionRefForLogging}");
                        }
                    }

                    if (!transactionOperationErrorOccurred)
                    {
                        // The balance is checked only after every member passes validation. A
                        // non-zero balance either gets a balancing split or fails the whole group.
                        var journalBalance = TransactionHelper.CalculateJournalBalance(outerTransactions);
                        if (journalBalance != 0)
                        {
                            if (!string.IsNullOrEmpty(journalVarianceNominalCode))
                            {
                                // The variance line copies the reference, date and payment
                                // reference of the group's last member. A positive balance such as
                                // 12.50 gives a JournalCredit of 12.50, and a negative balance
                                // gives a JournalDebit of its absolute value. It then goes into
                                // vetted output with the rest of the group without being validated
                                // itself.
                                var journalSplit = new Transaction
                                {
                                    Reference = transaction.Reference,
                                    TransactionType = journalBalance > 0 ? TransactionType.JournalCredit : TransactionType.JournalDebit,
                                    TransactionDate = transaction.TransactionDate,
                                    AccountReference = journalVarianceNominalCode,
                                    PaymentReference = transaction.PaymentReference,
                                    Details = "Journal variance",
                                    NetAmount = (double)Math.Abs(journalBalance),
                                    TaxCode = 9
                                };
                                outerTransactions.Add(journalSplit);
                            }
                            else
                            {
                                transactionOperationErrorOccurred = true;
                                // The balance error is attached only to the group's last member.
                                // The failure loop below gives the other members a related-split
                                // error.
                                transaction.Errors.Add(new Error("Validation Error", "Journal totals must be zero."));
                            }
                        }
                    }

                    // outerTransactionRefForLogging still holds the reference of the last member
                    // vetted, which is the failing one when validation broke early.
                    if (transactionOperationErrorOccurred)
                    {

                        // Put all split transactions in outerTransactions into the failure collection.
                        foreach (Transaction innerFailTransaction in outerTransactions)
                        {
                            // Each failed member ends up with at least one error. Members without
                            // their own error are pointed at the reference that failed, and
                            // ErrorCount goes up once per member, not once per group.
                            if (innerFailTransaction.Errors.Count == 0)
                            {
                                innerFailTransaction.Errors.Add(new Error("Validation", string.Concat("Related split did not pass validation '", outerTransactionRefForLogging, "'")));
                            }
                            failTransactions.Add(innerFailTransaction);
                            foreach (Error error in innerFailTransaction.Errors)
                            {
                                log.Error(string.Format("Transaction with ID '{0}' failed validation: {1}", innerFailTransaction.Id, error.Description));
                            }
                            ErrorCount++;
                        }
                    }
                    else
                    {
                        // Put all split transactions in outerTransactions into the success collection.
                        foreach (Transaction innerFailTransaction in outerTransactions)
                        {
                            // Despite its name, innerFailTransactions collects the groups that
                            // passed vetting. It becomes the posting list below.
                            innerFailTransactions.Add(innerFailTransaction);
                        }
                    }

                    // Cleared only at a group boundary, so the next group starts empty.
                    outerTransactions.Clear();
                }
            }

            // InCount is captured before the list is replaced. It covers every input, including
            // those that failed vetting.
            InCount = _company.Transactions.Count;
            // From here on _company.Transactions holds only vetted transactions, in their original
            // order, with any variance splits in place.
            _company.Transactions = innerFailTransactions;
            PostedTransactions = new Dictionary<int, Transaction>();

            // Float divisor, so the progress percentage is not truncated by integer division. For
            // example, 2 of 4 gives 2 / 4.0 * 100 = 50.
            float numberlesseq = InCount;
            int j = 0;

            // Post the transactions.
            Transaction groupBreakOutTransaction = null;
            TransactionCollection splittableTransactions = new TransactionCollection();

            for (int i = 0; i < _company.Transactions.Count; i++)
            {
                Transaction transaction = _company.Transactions[i];
                // Outstanding amount starts as net plus tax, with missing values counted as zero.
                // AllocatePayments may lower it later.
                transaction.OutstandingAmount = transaction.NetAmount.GetValueOrDefault() + transaction.TaxAmount.GetValueOrDefault();
                // Updates and bank transfers are handled on their own, one transaction at a time,
                // and never join a posting group. Success and failure are counted per transaction.
                if (transaction.RecordOperation == RecordOperationEnum.Update) //this updates an existing transaction, so it isn't included in the splittableTransactions grouping
                {
                    if (TransactionHelper.UpdateTransaction(Company, transaction, log))
                    {
                        successTransactions.Add(transaction);
                        OutCount++;
                        Quaberia.Core.RunTime.Truth.InsertRecord(transaction, transaction.TransactionNumber, transaction.Id, this.Parent.Id);
                    }
                    else
                    {
                        failTransactions.Add(transaction);
                        ErrorCount++;
                    }
                }
                else if (transaction.TransactionType == TransactionType.TransferMoney)
                {
                    // process bank transfer.
                    if (TransactionHelper.CreateBankTransfer(Company.Workspace, transaction))
                    {
                        successTransactions.Add(transaction);
                        OutCount++;
                        Quaberia.Core.RunTime.Truth.InsertRecord(transaction, transaction.TransactionNumber, transaction.Id, this.Parent.Id);
                    }
                    else
                    {
                        failTransactions.Add(transaction);
                        ErrorCount++;
                    }
                }
                else
                {
                    // The currency is taken from the current transaction, so the group is posted
                    // in the currency of its last member.
                    int transactionCurrency = GetTransactionCurrency(transaction);

                    if (groupBreakOutTransaction == null)
                    {
                        // The first member of a group supplies the header fields copied here.
                        // Later members only change the header's Details.
                        groupBreakOutTransaction = new Transaction
                        {
                            AccountReference = transaction.AccountReference,
                            CustomerId = transaction.CustomerId,
                            Details = transaction.Details,
                            ExchangeRate = transaction.ExchangeRate,
                            NominalCode = transaction.NominalCode,
                            Reference = transaction.Reference,
                            SecondReference = transaction.SecondReference,
                            PaymentReference = transaction.PaymentReference,
                            PostedDate = transaction.PostedDate,
                            TransactionDate = transaction.TransactionDate,
                            TransactionType = transaction.TransactionType,
                            BankReference = transaction.BankReference,
                            DueDate = transaction.DueDate
                        };
                    }
                    else //there are multiple transactions in the group; accumulate the Details of all of them into the group header
                    {
                        // For example, members with Details "Rent", "" and "Rates" produce the
                        // header Details "Rent, Rates". Empty details add nothing.
                        groupBreakOutTransaction.Details += !string.IsNullOrEmpty(transaction.Details) ? $", {transaction.Details}" : "";
                    }
                    splittableTransactions.Add(transaction);

                    bool finalSplittable = true;
                    if (i < _company.Transactions.Count - 1)
                    {
                        // Lookahead to the next transaction, as this one could be part of a group.
                        Transaction nextTransaction = _company.Transactions[i + 1];
                        // The group is posted when the next transaction does not split from the
                        // header. Journal headers always post here, so each journal line gets its
                        // own TransactionPost.
                        finalSplittable = !groupBreakOutTransaction.IsSplit(nextTransaction, false) || groupBreakOutTransaction.TransactionType == TransactionType.JournalCredit || groupBreakOutTransaction.TransactionType == TransactionType.JournalDebit;
                    }

                    if (finalSplittable && groupBreakOutTransaction != null && splittableTransactions.Count > 0)
                    {
                        TransactionPost transactionPost = (TransactionPost)this.Company.Workspace.CreateObject("TransactionPost");
                        HeaderData postHeader = (HeaderData)transactionPost.Header;
                        SDOCollection splitDataCollection = (SDOCollection)transactionPost.Items;

                        // The header is filled from the template, then each member becomes one
                        // SplitData in the post's items, in member order.
                        TransactionHelper.SetHeaderFields(Company.Workspace, postHeader, groupBreakOutTransaction, transactionCurrency, baseCurrency);
                        foreach (Transaction txn in splittableTransactions)
                        {
                            SplitData splitData = (SplitData)splitDataCollection.Add(ref saveType);
                            TransactionHelper.SetSplitFields(this.Company.MajorVersion, this.Company.Engine, Company.Workspace, splitData, txn, transactionCurrency, baseCurrency);
                        }

                        bool postSuccess = false;
                        string postError = string.Empty;
                        try
                        {
                            // Update performs the posting. A thrown exception is handled the same
                            // way as a false return, with its message kept for the error text.
                            postSuccess = transactionPost.Update();
                        }
                        catch (Exception ex)
                        {
                            postSuccess = false;
                            postError = ex.Message;
                        }

                        if (!postSuccess)
                        {
                            splittableTransactions[0].Errors = new ErrorCollection();
                            // Combines the exception message with the engine's LastError text
                            // without repeating it. "Timeout" and "Bad nominal" give "Timeout -
                            // Bad nominal". Identical texts appear once. If there is no exception
                            // message, only the LastError text is used.
                            postError = string.Format("{0}{1}{2}", (!string.IsNullOrEmpty(postError) && postError != this.Company.Engine.LastError.Text ? postError : string.Empty),
                                                                  (!string.IsNullOrEmpty(postError) && !string.IsNullOrEmpty(this.Company.Engine.LastError.Text) && postError != this.Company.Engine.LastError.Text ? " - " : string.Empty),
                                                                  (!string.IsNullOrEmpty(this.Company.Engine.LastError.Text) ? this.Company.Engine.LastError.Text : string.Empty));
                            // The first member's errors are replaced with the posting error. Every
                            // member goes to the failure collection and counts as one error.
                            splittableTransactions[0].Errors.Add(new Error("Import Error", postError));
                            log.Error(string.Format("Failed to import transaction {0}: {1}", groupBreakOutTransaction.Id, postError));
                            foreach (Transaction txn in splittableTransactions)
                            {
                                failTransactions.Add(txn);
                                ErrorCount++;
                            }
                        }
                        else
                        {
                            // After Update the header holds the values Sage assigned, including
                            // FIRST_SPLIT, the start of the saved split chain.
                            postHeader = (HeaderData)transactionPost.Header; // read new values back.
                            int splitNo = FieldHelper.GetInt(postHeader.Fields, "FIRST_SPLIT");
                            SplitData splitData = (SplitData)this.Company.Workspace.CreateObject("SplitData");
                            // The chain is walked from FIRST_SPLIT through NEXT_SPLIT while the
                            // group's members are walked in order, so the n-th member is paired
                            // with the n-th saved split and takes its TRAN_NUMBER.
                            foreach (Transaction txn in splittableTransactions)
                            {
                                splitData.Read(splitNo);

                                // Set post no for auto allocation.
                                var transactionNumber = FieldHelper.GetInt(splitData.Fields, "TRAN_NUMBER");
                                txn.TransactionNumber = transactionNumber.ToString();
                                txn.OutstandingAmount = txn.NetAmount.GetValueOrDefault() + txn.TaxAmount.GetValueOrDefault();

                                successTransactions.Add(txn);
                                OutCount++;
                                Quaberia.Core.RunTime.Truth.InsertRecord(txn, txn.TransactionNumber, txn.Id, this.Parent.Id);
                                splitNo = FieldHelper.GetInt(splitData.Fields, "NEXT_SPLIT");
                                // The document link is set after NEXT_SPLIT has been read, so
                                // splitData is still positioned on this member's split.
                                TransactionHelper.SetDocumentLink(Company, txn, postHeader, splitData, log);
                            }

                            if (AutoAllocateTransactions)
                            {
                                // Stores the posting number against the current loop transaction,
                                // which is the group's last member. Only types accepted by
                                // StorePostedNumber are kept.
                                StorePostedNumber(transactionPost.PostingNumber, transaction);
                            }
                        }

                        // Resetting both makes the next vetted transaction start a new group.
                        groupBreakOutTransaction = null;
                        splittableTransactions.Clear();
                    }
                }
                j++;
                // j counts every vetted transaction. The divisor is InCount, which also includes
                // transactions that failed vetting.
                progress.Update(Convert.ToInt32(j / numberlesseq * 100));
            }

            if (AutoAllocateTransactions)
            {
                // Runs once after all posting, so every stored posting and every transaction
                // number is already set.
                this.AllocatePayments(Company.Workspace);
            }
        }

        /// <summary>
        /// Picks the currency from the account type the transaction posts to. Bank types use the
        /// bank account, sales types the customer, purchase types the supplier, and anything else
        /// the base currency. The initial value is replaced on every path.
        /// </summary>
        private int GetTransactionCurrency(Transaction t)
        {
            int currency = 1;
            switch (t.TransactionType)
            {
                case TransactionType.BankStatementDebit:
                case TransactionType.BankStatementCredit:
                case TransactionType.CashbookReceipt:
                case TransactionType.CashbookPayment:
                case TransactionType.BankDeposit:
                case TransactionType.ForeignExchange:
                    currency = BankHelper.GetCurrency(Company.Workspace, t.AccountReference);
                    break;

                case TransactionType.SalesInvoice:
                case TransactionType.SalesCredit:
                case TransactionType.SalesAdjustment:
                case TransactionType.SalesReturns:
                case TransactionType.SalesReceipt:
                case TransactionType.SalesRefund:
                    currency = CustomerHelper.GetCurrency(Company.Workspace, t.AccountReference);
                    break;

                case TransactionType.PurchaseInvoice:
                case TransactionType.PurchaseCredit:
                case TransactionType.PurchaseAdjustment:
                case TransactionType.PurchaseReturns:
                case TransactionType.PurchasePayment:
                case TransactionType.PurchaseRefund:
                    currency = SupplierHelper.GetCurrency(Company.Workspace, t.AccountReference);
                    break;

                default:
                    currency = CurrencyHelper.GetBaseCurrency(Company.Workspace);
                    break;
            }
            return currency;
        }

        /// <summary>
        /// Records only sales and purchase credits, receipts, payments, adjustments and refunds for
        /// later allocation. All other types are ignored.
        /// </summary>
        private void StorePostedNumber(int postedNumber, Transaction transaction)
        {
            switch (transaction.TransactionType)
            {
                case TransactionType.SalesCredit:
                case TransactionType.SalesReceipt:
                case TransactionType.SalesAdjustment:

                case TransactionType.PurchaseCredit:
                case TransactionType.PurchasePayment:
                case TransactionType.PurchaseAdjustment:

                case TransactionType.SalesRefund:
                case TransactionType.PurchaseRefund:

                    PostedTransactions.Add(postedNumber, transaction);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// For each stored posting, the outstanding value of every split is allocated against
        /// splits of the opposite kind on the same customer or supplier with the same invoice
        /// reference. Outstanding amounts in the success collection are then adjusted. A failure on
        /// one posting is logged and the loop moves on to the next.
        /// </summary>
        private void AllocatePayments(SageDataObject120.WorkSpace ws)
        {
            // Header used to read back the posted transactions.
            HeaderData postHeader = (HeaderData)((ITransactionPost)ws.CreateObject("TransactionPost")).Header;
            SplitData split_i = (SplitData)ws.CreateObject("SplitData");
            HeaderData headerO = (HeaderData)ws.CreateObject("HeaderData");
            SplitData split_o = (SplitData)ws.CreateObject("SplitData");

            bool isDebit = true;
            TransactionPost allocatePost = (TransactionPost)ws.CreateObject("TransactionPost");



            int baseCurrency = CurrencyHelper.GetBaseCurrency(ws);

            foreach (var postNumber in PostedTransactions.Keys)
            {
                // Accumulates the amounts allocated across all splits of this posting. It is used
                // at the end to set the stored transaction's outstanding amount.
                double totalPaidAgainstTransaction = 0;
                string reference = null;

                postHeader.Read(postNumber);
                // Any exception while processing this posting is caught below. The stored
                // transaction's outstanding amount is only updated when processing reaches the end
                // without an exception.
                try
                {
                    postHeader.Read(postNumber);
                    // The TYPE field decides whether the customer (SalesRecord) or supplier
                    // (PurchaseRecord) ledger is searched.
                    var transactionIsSale = TransactionHelper.IsSales(new Transaction() { TransactionType = (TransactionType)FieldHelper.GetInt(postHeader.Fields, "TYPE") });
                    // Used as dynamic so Fields.Item and Find can be called on either record type.
                    // The account is looked up by the posting's ACCOUNT_REF.
                    dynamic queryParams = ws.CreateObject(transactionIsSale ? "SalesRecord" : "PurchaseRecord");
                    object accountRefField = "ACCOUNT_REF";
                    queryParams.Fields.Item(ref accountRefField).Value = FieldHelper.GetString(postHeader.Fields, "ACCOUNT_REF");
                    if (queryParams.Find(false))
                    {
                        int outerSplitNo = FieldHelper.GetInt(postHeader.Fields, "FIRST_SPLIT");
                        reference = FieldHelper.GetString(postHeader.Fields, "INV_REF");

                        int type = FieldHelper.GetInt(postHeader.Fields, "TYPE");
                        // isDebit holds TransactionIsCredit's result for the posted type. The
                        // inner loop then matches only splits whose type gives the opposite
                        // result.
                        isDebit = TransactionIsCredit(type);

                        int currency = FieldHelper.GetInt(postHeader.Fields, "CURRENCY");

                        // Split chains end when NEXT_SPLIT is 0. An outer split number of 0 means
                        // the posting has no splits left to allocate.
                        while (outerSplitNo != 0)
                        {
                            split_o.Read(outerSplitNo);

                            double valueAtCurrentStep = 0;
                            double netAmount = 0, taxAmount = 0, amountpaid = 0;

                            // Base-currency postings use the base amount fields, and any other
                            // currency uses the FOREIGN_ fields, so every amount in the comparison
                            // is in the posting's currency.
                            if (currency == baseCurrency)
                            {
                                netAmount = FieldHelper.GetDouble(split_o.Fields, "NET_AMOUNT");
                                taxAmount = FieldHelper.GetDouble(split_o.Fields, "TAX_AMOUNT");
                                amountpaid = FieldHelper.GetDouble(split_o.Fields, "AMOUNT_PAID");
                            }
                            else
                            {
                                netAmount = FieldHelper.GetDouble(split_o.Fields, "FOREIGN_NET_AMOUNT");
                                taxAmount = FieldHelper.GetDouble(split_o.Fields, "FOREIGN_TAX_AMOUNT");
                                amountpaid = FieldHelper.GetDouble(split_o.Fields, "FOREIGN_AMOUNT_PAID");
                            }

                            // Outstanding value of this split, rounded to pence. For example, net
                            // 83.333 and tax 16.667 round to 100.00, and with 40.00 already paid
                            // the value is 60.00.
                            valueAtCurrentStep = Math.Round(Math.Round(netAmount + taxAmount, 2), 2) - Math.Round(amountpaid, 2);

                            // Last header of the account record.
                            int innerHeaderNo = FieldHelper.GetInt(queryParams.Fields, "LAST_HEADER");

                            int recCount = FieldHelper.GetInt(queryParams.Fields, "NO_OF_HEADER");

                            for (int r = 0; r < recCount; r++)
                            {
                                headerO.Read(innerHeaderNo);

                                int innerSplitNo = FieldHelper.GetInt(headerO.Fields, "FIRST_SPLIT");
                                while (innerSplitNo != 0)
                                {
                                    split_i.Read(innerSplitNo);

                                    // The deleted flag belongs to the header, so every split of a
                                    // deleted header is skipped one at a time until its chain
                                    // ends.
                                    bool isDeleted = FieldHelper.GetBool(headerO.Fields, "DELETED_FLAG");

                                    if (isDeleted)
                                    {
                                        innerSplitNo = FieldHelper.GetInt(split_i.Fields, "NEXT_SPLIT");
                                        continue;
                                    }

                                    int split_Type = FieldHelper.GetInt(split_i.Fields, "Type");
                                    bool isCredit = TransactionIsCredit(split_Type);

                                    if (isDebit != isCredit)
                                    {
                                        if (!isDeleted &&
                                            string.Equals(FieldHelper.GetString(headerO.Fields, "INV_REF"), reference))
                                        {
                                            // AllocatePayment reduces valueAtCurrentStep through
                                            // ref and reports the amount allocated against this
                                            // inner split through innerAllocatedValue.
                                            var allocationResult = TransactionHelper.AllocatePayment(this.Company.Engine, this.Company.Workspace, allocatePost,
                                                                                                     headerO, split_i, innerSplitNo, outerSplitNo, ref valueAtCurrentStep, this.Company.MajorVersion, out double innerAllocatedValue, !isDebit);
                                            totalPaidAgainstTransaction += innerAllocatedValue;
                                            int innerTransactionSplitNumber = FieldHelper.GetInt(split_i.Fields, "TRAN_NUMBER");

                                            if (allocationResult.Result == TransactionAllocationResultEnum.SuccessfullyAllocated)
                                            {
                                                this._log.Debug(allocationResult.Message);
                                                // Finds the success transaction whose
                                                // TransactionNumber parses to the outer split
                                                // number. Transaction numbers that do not parse are
                                                // skipped, and if nothing matches, nothing is
                                                // adjusted.
                                                var correctTransaction = this._successCompany.Transactions.FirstOrDefault((t) => 
                                                {
                                                    int transactionParsed;
                                                    return int.TryParse(t.TransactionNumber, out transactionParsed) && transactionParsed == outerSplitNo;
                                                });

                                                if (correctTransaction != null)
                                                {
                                                    correctTransaction.OutstandingAmount -= innerAllocatedValue;
                                                }

                                                // The matched inner split's transaction, looked up
                                                // by its TRAN_NUMBER, has its outstanding amount
                                                // lowered by the same allocated value.
                                                var correctInnerTransaction = this._successCompany.Transactions.FirstOrDefault((t) =>
                                                {
                                                    int transactionParsed;
                                                    return int.TryParse(t.TransactionNumber, out transactionParsed) && transactionParsed == innerTransactionSplitNumber;
                                                });

                                                if (correctInnerTransaction != null)
                                                {
                                                    correctInnerTransaction.OutstandingAmount -= innerAllocatedValue;
                                                }
                                            }
                                            else if (allocationResult.Result == TransactionAllocationResultEnum.FailedToAllocate)
                                            {
                                                this._log.Error("Failed to allocate transaction with reference " + reference + ": " + allocationResult.Message);
                                            }

                                            // Once this outer split is fully allocated, the search
                                            // stops. This break leaves the split loop, and the
                                            // check after the header loop stops the header walk
                                            // too.
                                            if (valueAtCurrentStep <= 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    innerSplitNo = FieldHelper.GetInt(split_i.Fields, "NEXT_SPLIT");
                                }
                                innerHeaderNo = FieldHelper.GetInt(headerO.Fields, "PREV_ACCOUNT");
                                if (valueAtCurrentStep <= 0)
                                {
                                    break;
                                }
                            }
                            // Moves on to the next split of the posting. Each outer split starts
                            // again from the account's last header.
                            outerSplitNo = FieldHelper.GetInt(split_o.Fields, "NEXT_SPLIT");
                        }
                    }
                    var correctMasterTransaction = PostedTransactions[postNumber];
                    // Sets the stored transaction's outstanding amount from its own net plus tax,
                    // not from the running outstanding values above. For example, 120.00 less
                    // 120.00 allocated gives 0.
                    correctMasterTransaction.OutstandingAmount = (correctMasterTransaction.NetAmount.GetValueOrDefault() + correctMasterTransaction.TaxAmount.GetValueOrDefault()) - totalPaidAgainstTransaction;
                }
                catch (Exception ex)
                {
                    // The message includes the invoice reference once it has been read, and the
                    // posting number otherwise.
                    if (!string.IsNullOrEmpty(reference))
                    {
                        this.Parent.Log.Error("Failed to allocate transaction with reference " + reference, ex);
                    }
                    else
                    {
                        this.Parent.Log.Error(string.Format("Failed to allocate transaction with posting number {0}", postNumber), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for sales credits, receipts and adjustments and for purchase credits,
        /// payments and adjustments. Refunds and every other type return false.
        /// </summary>
        private bool TransactionIsCredit(int type)
        {

            switch ((TransactionType)type)
            {
                case TransactionType.SalesCredit:
                case TransactionType.SalesReceipt:
                case TransactionType.SalesAdjustment:

                case TransactionType.PurchaseCredit:
                case TransactionType.PurchasePayment:
                case TransactionType.PurchaseAdjustment:
                    return true;
                default:
                    return false;
            }
        }
    }
}
