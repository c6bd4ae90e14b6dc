/*
 * Exports Sage 50 US vendor payments to XML through the SDK document export base class. The task
 * copies its settings, including the modified-date setting, into a new runtime. After the base
 * Connect succeeds, the runtime builds vendor, job and vendor-credit-memo lookups. ProcessRecord
 * then turns SDK references into display ids and adds one output line for every expense line and
 * every invoice line applied.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Configurable task with the default output file "sage_50_us_export_payments.xml". Filtering
    /// and date settings come from BaseExportDocument.
    /// </summary>
    public class ExportPayments : BaseExportDocument
    {
        public ExportPayments()
        {
            Name = "Export Payments";
            OutputFile.Value = "sage_50_us_export_payments.xml";
        }

        /// <summary>
        /// Passes the filter and DateTimeModified settings to a new runtime for each run.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPaymentsRuntime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }

    /// <summary>
    /// The lookup fields stay null until Connect succeeds, and ProcessRecord dereferences them, so
    /// records must only be processed after a successful Connect.
    /// </summary>
    public class ExportPaymentsRuntime : BaseExportDocumentRuntime<Sage.Peachtree.API.Payment, Payment>
    {
        private VendorLookup m_VendorLookup = null;
        private JobLookup m_JobLookup = null;
        private VendorCreditMemoLookup m_VendorCreditMemoLookup = null;

        /// <summary>
        /// The finalizer only drops the lookup references and releases nothing else.
        /// </summary>
        ~ExportPaymentsRuntime()
        {
            m_VendorLookup = null;
            m_JobLookup = null;
            m_VendorCreditMemoLookup = null;
        }

        public override bool Connect()
        {
            bool rtnVal = base.Connect();
            
            // The lookups are built only when the base connection succeeded. If it fails, false is
            // returned and the fields stay null.
            if(rtnVal)
            {
                m_VendorLookup = Connection.Company.VendorLookup();
                m_JobLookup = Connection.Company.JobLookup();
                m_VendorCreditMemoLookup = Connection.Company.VendorCreditMemoLookup();
            }

            return rtnVal;
        }

        /// <summary>
        /// Lists every payment from the company's PaymentFactory. Filtering is left to the base
        /// runtime.
        /// </summary>
        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.Payment> GetList()
        {
            return Connection.Company.Factories.PaymentFactory.List();
        }

        /// <summary>
        /// Starts from the fields the base runtime fills, then adds the payment-specific ones. A
        /// reference that resolves to no id is written as an empty string, never null.
        /// </summary>
        public override Payment ProcessRecord(Sage.Peachtree.API.Payment record)
        {
            var rtnVal = base.ProcessRecord(record);

            // m_AccountLookup and m_InventoryItemLookup are not declared in this class and come
            // from the base runtime.
            rtnVal.VendorReference = m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            rtnVal.DateSent = record.DateSent;
            rtnVal.DiscountAccountReference = m_AccountLookup.FromReference(record.DiscountAccountReference).Id ?? string.Empty;
            rtnVal.ElectronicIdentifier = record.ElectronicIdentifier;
            rtnVal.FundingAccount = record.FundingAccount;
            rtnVal.MainAddress = GetNameAndAddress(record.MainAddress);
            rtnVal.Memo = record.Memo;
            rtnVal.PaymentMethod = record.PaymentMethod;

            // Expense lines and invoice lines go into separate collections, each in the order the
            // SDK lists them.
            foreach (var line in record.ApplyToExpenseLines)
            {
                rtnVal.PaymentExpenseLines.Add(GetPaymentExpenseLine(line));
            }
            
            foreach (var line in record.ApplyToInvoiceLines)
            {
                rtnVal.PaymentInvoiceLines.Add(GetReceiptInvoiceLine(line));
            }

            return rtnVal;
        }

        /// <summary>
        /// Amount, quantity and unit price are rounded to 2 places with Math.Round. Unresolved
        /// account, item or job references become empty strings.
        /// </summary>
        private PaymentExpenseLine GetPaymentExpenseLine(Sage.Peachtree.API.PaymentExpenseLine line)
        {
            return new PaymentExpenseLine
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
        /// Invoice references are resolved through the vendor credit memo lookup, and discount and
        /// paid amounts are rounded to 2 places.
        /// </summary>
        private PaymentInvoiceLine GetReceiptInvoiceLine(Sage.Peachtree.API.PaymentInvoiceLine line)
        {
            return new PaymentInvoiceLine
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
    }
}
