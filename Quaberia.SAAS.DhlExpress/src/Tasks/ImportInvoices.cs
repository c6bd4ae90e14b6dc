/*
 * Imports invoice records: for each one, the base import loop calls ProcessRecord, which uploads
 * the record's invoice data against its tracking number.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest;

namespace Quaberia.SAAS.DhlExpress.Tasks
{
    [Serializable]
    [HelpLink("https://docs.quaberia.com/workflow/dhl-express/import-invoices.html")]
    public class ImportInvoices : BaseImportTask<Invoice>
    {
        #region Constructors

        public ImportInvoices() : base("invoice")
        {
            Name = "Import Invoices";
        }

        #endregion

        #region BaseImportTask Members

        /// <summary>
        /// The API result is kept on the record. Success is reported whenever the upload returns,
        /// and a thrown error fails the record in the base loop.
        /// </summary>
        protected override bool ProcessRecord(Invoice record)
        {
            record.Response = Client.Shipment.UploadInvoiceData(record.ShipmentTrackingNumber, record.InvoiceData);
            return true;
        }

        #endregion
    }
}
