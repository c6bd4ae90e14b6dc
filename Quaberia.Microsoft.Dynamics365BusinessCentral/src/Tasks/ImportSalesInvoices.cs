/*
 * Imports sales invoices through the shared sales document import. When the data names a sales
 * order only through an order object, the invoice is linked to that existing order. After import,
 * each invoice can be posted, sent, or both. The order lookup is created before base.Initialise
 * and cleared before base.Deinitialise, so PrepareRecordForImport only works between those calls.
 * Both flags set gives a single PostAndSend call, one flag gives just that action, and any failure
 * is logged as a warning instead of being thrown.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Sales Invoices", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-sales-invoices.html")]
    public class ImportSalesInvoices : BaseSalesDocumentImport<SalesInvoice, SalesInvoiceLine, SalesInvoiceApi, SalesInvoiceLineApi>
    {
        #region Properties

        /// <summary>
        /// Searches sales orders through Client.SalesOrders to turn the invoice's Order object into
        /// an order id.
        /// </summary>
        private SalesDocumentLookup<SalesOrder, SalesOrderLine, SalesOrderApi> _orderLookup;

        [Category("Import Settings")]
        [DisplayName("Auto Post")]
        [Description("Set to true to automatically post each sales invoice.")]
        public bool AutoPost { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Send")]
        [Description("Set to true to automatically send each sales invoice.")]
        public bool AutoSend { get; set; }

        #endregion

        #region Constructors

        public ImportSalesInvoices() : base("sales_invoices")
        {
            Name = "Import Sales Invoices";
            AutoPost = false;
            AutoSend = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override void Initialise()
        {
            _orderLookup = new SalesDocumentLookup<SalesOrder, SalesOrderLine, SalesOrderApi>(Client.SalesOrders);
            base.Initialise();
        }

        protected override void Deinitialise()
        {
            _orderLookup = null;
            base.Deinitialise();
        }

        protected override SalesInvoiceApi GetApi()
        {
            return Client.SalesInvoices;
        }

        protected override SalesInvoiceLineApi GetLineApi()
        {
            return Client.SalesInvoiceLines;
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// The lookup runs only when both OrderId and OrderNumber are missing. For example, an
        /// invoice with OrderNumber "SO-1001" is passed to the base as it is. The resolved id is
        /// written onto the incoming record before the base preparation.
        /// </summary>
        protected override SalesInvoice PrepareRecordForImport(SalesInvoice record)
        {
            // If we have a sales order in the data we need to try and link to it
            if (!record.OrderId.HasValue &&
                string.IsNullOrEmpty(record.OrderNumber))
                record.OrderId = _orderLookup.GetIdAsGuid(record.Order, Parent.Log, true);

            return base.PrepareRecordForImport(record);
        }

        /// <summary>
        /// Chooses one call from the flags: both set gives PostAndSend, only AutoPost gives Post,
        /// and only AutoSend gives Send.
        /// </summary>
        protected override void PostProcessRecord(SalesInvoice importedRecord)
        {
            if (AutoPost || AutoSend)
            {
                // The action is assigned before each call, so the warning says which of the three
                // actions failed.
                string action = null;
                try
                {
                    if (AutoPost && AutoSend)
                    {
                        action = "posted and sent";
                        Client.SalesInvoices.PostAndSend(importedRecord.Id);
                    }
                    else if (AutoPost)
                    {
                        action = "posted";
                        Client.SalesInvoices.Post(importedRecord.Id);
                    }
                    else
                    {
                        action = "sent";
                        Client.SalesInvoices.Send(importedRecord.Id);
                    }

                    Parent.Log.Debug($"Successfully {action} the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"The {importedRecord.GetFriendlyIdentifier()} could not be {action}: {e.Message}");
                }
            }
        }

        #endregion
    }
}
