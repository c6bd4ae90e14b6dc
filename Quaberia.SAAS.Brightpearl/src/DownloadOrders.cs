/*
 * Exports orders from the Brightpearl order resource, optionally filtered by order type and
 * status, and replaces the references inside each order with full objects. Initialize creates six
 * lookup helpers on the shared ApiClient and Deinitialize clears them, so the batch methods depend
 * on running between those calls. GetRelatedData gathers, per batch, the shipping methods, price
 * lists, warehouses, customer and supplier contacts and products that the orders point to, then
 * swaps each reference in place. ProcessRecords can attach payments to the whole batch, and
 * ProcessRecord adds custom fields and an external id to every order row.
 */
using ExportTypeEnum = Quaberia.SAAS.Brightpearl.Objects.ExportTypeEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Editors;
using System.Threading.Tasks;
using Quaberia.SAAS.Brightpearl.Objects;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.OptionProviders;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;

namespace Quaberia.SAAS.Brightpearl
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("brightpearl/export-orders.html")]
    public class DownloadOrders : BaseDownloadTask<Order>
    {
        #region Members
        /// <summary>
        /// These helpers hold values only between Initialize and Deinitialize, and GetRelatedData
        /// and ProcessRecords use them.
        /// </summary>
        private ContactLookupHelper _contactLookup;
        private PaymentLookupHelper _paymentLookupHelper;
        private PriceListLookupHelper _priceListLookup;
        private ProductLookupHelper _productLookup;
        private ShippingMethodLookupHelper _shippingMethodLookup;
        private WarehouseLookupHelper _warehouseLookup;
        #endregion

        #region Parameters
        [Category("Export Settings")]
        [DisplayName("Order Type ID")]
        [Description("Choose the type of orders to export.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderTypeOptionProvider, BrightPearlConnection>), typeof(UITypeEditor))]
        public QuaberiaObject OrderTypeId { get; set; }

        [Category("Export Settings")]
        [DisplayName("Order Status ID")]
        [Description("Choose the status of orders to export.")]
        [Editor(typeof(DynamicOptionTypeEditor<OrderStatusOptionProvider, BrightPearlConnection>), typeof(UITypeEditor))]
        public QuaberiaObject OrderStatusId { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Custom Fields")]
        [Description("Set to true to export custom field values.")]
        public Boolean DownloadCustomFields { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payments")]
        [Description("Set to true to export the customer/supplier payments associated with each sales/purchase order.")]
        public Boolean ExportPayments { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Both ids start as empty static values rather than null, because GetFilters casts them to
        /// text without a null check.
        /// </summary>
        public DownloadOrders() : base("brightpearl_export_orders.xml")
        {
            Name = "Export Orders";
            OrderTypeId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderStatusId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DownloadCustomFields = false;
            ExportPayments = false;
        }
        #endregion

        #region Method        

        protected override void Initialize()
        {
            // The contact helper is built for every contact type, because the same fetched list
            // has to resolve both customers and suppliers.
            _contactLookup = new ContactLookupHelper(this.ApiClient, ContactTypeEnum.Any);
            _paymentLookupHelper = new PaymentLookupHelper(this.ApiClient);
            _priceListLookup = new PriceListLookupHelper(this.ApiClient);
            _productLookup = new ProductLookupHelper(this.ApiClient);
            _shippingMethodLookup = new ShippingMethodLookupHelper(this.ApiClient);
            _warehouseLookup = new WarehouseLookupHelper(this.ApiClient);
        }

        protected override void Deinitialize()
        {
            _contactLookup = null;
            _paymentLookupHelper = null;
            _priceListLookup = null;
            _productLookup = null;
            _shippingMethodLookup = null;
            _warehouseLookup = null;
        }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.order;
        }

        protected override string GetResourcePath()
        {
            return "order";
        }

        protected override string GetIdFieldName()
        {
            return "orderId";
        }

        protected override List<string> GetFilters(ExportTypeEnum exportType)
        {
            var retVal = base.GetFilters(exportType);

            // A filter is added only when the text parses as an integer. "3" adds orderTypeId=3,
            // while empty or non-numeric text adds nothing, so all types pass.
            var orderTypeId = (String)OrderTypeId;
            if (Int32.TryParse(orderTypeId, out var typeId))
            {
                retVal.Add($"orderTypeId={typeId}");
            }

            var orderStatusId = (String)OrderStatusId;
            if (Int32.TryParse(orderStatusId, out var statusId))
            {
                retVal.Add($"orderStatusId={statusId}");
            }
            return retVal;
        }

        protected override void GetRelatedData(List<Order> records)
        {
            var shippingMethods = GetRelatedData(records, _shippingMethodLookup, r => r.delivery.shippingMethod);
            var priceLists = GetRelatedData(records, _priceListLookup, r => r.priceList);
            // Plain and cost price lists are merged into one list, so a single search serves both
            // fields below; a list referenced by both can appear twice, and FirstOrDefault takes
            // the first copy.
            priceLists.AddRange(GetRelatedData(records, _priceListLookup, r => r.costPriceList));
            var warehouses = GetRelatedData(records, _warehouseLookup, r => r.warehouse);
            // Customer and supplier contact ids are collected into one list, de-duplicated within
            // each role, so all contacts are fetched in a single GetRecords call.
            var customerIds = records.Where(r => r.parties != null && r.parties.customer != null && r.parties.customer.contact != null && r.parties.customer.contact.contactId.HasValue).Select(r => r.parties.customer.contact.contactId.Value).Distinct().ToList();
            customerIds.AddRange(records.Where(r => r.parties != null && r.parties.supplier != null && r.parties.supplier.contact != null && r.parties.supplier.contact.contactId.HasValue).Select(r => r.parties.supplier.contact.contactId.Value).Distinct().ToList());
            var contacts = _contactLookup.GetRecords(customerIds);
            // orderRows is a keyed map, so rows are flattened across all orders and only rows with
            // a product contribute an id.
            var productIds = records.SelectMany(r => r.orderRows).Where(r => r.Value.product != null).Select(r => r.Value.product.id.Value).Distinct().ToList();
            var products = _productLookup.GetRecords(productIds);

            foreach (var record in records)
            {
                // Each reference is replaced by the fetched object with the same id, or by null
                // when nothing matches.
                record.delivery.shippingMethod = shippingMethods.FirstOrDefault(r => r.id == record.delivery.shippingMethod?.id);
                record.priceList = priceLists.FirstOrDefault(r => r.id == record.priceList?.id);
                record.costPriceList = priceLists.FirstOrDefault(r => r.id == record.costPriceList?.id);
                record.warehouse = warehouses.FirstOrDefault(r => r.id == record.warehouse?.id);

                // Only the contact property is replaced, with the fetched contact whose id equals
                // the stub's contactId, and null if that contact was not returned.
                if (record.parties != null && record.parties.customer != null && record.parties.customer.contact != null)
                {
                    record.parties.customer.contact = contacts.FirstOrDefault(r => r.id == record.parties.customer.contact.contactId);
                }

                if (record.parties != null && record.parties.supplier != null && record.parties.supplier.contact != null)
                {
                    record.parties.supplier.contact = contacts.FirstOrDefault(r => r.id == record.parties.supplier.contact.contactId);
                }

                // Iterating Keys is safe here because only a property of each row object is
                // assigned; no dictionary entry is added or replaced, so the enumeration is not
                // invalidated.
                foreach (var key in record.orderRows.Keys)
                {
                    if (record.orderRows[key].product != null)
                    {
                        record.orderRows[key].product = products.FirstOrDefault(r => r.id == record.orderRows[key].product.id);
                    }
                }
            }
        }

        /// <summary>
        /// When payments are requested, they are looked up once for the whole batch rather than
        /// order by order.
        /// </summary>
        protected override void ProcessRecords(List<Order> records)
        {
            if (this.ExportPayments)
            {
                this._paymentLookupHelper.GetPaymentsForOrders(records);
            }
        }

        protected override void ProcessRecord(Order record)
        {
            if (this.DownloadCustomFields)
            {
                CustomFieldHelper.GetCustomFields(record, this.ApiClient, ServiceEnum.order, "order");
            }

            // Each row gets an externalId computed by GetExternalId from the row, its key as text
            // and the parent's Id. This runs whether or not custom fields were fetched.
            foreach (var row in record.orderRows)
            {
                row.Value.externalId = Core.RunTime.Truth.GetExternalId(row.Value, row.Key.ToString(), this.Parent.Id);
            }
        }
        #endregion
    }
}
