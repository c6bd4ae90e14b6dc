/*
 * Exports purchase orders through the REST export base class. It passes the configured custom
 * field conditions into the request parameters and then attaches referenced records to the
 * returned orders. Order lines are fetched only when "purchaseOrderItems" is among the references
 * to fetch. Their own product, shipment method, warehouse and bin references are then resolved for
 * each order. Upgrade moves older saved settings forward one version step at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.TypeConverters;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Purchase Orders", "Workflow")]
    [HelpLink("velriren/export-purchase-orders.html")]
    public class ExportPurchaseOrders : BaseVelriRenRestExport<PurchaseOrder>
    {
        /// <summary>
        /// Copied into the request parameters by PopulateRequestParameters on each export, after
        /// any base-class conditions already there.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }

        /// <summary>
        /// Hidden from the property grid and kept only so Upgrade can read its saved value and
        /// convert it into a reference to fetch.
        /// </summary>
        [Browsable(false)]
        public bool ExportItemLines { get; set; }

        #region Constructors and Destructor

        public ExportPurchaseOrders()
        {
            Name = "Export Purchase Orders";
            // Starts empty so PopulateRequestParameters can add the list without a null check on a
            // newly created task.
            CustomFieldConditions = new List<Condition>();
            ExportItemLines = true;
        }

        #endregion

        #region Protected Functions

        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }

        protected override void ProcessRelatedRecords(IEnumerable<PurchaseOrder> records)
        {
            // Order lines are not part of the order response, so they are fetched only when this
            // reference is requested.
            if (ReferencesToFetch.Contains("purchaseOrderItems"))
            {
                foreach (var record in records)
                {
                    // Makes one request per order, building the item resource from the order id.
                    // So a run over 200 orders makes 200 extra calls before the item references
                    // are resolved.
                    record.purchaseOrderItems = Client.Get<PurchaseOrderItem>(Client.GetResource(typeof(PurchaseOrderItem), record.id), null).Data;

                    // Runs inside the loop, so each call covers only the lines just fetched for
                    // the current order.
                    ProcessRelatedRecords<PurchaseOrderItem, IvItemReference, CatalogItem>(record.purchaseOrderItems, "purchaseOrderItem/product", r => r.product);
                    ProcessRelatedRecords<PurchaseOrderItem, ShipmentMethodReference, ShipmentMethod>(record.purchaseOrderItems, "purchaseOrderItem/shipmentMethod", r => r.shipmentMethod);
                    ProcessRelatedRecords<PurchaseOrderItem, WarehouseReference, Warehouse>(record.purchaseOrderItems, "purchaseOrderItem/warehouse", r => r.warehouse);
                    ProcessRelatedRecords<PurchaseOrderItem, WarehouseBinReference, WarehouseBin>(record.purchaseOrderItems, "purchaseOrderItem/warehouseBin", r => r.warehouseBin);
                }
            }

            ProcessRelatedRecords<CompanyReference, Company>(records, "customerCompany", r => r.customerCompany);
            ProcessRelatedRecords<ContactReference, Contact>(records, "customerContact", r => r.customerContact);
            // The second selector gives the owning company id for the site, and the
            // null-conditionals let an order without a customer company yield a null id instead of
            // throwing.
            ProcessChildRecords<SiteReference, CompanySite>(records, "customerSite", r => r.customerSite, r => r?.customerCompany?.id);
            ProcessRelatedRecords<ShipmentMethodReference, ShipmentMethod>(records, "shipmentMethod", r => r.shipmentMethod);
            ProcessRelatedRecords<PurchaseOrderStatusReference, PurchaseOrderStatus>(records, "status", r => r.status);
            ProcessRelatedRecords<TaxCodeReference, TaxCode>(records, "taxCode", r => r.taxCode);
            ProcessRelatedRecords<BillingTermsReference, BillingTerms>(records, "terms", r => r.terms);
            ProcessRelatedRecords<CompanyReference, Company>(records, "vendorCompany", r => r.vendorCompany);
            ProcessRelatedRecords<ContactReference, Contact>(records, "vendorContact", r => r.vendorContact);
            ProcessChildRecords<SiteReference, CompanySite>(records, "vendorSite", r => r.vendorSite, r => r?.vendorCompany?.id);
            ProcessRelatedRecords<WarehouseReference, Warehouse>(records, "warehouse", r => r.warehouse);
            // Both selectors go through warehouse.record with null-conditionals at every step, so
            // an order without a warehouse, or whose warehouse record is not loaded, gives a null
            // site and company id.
            ProcessChildRecords<SiteReference, CompanySite>(records, "warehouse/site", r => r?.warehouse?.record?.site, r => r?.warehouse?.record?.company?.id);
            ProcessRelatedRecords<CurrencyReference, Currency>(records, "currency", r => r.currency);
        }

        #endregion

        public override void Upgrade(Version serializedVersion)
        {
            var version = new Version("2.22.4");

            // Steps run in ascending version order and each one moves serializedVersion forward.
            // If ShouldUpgrade holds for versions older than its second argument, a task saved at
            // 2.20 runs both steps, while one saved at 2.23 runs only the 2.24.0 step.
            if (ShouldUpgrade(serializedVersion, version))
            {
                Conditions = WhereSettings.Conditions;
                CustomFieldConditions = WhereSettings.CustomFieldConditions;
                serializedVersion = version;
            }

            // Migrate the static ExportItemLines setting to a dynamic reference setting
            // where ExportItemLines was previously set to true
            version = new Version("2.24.0");
            if (ShouldUpgrade(serializedVersion, version))
            {
                // Checking Contains first keeps the reference from being added twice when the task
                // already requests order lines.
                if (ExportItemLines && !ReferencesToFetch.Contains("purchaseOrderItems"))
                {
                    ReferencesToFetch.Add("purchaseOrderItems");
                }

                serializedVersion = version;
            }
        }
    }
}
