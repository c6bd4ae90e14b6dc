/*
 * Maps each Sage AdvanceReceipt onto the exported AdvanceReceipt object; the Objects prefix tells
 * the two same-named types apart. Once the base Connect succeeds it builds a customer lookup.
 * ProcessRecord uses that lookup together with the inherited employee and account lookups to turn
 * SDK references into ids, which are empty when unresolved.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportAdvanceReceiptsRuntime : BaseExportDocumentRuntime<AdvanceReceipt, Objects.AdvanceReceipt>
    {
        private CustomerLookup m_CustomerLookup;

        ~ExportAdvanceReceiptsRuntime()
        {
            m_CustomerLookup = null;
        }

        /// <summary>
        /// The lookup needs Connection.Company, so it is built only when base.Connect returns true.
        /// </summary>
        public override bool Connect()
        {
            bool returnValue = base.Connect();
            if (returnValue)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
            }
            return returnValue;
        }

        public override EntityList<AdvanceReceipt> GetList()
        {
            return Connection.Company.Factories.AdvanceReceiptFactory.List();
        }

        public override Objects.AdvanceReceipt ProcessRecord(AdvanceReceipt record)
        {
            // Starts from the base implementation's result and adds the receipt-specific fields
            // and lines.
            Objects.AdvanceReceipt quaberiaRecord = base.ProcessRecord(record);

            quaberiaRecord.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            quaberiaRecord.MainAddress = GetNameAndAddress(record.MainAddress);
            quaberiaRecord.PaymentMethod = record.PaymentMethod;
            quaberiaRecord.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;

            // Lines keep the order of the SDK collection.
            foreach (var line in record.AdvanceReceiptLines)
            {
                quaberiaRecord.AdvanceReceiptLines.Add(GetReceiptInvoiceLine(line));
            }
            return quaberiaRecord;
        }

        /// <summary>
        /// Converts one receipt line, resolving its account reference to an id or an empty string.
        /// </summary>
        private Objects.AdvanceReceiptLine GetReceiptInvoiceLine(AdvanceReceiptLine line)
        {
            Objects.AdvanceReceiptLine returnValue = new Objects.AdvanceReceiptLine
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = line.Amount,
                Description = line.Description
            };
            return returnValue;
        }
    }
}
