/*
 * Exports sales orders through the date-filterable download task and can enrich each order with
 * its customer, the definitions of the custom options chosen on its items, a product record per
 * item, and its shipments. Initialise builds the customer and product helpers and empties a
 * sku-keyed cache of option definitions, so each product's options are requested at most once per
 * run. ProcessRecord applies the enrichments in that order on the same record. Customer and
 * product lookups pass IgnoreRelatedRecordErrors to the helpers, while the custom option and
 * shipment steps catch their own errors and either warn or rethrow depending on that flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("magento-v2/export-orders.html")]
    public class DownloadOrders : BaseMagentoV2DateFilterableDownloadTask<SalesOrder>
    {
        [Category("Export Settings")]
        [DisplayName("Export Customers")]
        [Description("Optionally export the related customer record to the record.")]
        public bool ExportCustomer { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Products")]
        [Description("Optionally export the related product record for each order item.")]
        public bool ExportProducts { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Custom Options")]
        [Description("Optionally export details of customisable options selected for each order item.")]
        public bool ExportCustomOptions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Shipments")]
        [Description("Optionally export the related shipments for each order.")]
        public bool ExportShipments { get; set; }

        [Category("Export Settings")]
        [DisplayName("Ignore Related Record Errors")]
        [Description("Set to true to ignore any errors that occur when fetching related records and continue the export regardless.")]
        public bool IgnoreRelatedRecordErrors { get; set; }

        public DownloadOrders()
        : base("magento_export_orders.xml")
        {
            this.Name = "Export Orders";

            this.ExportCustomer = false;
            this.ExportProducts = false;
            this.ExportCustomOptions = false;
            this.ExportShipments = false;
            IgnoreRelatedRecordErrors = false;
        }

        protected override string GetResource()
        {
            return "orders";
        }

        protected override void Initialise()
        {
            _customerHelper = new CustomerHelper(this.ApiClient);
            _productHelper = new ProductHelper(this.ApiClient);
            // An existing cache is cleared rather than replaced, so option definitions from a
            // previous run are not reused.
            if (ProductCustomOptionCache == null)
            {
                ProductCustomOptionCache = new Dictionary<string, List<Objects.CatalogDataProductCustomOption>>();
            }
            else
            {
                ProductCustomOptionCache.Clear();
            }
        }

        protected internal override void ProcessRecord(SalesOrder record)
        {
            base.ProcessRecord(record);

            if (this.ExportCustomer)
            {
                record.customer = _customerHelper.GetCustomerFromOrder(record, this.Parent.Log, IgnoreRelatedRecordErrors);
            }

            if (this.ExportCustomOptions)
            {
                // Order items are fetched again from orders/items, filtered on this order's id.
                // Each fetched item with custom options gets them resolved against the product's
                // option definitions, and its product_option then replaces the one on the matching
                // item of the exported order.
                try
                {
                    var request = new MagentoRestRequest();
                    request.Resource = $"orders/items";
                    var filter = new Filter
                    {
                        Field = "order_id",
                        Value = record.entity_id.HasValue ? (QuaberiaObject)record.entity_id.Value : null,
                        condition_type_enum = ConditionTypeEnum.Equal
                    };
                    var filterGroup = new SearchCriteria();

                    filterGroup.filter_groups.Add(
                        new FilterGroup
                        {
                            filters = new List<Filter> { filter }
                        });

                    request.AddSearchCriteria(filterGroup);

                    var items = this.ApiClient.Execute<ListResponse<SalesDataOrderItem>>(request)
                        ?.Data?.items;

                    foreach (var item in items)
                    {
                        // Items are matched on item_id, and a fetched item with no counterpart on
                        // the order is skipped.
                        var currentItem = record.items.FirstOrDefault(i => i.item_id == item.item_id);
                        if (currentItem != null)
                        {
                            if (item?.product_id != null)
                            {
                                int productId = item.product_id.Value;
                                // The product lookup and the option fetch only happen for items
                                // that carry at least one custom option.
                                if (item?.product_option?.extension_attributes?.custom_options?.Length > 0)
                                {
                                    var product = _productHelper.GetProduct(productId, this.Parent.Log, IgnoreRelatedRecordErrors);

                                    if (product != null)
                                    {
                                        // Option definitions are cached by sku: if two orders in
                                        // the run contain the same product, the
                                        // products/{sku}/options request is sent only for the
                                        // first.
                                        if (!ProductCustomOptionCache.ContainsKey(product.sku))
                                        {
                                            var productRequest = new MagentoRestRequest();
                                            // The sku is escaped because it becomes a path
                                            // segment, where characters such as a slash or a space
                                            // would change the URL.
                                            productRequest.Resource = $"products/{Uri.EscapeDataString(product.sku)}/options";
                                            var response = this.ApiClient.Execute<List<Objects.CatalogDataProductCustomOption>>(productRequest);
                                            ProductCustomOptionCache[product.sku] = response.Data;
                                        }

                                        var productOptions = ProductCustomOptionCache[product.sku];

                                        foreach (var customOption in item.product_option.extension_attributes.custom_options)
                                        {
                                            // Order items carry option_id as a string while the
                                            // definitions use an integer. A non-numeric id leaves
                                            // option unset, and an id with no matching definition
                                            // sets it to null.
                                            if (Int32.TryParse(customOption.option_id, out int optionId))
                                            {
                                                customOption.option = productOptions.FirstOrDefault(o => o.option_id == optionId);
                                            }
                                        }

                                        currentItem.product_option = item.product_option;
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // A failure anywhere in this step either becomes a warning, so the order is
                    // still exported, or is rethrown wrapped with the order id.
                    if (IgnoreRelatedRecordErrors)
                    {
                        this.Parent.Log.Warning($"Lookup failed for the custom options for order '{record.entity_id}': {e.Message}");
                    }
                    else
                    {
                        throw new Exception($"Lookup failed for the custom options for order '{record.entity_id}'", e);
                    }
                }
            }

            if (ExportProducts && record != null)
            {
                // Each item's product is looked up through the helper, which receives the
                // ignore-errors flag.
                if (record.items?.Length > 0)
                {
                    foreach (var item in record.items)
                    {
                        item.product = _productHelper.GetProduct(item?.product_id, this.Parent.Log, IgnoreRelatedRecordErrors);
                    }
                }
            }

            // Shipments are only requested for orders with an id and at least one item with
            // qty_shipped above zero. Items shipped 0 and 2 trigger the query, while all-zero or
            // null quantities leave shipments untouched.
            if (ExportShipments && record?.entity_id != null)
            {
                int orderID = record.entity_id.Value;

                // The comparison with true is needed because the null-conditional chain yields a
                // nullable bool, and a null items array counts as nothing shipped.
                if (record?.items?.Any(i => i?.qty_shipped > 0) == true)
                {
                    try
                    {
                        var request = new MagentoRestRequest();

                        request.Resource = "shipments";
                        var filter = new Filter
                        {
                            Field = "order_id",
                            Value = orderID,
                            condition_type_enum = ConditionTypeEnum.Equal
                        };

                        var filterGroup = new SearchCriteria
                        {
                            filter_groups = new List<FilterGroup>
                        {
                            new FilterGroup
                            {
                                filters = new List<Filter> { filter }
                            }
                        }
                        };

                        request.AddSearchCriteria(filterGroup);

                        var response = this.ApiClient.Execute<ListResponse<Shipment>>(request);

                        // Left null when the response carries no data or no items.
                        record.shipments = response.Data?.items?.ToArray();
                    }
                    catch (Exception e)
                    {
                        // This mirrors the custom option step: warn and continue, or wrap the
                        // error with the order id and rethrow.
                        if (IgnoreRelatedRecordErrors)
                        {
                            this.Parent.Log.Warning($"Lookup failed for the shipments for order '{orderID}': {e.Message}");
                        }
                        else
                        {
                            throw new Exception($"Lookup failed for the shipments for order '{orderID}'", e);
                        }
                    }
                }
            }
        }

        private CustomerHelper _customerHelper;
        private ProductHelper _productHelper;
        /// <summary>
        /// Maps a product sku to its custom option definitions. It is filled lazily in
        /// ProcessRecord and reset by Initialise.
        /// </summary>
        private Dictionary<string, List<Objects.CatalogDataProductCustomOption>> ProductCustomOptionCache;
    }
}
