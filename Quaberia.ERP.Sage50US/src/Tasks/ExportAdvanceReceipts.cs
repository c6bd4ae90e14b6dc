/*
 * Exports Sage 50 US advance receipts. The task class copies its settings into a new runtime,
 * which extends the shared document mapping with the customer, main address, payment method, sales
 * representative and receipt lines.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportAdvanceReceiptsRuntime : BaseExportDocumentRuntime<AdvanceReceipt, Objects.AdvanceReceipt>
    {
        /// <summary>
        /// Only drops the reference to the customer lookup this class created.
        /// </summary>
        ~ExportAdvanceReceiptsRuntime()
        {
            m_CustomerLookup = null;
        }

        public override bool Connect()
        {
            var connected = base.Connect();
            if (connected)
            {
                // Built only after the base connect succeeds, because it needs Connection.Company;
                // ProcessRecord depends on it being set.
                m_CustomerLookup = Connection.Company.CustomerLookup();
            }
            return connected;
        }

        private CustomerLookup m_CustomerLookup = null;

        public override EntityList<AdvanceReceipt> GetList()
        {
            return Connection.Company.Factories.AdvanceReceiptFactory.List();
        }

        public override Objects.AdvanceReceipt ProcessRecord(AdvanceReceipt record)
        {
            var result = base.ProcessRecord(record);

            // A reference that resolves to no Id is written as an empty string rather than null.
            result.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            result.MainAddress = GetNameAndAddress(record.MainAddress);
            result.PaymentMethod = record.PaymentMethod;
            result.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;

            // Lines are mapped in the order the SDK collection returns them.
            foreach (var line in record.AdvanceReceiptLines)
            {
                result.AdvanceReceiptLines.Add(GetReceiptInvoiceLine(line));
            }

            return result;
        }

        private Objects.AdvanceReceiptLine GetReceiptInvoiceLine(AdvanceReceiptLine line)
        {
            return new Objects.AdvanceReceiptLine()
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = line.Amount,
                Description = line.Description,
            };

        }
    }

    public class ExportAdvanceReceipts : BaseExportDocument
    {
        public ExportAdvanceReceipts()
        {
            Name = "Export Advance Receipts";
            // Default output file name set on construction.
            OutputFile.Value = "sage_50_us_export_advance_receipts.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime is created for each run, so its lookups are unset and its counters
            // zero until Run connects; this task is passed in so Run can read its connection
            // pointer and write back the results.
            return new ExportAdvanceReceiptsRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
