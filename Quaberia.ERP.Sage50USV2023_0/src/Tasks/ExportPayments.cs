/*
 * Exports Sage 50 payments by listing them through the SDK's payment factory and mapping each one
 * into an Objects.Payment. ExportPayments holds the settings and hands them to a fresh
 * ExportPaymentsRuntime on each run. The runtime's Connect builds vendor, job and vendor credit
 * memo lookups once the base connection succeeds. ProcessRecord then uses these, together with the
 * account and inventory item lookups inherited from the base, to turn SDK references into ID
 * strings, using an empty string when a lookup yields no Id. Expense and invoice lines are
 * converted one by one, with amounts, quantities and prices rounded to two places.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;

using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Company = Sage.Peachtree.API.Company;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Export payments from Sage to XML.
    /// </summary>
    public class ExportPayments : BaseExportDocument
    {
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the ExportPayments class.
        /// </summary>
        public ExportPayments()
            : base()
        {
            Name = "Export Payments";

            OutputFile.Value = "sage_50_us_export_payments.xml";
        }

        /// <summary>
        /// Overrides implementation of base RunInternal to call export specific code
        /// </summary>
        /// <param name="progress"> IProgress object for the UI</param>
        /// <param name="log"> ILog object for the UI</param>
        /// <param name="input"> QuaberiaObject if it is chained to a task</param>
        /// <returns>Returns a list of the exported Payment objects</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime is created for each run and given the current settings,
            // DateTimeModified among them.
            var runtime = new ExportPaymentsRuntime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            };

            return runtime.Run(this, progress, log, input);
        }

        #endregion Public methods
    }

    public class ExportPaymentsRuntime : BaseExportDocumentRuntime<Sage.Peachtree.API.Payment, Objects.Payment>
    {
        #region Properties

        /// <summary>
        /// These lookups are null until Connect succeeds. ProcessRecord and the line helpers
        /// dereference them without checks, so Connect must run first.
        /// </summary>
        private VendorLookup m_VendorLookup;
        private JobLookup m_JobLookup;
        private VendorCreditMemoLookup m_VendorCreditMemoLookup;

        #endregion Properties

        #region Destructors

        ~ExportPaymentsRuntime()
        {
            m_VendorLookup = null;
            m_JobLookup = null;
            m_VendorCreditMemoLookup = null;
        }

        #endregion Destructors

        #region Public methods

        public override bool Connect()
        {
            // The lookups are built only after a successful base connection; on failure they stay
            // null and false is returned.
            bool blnRval = base.Connect();
            if (blnRval)
            {
                m_VendorLookup = ((Company)Connection.Company).VendorLookup();
                m_JobLookup = ((Company)Connection.Company).JobLookup();
                m_VendorCreditMemoLookup = ((Company)Connection.Company).VendorCreditMemoLookup();
            }
            return blnRval;
        }

        public override EntityList<Sage.Peachtree.API.Payment> GetList()
        {
            // The cast requires Connection.Company to be the SDK Company type.
            return ((Company)Connection.Company).Factories.PaymentFactory.List();
        }

        public override Objects.Payment ProcessRecord(Sage.Peachtree.API.Payment record)
        {
            // The base fills the shared document fields first, and this method only adds
            // payment-specific ones; m_AccountLookup is inherited from the base.
            Objects.Payment rtnVal = base.ProcessRecord(record);

            // Each reference is resolved to its ID string, using an empty string where the lookup
            // result has no Id.
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.DateSent = record.DateSent;
            rtnVal.DiscountAccountReference = m_AccountLookup.FromReference(record.DiscountAccountReference).Id ?? string.Empty;
            rtnVal.ElectronicIdentifier = record.ElectronicIdentifier;
            rtnVal.FundingAccount = record.FundingAccount;
            rtnVal.MainAddress = GetNameAndAddress(record.MainAddress);
            rtnVal.Memo = record.Memo;
            rtnVal.PaymentMethod = record.PaymentMethod;

            // Lines are appended in the order the SDK returns them: expense lines into
            // PaymentExpenseLines and invoice lines into PaymentInvoiceLines.
            foreach (Sage.Peachtree.API.PaymentExpenseLine lineItem in record.ApplyToExpenseLines)
            {
                rtnVal.PaymentExpenseLines.Add(GetPaymentExpenseLine(lineItem));
            }
            foreach (Sage.Peachtree.API.PaymentInvoiceLine line in record.ApplyToInvoiceLines)
            {
                rtnVal.PaymentInvoiceLines.Add(GetReceiptInvoiceLine(line));
            }

            return rtnVal;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Amount, quantity and unit price are rounded separately with banker's rounding, so Amount
        /// need not equal the rounded Quantity times the rounded UnitPrice.
        /// </summary>
        private Objects.PaymentExpenseLine GetPaymentExpenseLine(Sage.Peachtree.API.PaymentExpenseLine line)
        {
            return new Objects.PaymentExpenseLine()
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = System.Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = System.Math.Round(line.Quantity, 2),
                UnitPrice = System.Math.Round(line.UnitPrice, 2)
            };
        }

        /// <summary>
        /// The invoice reference is resolved through the vendor credit memo lookup; every other
        /// reference goes through the account or job lookups.
        /// </summary>
        private Objects.PaymentInvoiceLine GetReceiptInvoiceLine(Sage.Peachtree.API.PaymentInvoiceLine line)
        {
            return new Objects.PaymentInvoiceLine()
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = System.Math.Round(line.Amount, 2),
                AmountPaid = System.Math.Round(line.AmountPaid, 2),
                Description = line.Description,
                DiscountAccountReference = m_AccountLookup.FromReference(line.DiscountAccountReference).Id ?? string.Empty,
                DiscountAmount = System.Math.Round(line.DiscountAmount, 2),
                InvoiceReference = m_VendorCreditMemoLookup.FromReference(line.InvoiceReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty
            };
        }

        #endregion Private methods
    }
}
