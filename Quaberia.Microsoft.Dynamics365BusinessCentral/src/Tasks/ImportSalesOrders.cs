/*
 * Imports sales orders through the shared sales document import, using the order and order line
 * APIs. When AutoShipAndInvoice is set, each imported order is shipped and invoiced with one API
 * call. If that call fails, the exception message is logged as a warning and not rethrown, and the
 * order stays imported without being shipped.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Sales Orders", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-sales-orders.html")]
    public class ImportSalesOrders : BaseSalesDocumentImport<SalesOrder, SalesOrderLine, SalesOrderApi, SalesOrderLineApi>
    {
        #region Properties

        [Category("Import Settings")]
        [DisplayName("Auto Ship And Invoice")]
        [Description("Set to true to automatically ship and invoice each sales order.")]
        public bool AutoShipAndInvoice { get; set; }

        #endregion

        #region Constructors

        public ImportSalesOrders() : base("sales_orders")
        {
            Name = "Import Sales Orders";
            AutoShipAndInvoice = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        protected override SalesOrderApi GetApi()
        {
            return Client.SalesOrders;
        }

        protected override SalesOrderLineApi GetLineApi()
        {
            return Client.SalesOrderLines;
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Uses the Id on the imported record, so shipping always targets the order as it exists on
        /// the server after import.
        /// </summary>
        protected override void PostProcessRecord(SalesOrder importedRecord)
        {
            if (AutoShipAndInvoice)
            {
                try
                {
                    Client.SalesOrders.ShipAndInvoice(importedRecord.Id);
                    Parent.Log.Debug($"Successfully shipped and invoiced the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"Failed to ship and invoice the {importedRecord.GetFriendlyIdentifier()}: {e.Message}");
                }
            }
        }

        #endregion
    }
}
