/*
 * Imports the company's stock transactions into the Sage 50 workspace one at a time, sorting each
 * into a success or failure company and keeping in, out and error counts. Each transaction first
 * passes a duplicate check and is only posted through ProductHelper when that check does not flag
 * it. A successful post is also written to RunTime.Truth under the transaction's number, its Id
 * and the parent Id. Progress is reported after every transaction, and cancellation stops the loop
 * at the next transaction.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Sage50.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Filesystem.Objects;
using Quaberia.Sage.Sage50.Objects;
using Quaberia.Sage.Sage50;
using SageDataObject120;

namespace WeltaFen.Sage50
{
    /// <summary>
    ///     Import Stock Transactions from Quaberia Connect to Sage 50
    /// </summary>
    [global::System.Serializable]
    [Task("Import Stock Transactions", "Workflow")]
    [HelpLink("sage-50-uk/import-stock-transactions.html")]
    public class ImportStockTransactions : BaseImportTask<StockTransaction>
    {
        #region Script Properties

        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevent a stock transaction with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        #endregion

        #region Constructors

        public ImportStockTransactions()
            : base("stock_transactions")
        {
            this.Name = "Import Stock Transactions";
            // Duplicate prevention is on by default, so a new task instance checks for earlier
            // imports unless the setting is turned off.
            this.PreventDuplicates = true;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Imports Stock Transactions from Quaberia into Sage 50
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            float total;
            int soFar;

            // InCount counts every transaction before any is processed, so InCount can exceed
            // OutCount plus ErrorCount when the run is cancelled part way.
            this.InCount = _company.StockTransactions.Count;
            // Holding the total as a float makes soFar / total a floating-point division; with
            // integers, every step before the last would report 0.
            total = this.InCount;
            soFar = 0;

            foreach (StockTransaction transaction in _company.StockTransactions)
            {
                if (progress.Cancelled)
                {
                    // The method returns straight away, and transactions not yet reached are left
                    // out of both the success and failure companies.
                    return;
                }

                string record;

                if (IsDuplicateRecord(this.PreventDuplicates, transaction, out record))
                {
                    // A flagged duplicate is not posted and gets no error entry or log line; only
                    // its UniqueId is replaced with the value that IsDuplicateRecord returns.
                    transaction.UniqueId = record;
                    _failCompany.StockTransactions.Add(transaction);
                    this.ErrorCount++;
                }
                else if (ProductHelper.ProcessStockTransaction(this.Company.Workspace, transaction, this.Company.MajorVersion))
                {
                    _successCompany.StockTransactions.Add(transaction);
                    // The key is the transaction number as a string, stored together with the
                    // transaction Id and the Id of the parent task.
                    Quaberia.Core.RunTime.Truth.InsertRecord(transaction, transaction.StockTransactionNumber.ToString(), transaction.Id, this.Parent.Id);
                    this.OutCount++;
                }
                else
                {
                    if (this.SdoError != null && !string.IsNullOrEmpty(this.SdoError.Text))
                    {
                        // The collection is created only when needed, so a failed transaction with
                        // no earlier errors can still carry the Sage message.
                        if (transaction.Errors == null)
                        {
                            transaction.Errors = new ErrorCollection();
                        }

                        transaction.Errors.Add(new Error("Import Error", this.SdoError.Text));
                    }

                    _failCompany.StockTransactions.Add(transaction);
                    this.ErrorCount++;

                    // When a post fails and there is no SdoError text and no earlier errors, the
                    // transaction is counted as failed but nothing is logged.
                    if (transaction.Errors != null && transaction.Errors.Count > 0)
                    {
                        foreach (Error error in transaction.Errors)
                        {
                            log.Error(string.Format("{0} - {1}", transaction.StockCode, error.Description));
                        }
                    }
                }

                soFar++;
                // For example, 3 of 4 done gives 75. Convert.ToInt32 rounds halves to even, so 1
                // of 8 (12.5) reports 12. An empty collection never enters the loop, so no
                // division by zero takes place.
                progress.Update(Convert.ToInt32(soFar / total * 100));
            }
        }

        #endregion
    }
}
