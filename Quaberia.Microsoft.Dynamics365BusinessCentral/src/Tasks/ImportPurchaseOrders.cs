/*
 * Imports purchase orders through the shared purchase document import. It first resolves payment
 * term and shipment method codes to ids with two code lookups, and it can receive and invoice each
 * order after import. Initialise creates the lookups before it calls the base, and Deinitialise
 * clears them before it calls the base, so PrepareRecordForImport only works between those calls.
 * The record that is sent for import carries only the resolved ids, with the nested payment term
 * and shipment method objects removed.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/documentation/dynamics-365-business-central/import-purchase-orders.html")]
    public class ImportPurchaseOrders : BasePurchaseDocumentImport<PurchaseOrder, PurchaseOrderLine, PurchaseOrderApi, PurchaseOrderLineApi>
    {
        #region Properties

        /// <summary>
        /// Both code lookups are created in Initialise and set to null in Deinitialise.
        /// </summary>
        private ByCodeLookup<PaymentTerm, PaymentTermApi> _paymentTermsLookup;
        private ByCodeLookup<ShipmentMethod, ShipmentMethodApi> _shipmentMethodLookup;

        [Category("Import Settings")]
        [DisplayName("Auto Receive And Invoice")]
        [Description("Set to true to automatically receive and invoice each purchase order")]
        public bool AutoReceiveAndInvoice { get; set; }

        #endregion

        #region Constructors

        public ImportPurchaseOrders() : base("purchase_orders")
        {
            Name = "Import Purchase Orders";
            AutoReceiveAndInvoice = false;
        }

        #endregion

        #region ImportTaskBase Implementation

        /// <summary>
        /// This class's own lookups are set up before base.Initialise runs.
        /// </summary>
        protected override void Initialise()
        {
            _paymentTermsLookup = new ByCodeLookup<PaymentTerm, PaymentTermApi>(Client.PaymentTerms);
            _shipmentMethodLookup = new ByCodeLookup<ShipmentMethod, ShipmentMethodApi>(Client.ShipmentMethods);
            base.Initialise();
        }

        protected override void Deinitialise()
        {
            _paymentTermsLookup = null;
            _shipmentMethodLookup = null;
            base.Deinitialise();
        }

        protected override PurchaseOrderApi GetApi()
        {
            return Client.PurchaseOrders;
        }

        protected override PurchaseOrderLineApi GetLineApi()
        {
            return Client.PurchaseOrderLines;
        }

        #endregion

        #region BaseImportTask Overrides

        /// <summary>
        /// Ids that are already present are kept, and only missing ids are looked up from the
        /// nested objects. The ids are written onto the incoming record before the base preparation
        /// runs. For example, if PaymentTermsId is set and ShipmentMethodId is null, only the
        /// shipment method lookup runs.
        /// </summary>
        protected override PurchaseOrder PrepareRecordForImport(PurchaseOrder record)
        {
            // Look for the payment term by code since this is what comes in the export, but we want the ID for matching
            if (!record.PaymentTermsId.HasValue)
            {
                record.PaymentTermsId = _paymentTermsLookup.GetIdAsGuid(record.PaymentTerm, Parent.Log, true);
            }

            // Look for the shipment method by code since this is what comes in the export, but we want the ID for matching
            if (!record.ShipmentMethodId.HasValue)
            {
                record.ShipmentMethodId = _shipmentMethodLookup.GetIdAsGuid(record.ShipmentMethod, Parent.Log, true);
            }

            // The nested objects are cleared on the record returned by the base preparation, after
            // the ids have been resolved, so the result carries ids but not the objects.
            PurchaseOrder copy = base.PrepareRecordForImport(record);
            copy.PaymentTerm = null;
            copy.ShipmentMethod = null;
            return copy;
        }

        /// <summary>
        /// Called only when AutoReceiveAndInvoice is set, with the imported order's Id. A failure
        /// is logged as a warning and not rethrown, so the order stays imported.
        /// </summary>
        protected override void PostProcessRecord(PurchaseOrder importedRecord)
        {
            if (AutoReceiveAndInvoice)
            {
                try
                {
                    Client.PurchaseOrders.ReceiveAndInvoice(importedRecord.Id);
                    Parent.Log.Debug($"Successfully received and invoiced the {importedRecord.GetFriendlyIdentifier()}");
                }
                catch (Exception e)
                {
                    Parent.Log.Warning($"The {importedRecord.GetFriendlyIdentifier()} could not be received and invoiced: {e.Message}");
                }
            }
        }

        #endregion
    }
}
