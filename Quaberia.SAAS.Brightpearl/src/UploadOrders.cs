/*
 * Imports Brightpearl orders. PerformLookups resolves the status, price lists, customer and
 * supplier contacts, warehouse, shipping method and each row's product to ids, then fills in row
 * tax codes and tax amounts. UploadRecord creates the order header, posts every row separately
 * under the new order id, and rebuilds the row dictionary keyed by returned row ids. It then
 * writes the order's custom fields. Rows that fail are kept in the dictionary under negative keys,
 * with their errors attached and logged, while the remaining rows continue.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaberia.SAAS.Brightpearl
{
    [Task("Import Orders", "Workflow")]
    [HelpLink("brightpearl/import-orders.html")]
    public class UploadOrders : BaseUploadTask<Order>
    {
        /// <summary>
        /// There are two ContactLookupHelper instances, one built for customers and one for
        /// suppliers. Each party is therefore resolved against its own contact type.
        /// </summary>
        private ContactLookupHelper _customerLookup;
        private ShippingMethodLookupHelper _shippingMethodLookup;
        private ContactLookupHelper _supplierLookup;
        private OrderStatusLookupHelper _orderStatusLookup;
        private PriceListLookupHelper _priceListLookup;
        private ProductLookupHelper _productLookup;
        private TaxCodeLookupHelper _taxCodeLookup;
        private WarehouseLookupHelper _warehouseLookup;

        /// <summary>
        /// When this has a value, a row whose product lookup yields no id is switched to a product
        /// carrying only this SKU.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Default SKU")]
        [Description("The SKU to use when the SKU specified in the XML doesn't exist in Brightpearl.")]
        public QuaberiaObject DefaultSku { get; set; }

        public UploadOrders()
            : base("brightpearl_import_orders_success.xml", "brightpearl_import_orders_fail.xml")
        {
            Name = "Import Orders";
            DefaultSku = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override void Initialize()
        {
            _customerLookup = new ContactLookupHelper(ApiClient, ContactTypeEnum.Customers);
            _shippingMethodLookup = new ShippingMethodLookupHelper(ApiClient);
            _supplierLookup = new ContactLookupHelper(ApiClient, ContactTypeEnum.Suppliers);
            _orderStatusLookup = new OrderStatusLookupHelper(ApiClient);
            _productLookup = new ProductLookupHelper(ApiClient);
            _priceListLookup = new PriceListLookupHelper(ApiClient);
            _taxCodeLookup = new TaxCodeLookupHelper(ApiClient);
            _warehouseLookup = new WarehouseLookupHelper(ApiClient);
        }

        protected override void Deinitialize()
        {
            _customerLookup = null;
            _shippingMethodLookup = null;
            _supplierLookup = null;
            _orderStatusLookup = null;
            _productLookup = null;
            _priceListLookup = null;
            _taxCodeLookup = null;
            _warehouseLookup = null;
        }

        protected override void PerformLookups(Order record)
        {
            if (record.orderStatus != null)
            {
                // The order's status holds orderStatusId, but the lookup takes an OrderStatus with
                // statusId. A temporary OrderStatus is built from the id and name, and the
                // resolved id is written back to orderStatusId.
                record.orderStatus.orderStatusId = _orderStatusLookup.GetId(new OrderStatus() { statusId = record.orderStatus.orderStatusId, name = record.orderStatus.name }, true);
            }

            if (record.priceList != null)
            {
                record.priceList.id = _priceListLookup.GetId(record.priceList, true);
            }

            if (record.costPriceList != null)
            {
                // The cost price list is resolved through the same price list helper as the sales
                // price list.
                record.costPriceList.id = _priceListLookup.GetId(record.costPriceList, true);
            }

            if (record.parties != null)
            {
                // A party is resolved only when both the party and its contact are present. The
                // resulting contactId is later used by GetTaxCodeAndTaxAmount to fetch that
                // contact.
                if (record.parties.customer != null && record.parties.customer.contact != null)
                {
                    record.parties.customer.contact.contactId = _customerLookup.GetId(record.parties.customer.contact, true);
                }

                if (record.parties.supplier != null && record.parties.supplier.contact != null)
                {
                    record.parties.supplier.contact.contactId = _supplierLookup.GetId(record.parties.supplier.contact, true);
                }
            }

            if (record.warehouse != null)
            {
                record.warehouse.id = _warehouseLookup.GetId(record.warehouse, true);
            }

            if (record.delivery != null && record.delivery.shippingMethod != null)
            {
                record.delivery.shippingMethod.id = _shippingMethodLookup.GetId(record.delivery.shippingMethod, true);
            }

            foreach (orderRow row in record.orderRows.Values)
            {
                if (row.product != null)
                {
                    // The second argument is true only when no default SKU is configured.
                    row.product.id = _productLookup.GetId(row.product, !DefaultSku.HasValue);

                    if (row.product.id == null && DefaultSku.HasValue)
                    {
                        // The replacement product keeps nothing from the original row product but
                        // the default SKU, and it is resolved again with true.
                        row.product = new Product() { identity = new Identity() { sku = (string)DefaultSku } };
                        row.product.id = _productLookup.GetId(row.product, true);
                    }

                    // This runs after the product and party ids above are set, because the tax
                    // fallback reads the contact by contactId and the product by its resolved id.
                    GetTaxCodeAndTaxAmount(record, row);
                }
            }
        }

        /// <summary>
        /// This fills in a missing row tax code, then a missing row tax amount. A tax code already
        /// on the row is kept. Otherwise the code comes from the party contact's tax code id, and
        /// failing that from the product's own tax code. A row tax that already has a value is
        /// never recalculated.
        /// </summary>
        private void GetTaxCodeAndTaxAmount(Order record, orderRow orderRow)
        {
            if (orderRow.rowValue != null && string.IsNullOrEmpty(orderRow.rowValue.taxCode))
            {
                Contact contact = null;

                // The customer contact is used if present, and the supplier only otherwise.
                // Neither is used when parties is null.
                if (record.parties != null)
                {
                    if (record.parties.customer?.contact != null)
                    {
                        contact = _customerLookup.GetRecord(record.parties.customer.contact.contactId);
                    }
                    else if (record.parties.supplier?.contact != null)
                    {
                        contact = _supplierLookup.GetRecord(record.parties.supplier.contact.contactId);
                    }
                }

                if (contact?.financialDetails != null)
                {
                    if (contact.financialDetails.taxCodeId.HasValue)
                    {
                        orderRow.rowValue.taxCode = _taxCodeLookup.GetRecord(contact.financialDetails.taxCodeId).code;
                    }
                }

                if (string.IsNullOrEmpty(orderRow.rowValue.taxCode))
                {
                    Product product = _productLookup.GetRecord(orderRow.product.id);

                    if (product?.financialDetails?.taxCode != null)
                    {
                        orderRow.rowValue.taxCode = product.financialDetails.taxCode.code;
                    }
                }
            }

            // Tax is calculated only when a tax code is now known, no row tax value exists, and a
            // net value is present.
            if (orderRow.rowValue != null && !string.IsNullOrEmpty(orderRow.rowValue.taxCode) && (orderRow.rowValue.rowTax == null || !orderRow.rowValue.rowTax.value.HasValue) && orderRow.rowValue.rowNet != null && orderRow.rowValue.rowNet.value.HasValue)
            {
                // The code string is turned back into a tax code record so its rate can be read.
                // The rate is also copied onto the row as taxRate.
                TaxCode taxCode = _taxCodeLookup.GetRecord(_taxCodeLookup.GetId(new TaxCode() { code = orderRow.rowValue.taxCode }, true));

                orderRow.rowValue.taxRate = taxCode.rate;
                orderRow.rowValue.rowTax = new CurrencyValue();
                // The result is net / 100 * rate rounded to two places. For example, a net of
                // 19.99 at rate 20 gives 3.998, which rounds to 4.00. A tax code without a rate
                // gives 0.
                orderRow.rowValue.rowTax.value = taxCode.rate.HasValue ? Math.Round(orderRow.rowValue.rowNet.value.Value / 100 * taxCode.rate.Value, 2) : 0.00d;
            }
        }

        protected override void UploadRecord(Order record)
        {
            // The header is posted first because each row is posted to a path that contains the
            // new order id.
            record.id = ApiClient.Post(ServiceEnum.order, "order", record);
            var processedOrderRows = new SerializableDictionary<int, orderRow>();

            foreach (var item in record.orderRows)
            {
                try
                {
                    // The response is the created row's id. It becomes the row's key, replacing
                    // the key the row had on input.
                    var response = ApiClient.Post(ServiceEnum.order, $"order/{record.id}/row", item.Value);

                    processedOrderRows.Add(response, item.Value);

                    if (!string.IsNullOrEmpty(item.Value.externalId))
                    {
                        // Rows with an externalId are recorded in Truth, mapping the new row id to
                        // that externalId under the parent's Id.
                        Core.RunTime.Truth.InsertRecord(item.Value, response.ToString(), item.Value.externalId, Parent.Id);
                    }
                }
                catch (ConnectionException)
                {
                    // A connection failure ends the whole upload of this order. The rows not yet
                    // posted are skipped, and orderRows and the custom fields are left unchanged.
                    throw;
                }
                catch (BrightpearlException ex)
                {
                    // Brightpearl errors are attached to the row itself and logged one message
                    // each. The row is then kept as failed rather than stopping the other rows.
                    item.Value.errors.AddRange(ex.Errors.errors);

                    foreach (var error in ex.Errors.errors)
                    {
                        Parent.Log.Error($"Error uploading order row {item.Key} on {GetFriendlyRecordIdentifier(record)}: {error.message}");
                    }

                    AddFailedItemToDictionary(processedOrderRows, item);
                }
                catch (Exception ex)
                {
                    Parent.Log.Error($"Error uploading order row {item.Key} on {GetFriendlyRecordIdentifier(record)}:", ex);
                    AddFailedItemToDictionary(processedOrderRows, item);
                }
            }

            // The order now holds the posted rows under their returned ids and the failed rows
            // under negative keys.
            record.orderRows = processedOrderRows;

            CustomFieldHelper.SetCustomFields(record, ApiClient, ServiceEnum.order, "order", Parent.Log, GetFriendlyRecordIdentifier(record));
        }

        /// <summary>
        /// This stores a failed row under the first unused key counting down from -1, dropping its
        /// original key. For example, with keys 101, -1 and -2 already present, the row goes in at
        /// -3.
        /// </summary>
        private static void AddFailedItemToDictionary(SerializableDictionary<int, orderRow> processedOrderRows, KeyValuePair<int, orderRow> item)
        {
            var index = -1;

            while (processedOrderRows.ContainsKey(index))
            {
                index--;
            }

            processedOrderRows.Add(index, item.Value);
        }

        protected override string GetFriendlyRecordIdentifier(Order record)
        {
            // The order reference is used when present; otherwise the base task's label is used.
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"order with reference '{record.reference}'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
