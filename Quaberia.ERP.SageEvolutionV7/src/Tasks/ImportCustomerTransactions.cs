/*
 * Imports customer transactions into Sage Evolution as a task built on BaseImportTask. Each record
 * is first checked for a known customer, a reference, a complete transaction code and a positive
 * amount. It is then copied field by field onto a new Evolution CustomerTransaction and posted,
 * and the posted ID is written back to the record. PostProcessRecord can then allocate the
 * transaction against open transactions of the same account, matched first by order number and
 * then by a reference to allocate to. The aliases Cust and SageCust tell the input model apart
 * from the Evolution type.
 */
using Quaberia.Core.Attributes;
using Cust = Quaberia.ERP.SageEvolutionV7.Model.CustomerTransaction;
using SageCust = Pastel.Evolution.CustomerTransaction;
using Quaberia.ERP.SageEvolutionV7.Helpers;
using Pastel.Evolution;
using System.Data;
using System;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.SageEvolutionV7.Tasks
{
    /// <summary>
    /// Registers the task under the name and group shown and links its help page; the class turns
    /// Cust input records into SageCust Evolution transactions.
    /// </summary>
    [Task("Import Customer Transactions", "Workflow")]
    [HelpLink("sage-200-evolution/import-customer-transactions.html")]
    public class ImportCustomerTransactions : BaseImportTask<Cust, SageCust>
    {
        /// <summary>
        /// Passes "customer_transactions" to the base constructor and turns on PreventReprocessing;
        /// Name repeats the display name from the Task attribute.
        /// </summary>
        public ImportCustomerTransactions()
            : base("customer_transactions")
        {
            Name = "Import Customer Transactions";
            PreventReprocessing = true;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so a record with several
        /// problems logs only the first one and returns false; true means all four checks passed.
        /// </summary>
        protected override bool PreValidateRecord(Cust record)
        {
            string error;

            if (!CustomerHelper.CheckCustomerExists(record.Customer, out error))
            {
                LogError(record, error);
                return false;
            }

            if (string.IsNullOrEmpty(record.Reference))
            {
                LogError(record, "A Reference must be provided for the transaction");
                return false;
            }

            // A TransactionCode with both a Module and a Code is demanded; a missing or incomplete
            // TransactionCode fails this check.
            if (record.TransactionCode?.Module == null || string.IsNullOrEmpty(record.TransactionCode?.Code))
            {
                LogError(record, "A TransactionCode must be provided, and it must contain both a Module and Code");
                return false;
            }

            // A null Amount and a zero Amount both fail, so 0 is rejected while 0.01 passes.
            if (!record.Amount.HasValue || record.Amount.Value <= 0)
            {
                LogError(record, "An Amount must be provided, and it's value must be positive");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Builds and posts one Evolution transaction from a validated record: account and
        /// transaction code are assigned first, Branch only when a branch code is given, and the
        /// remaining fields go through SetField and SetLookupField before Post.
        /// </summary>
        protected override SageCust ProcessRecord(Cust input)
        {
            var customerTran = new SageCust();

            // Fields that *must* be set before posting
            customerTran.Account = new Pastel.Evolution.Customer(input.Customer.Code);
            customerTran.TransactionCode = input.TransactionCode.ToSageTransactionCode();

            // Mandatory fields for posting
            if (!string.IsNullOrEmpty(input.Branch?.Code)) customerTran.Branch = new Branch(input.Branch.Code);


            // Fields that must be set after posting, or otherwise set the value directly.

            SetField(input.Amount, v => customerTran.Amount = v.Value, () => customerTran.Amount, v => input.Amount = v, nameof(Cust.Amount));
            // Each SetField call gets the input value, a setter on the Evolution object, a getter
            // of its current value, a setter back onto the input record, and the field name.
            SetField(input.Credit, v => customerTran.Credit = v.Value, () => customerTran.Credit, v => input.Credit = v, nameof(Cust.Credit));
            SetField(input.Date, v => customerTran.Date = v.Value, () => customerTran.Date, v => input.Date = v, nameof(Cust.Date));
            SetField(input.Debit, v => customerTran.Debit = v.Value, () => customerTran.Debit, v => input.Debit = v, nameof(Cust.Debit));
            SetField(input.Description, v => customerTran.Description = v, () => customerTran.Description, v => input.Description = v, nameof(Cust.Description));
            SetField(input.ExchangeRate, v => customerTran.ExchangeRate = v.Value, () => customerTran.ExchangeRate, v => input.ExchangeRate = v, nameof(Cust.ExchangeRate));
            SetField(input.ExtOrderNo, v => customerTran.ExtOrderNo = v, () => customerTran.ExtOrderNo, v => input.ExtOrderNo = v, nameof(Cust.ExtOrderNo));
            SetField(input.ForeignAmount, v => customerTran.ForeignAmount = v.Value, () => customerTran.ForeignAmount, v => input.ForeignAmount = v, nameof(Cust.ForeignAmount));
            SetField(input.ForeignTax, v => customerTran.ForeignTax = v.Value, () => customerTran.ForeignTax, v => input.ForeignTax = v, nameof(Cust.ForeignTax));
            SetField(input.ModId, v => customerTran.ModID = v.Value, () => customerTran.ModID, v => input.ModId = v, nameof(Cust.ModId));
            SetField(input.OrderNo, v => customerTran.OrderNo = v, () => customerTran.OrderNo, v => input.OrderNo = v, nameof(Cust.OrderNo));
            SetField(input.PostDated, v => customerTran.PostDated = v.Value, () => customerTran.PostDated, v => input.PostDated = v, nameof(Cust.PostDated));
            SetField(input.Reference, v => customerTran.Reference = v, () => customerTran.Reference, v => input.Reference = v, nameof(Cust.Reference));
            SetField(input.Reference2, v => customerTran.Reference2 = v, () => customerTran.Reference2, v => input.Reference2 = v, nameof(Cust.Reference2));
            SetField(input.Tax, v => customerTran.Tax = v.Value, () => customerTran.Tax, v => input.Tax = v, nameof(Cust.Tax));
            SetField(input.TillId, v => customerTran.TillID = v.Value, () => customerTran.TillID, v => input.TillId = v, nameof(Cust.TillId));
            SetField(input.TransactionType, v => customerTran.TransactionType = v.Value, () => customerTran.TransactionType, v => input.TransactionType = v, nameof(Cust.TransactionType));

            // Related object fields
            SetLookupField(input.OverrideCreditAccount, l => GLAccount.GetByCode(l), v => customerTran.OverrideCreditAccount = v, nameof(Cust.OverrideCreditAccount));
            // Lookup fields pass the input value with a resolver that finds the related Evolution
            // object by code; GL accounts use GetByCode and the others FindByCode, and results go
            // to account or ID properties.
            SetLookupField(input.OverrideDebitAccount, l => GLAccount.GetByCode(l), v => customerTran.OverrideDebitAccount = v, nameof(Cust.OverrideDebitAccount));
            SetLookupField(input.Project, l => Project.FindByCode(l), v => customerTran.ProjectID = v, nameof(Cust.Project));
            SetLookupField(input.SalesRep, l => SalesRepresentative.FindByCode(l), v => customerTran.SalesRepID = v, nameof(Cust.SalesRep));
            SetLookupField(input.SettlementTerms, l => SettlementTerms.FindByCode(l), v => customerTran.SettlementTermsID = v, nameof(Cust.SettlementTerms));
            SetLookupField(input.TaxRate, l => TaxRate.FindByCode(l), v => customerTran.TaxRateID = v, nameof(Cust.TaxRate));
 
            // Post comes after all assignments; the ID read on the next line is taken once it has
            // run.
            customerTran.Post();

            // Writes the Evolution ID back onto the input record, so the record passed in carries
            // the posted transaction's ID.
            input.Id = customerTran.ID;

            return customerTran;
        }

        /// <summary>
        /// Runs up to two allocation passes on the posted transaction, first by Order_No matching
        /// OrderNo, then by Reference matching AllocateToReference. Single quotes are doubled so
        /// the value stays inside the SQL literal, so O'Neil becomes 'O''Neil'.
        /// </summary>
        protected override void PostProcessRecord(Cust input, SageCust customerTran)
        {
            if (!string.IsNullOrEmpty(input.OrderNo))
            {
                Allocate(customerTran, "Order_No = '" + input.OrderNo.Replace("'", "''") + "'", input);
            }

            if (!string.IsNullOrEmpty(input.AllocateToReference))
            {
                // Allocate the invoice.
                Allocate(customerTran, "Reference = '" + input.AllocateToReference.Replace("'", "''") + "'", input);
            }
        }

        /// <summary>
        /// Allocates the transaction against rows of its own account selected by criteria, then
        /// saves; nothing is saved when the balance is already zero or no row matches.
        /// </summary>
        private void Allocate(DrCrTransaction transaction, string criteria, Cust input)
        {
            if (transaction.Outstanding == 0)
            {
                return;
            }
            else if (transaction.Outstanding > 0)
            {
                // Only a positive balance limits candidates to open rows of the other sign; a
                // negative balance keeps the criteria unfiltered.
                criteria += " and Outstanding < 0";
            }

            // With Outstanding 100 and reference INV1, the filter is Reference = 'INV1' and
            // Outstanding < 0; with Outstanding -50 it stays Reference = 'INV1'.
            DataTable tran = SageCust.List(transaction.Account, criteria);

            if (tran.Rows.Count > 0)
            {
                // Process outstanding transactions until the credit allocation fully matches the invoice
                foreach (DataRow row in tran.Rows)
                {
                    // Outstanding is read again before every row, so rows after the one that
                    // brings it to zero are not added.
                    if (transaction.Outstanding == 0)
                    {
                        // Account is settled, so no more allocations are needed.
                        break;
                    }

                    // Loads each candidate by its Autoidx column, cast to long, before adding it
                    // to the allocations.
                    var outstanding = new SageCust((long)row["Autoidx"]);
                    Parent.Log.Debug($"Allocating transaction with reference '{transaction.Reference}' to transaction with reference '{outstanding.Reference}' (ID: {outstanding.ID})", LogLevelEnum.Task);
                    transaction.Allocations.Add(outstanding);
                }

                // Only a positive remainder is warned about; a negative remainder after the loop
                // logs nothing.
                if (transaction.Outstanding > 0)
                {
                    // The balance should always be zero. If there are no more transactions for allocation, but the balance was not fully allocated
                    // we should now log an issue, just in case the amount was being captured incorrectly!
                    LogWarning(input, $"Unable to fully allocate the transaction, {transaction.Outstanding} remains outstanding");
                }

                // Save runs whether or not the balance was fully cleared, so partial allocations
                // are kept alongside the warning.
                transaction.Allocations.Save();
            }
        }
    }
}
