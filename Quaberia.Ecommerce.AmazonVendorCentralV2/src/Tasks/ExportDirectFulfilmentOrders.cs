/*
 * Exports direct fulfilment purchase orders in one of two modes: it fetches each listed purchase
 * order number one at a time, or it pages through orders created between CreatedSince and the
 * moment the run began. Initialise fixes the run's state, then GetNextPage and MorePages alternate
 * over it while ProcessRecord sees each returned order. Deinitialise moves CreatedSince forward
 * after a successful run. Whether the number list is present decides the mode for every later
 * step, including the API path that GetRestrictedResources declares. CreatedSince works as a
 * rolling watermark: the latest order date seen becomes the next run's starting point.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Model.DirectFulfillmentOrders_2021_12_28;
    using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Task("Export Direct Fulfilment Orders", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/export-direct-fulfilment-orders.html")]
    public class ExportDirectFulfilmentOrders : BaseExportTask<Order>
    {
        /// <summary>
        /// Continuation token from the last list response; null or empty means the filtered listing
        /// has no further pages.
        /// </summary>
        private string _nextToken;
        /// <summary>
        /// Parsed purchase order numbers; null selects the date-filtered listing, and any list
        /// selects one-order-per-page mode.
        /// </summary>
        private List<string> _purchaseOrderNumbers;
        /// <summary>
        /// Index of the next purchase order number to fetch; it also drives progress and MorePages
        /// in number mode.
        /// </summary>
        private int _currentPurchaseOrderIndex;
        /// <summary>
        /// Latest order date seen so far, held in UTC and starting at CreatedSince, so a run that
        /// returns no dated orders leaves the watermark where it was.
        /// </summary>
        private DateTime _workingCreatedDate;
        /// <summary>
        /// Upper bound on created dates, fixed once per run so that every page of the listing
        /// queries the same window.
        /// </summary>
        private DateTime _createdBefore;

        [Category("Export Settings")]
        [DisplayName("Created Since")]
        [Description("The rolling date to export records created since")]
        public DateTime CreatedSince { get; set; }

        [Category("Export Settings")]
        [DisplayName("Order Status")]
        [Description("Filter orders based on status. Valid values: 'New', 'Shipped', 'Accepted', 'Cancelled'. If left blank, the task will return purchase orders of any state.")]
        public Core.Objects.QuaberiaObject OrderStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Purchase Order Numbers")]
        [Description("Specify a list of purchase order numbers to filter the export to specific purchase orders. This setting will override all other export settings.")]
        public Core.Objects.QuaberiaObject PurchaseOrderNumbers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Ship From Party")]
        [Description("Filter the export based on the vendor warehouse identifier for the fulfillment warehouse. If left blank, the task will return data for all warehouses.")]
        public Core.Objects.QuaberiaObject ShipFromParty { get; set; }

        public ExportDirectFulfilmentOrders() : base("direct_fulfilment_orders")
        {
            Name = "Export Direct Fulfilment Orders";
            CreatedSince = DateTime.Today;
            OrderStatus = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            PurchaseOrderNumbers = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            ShipFromParty = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
        }

        protected override void Initialise()
        {
            _nextToken = null;
            _currentPurchaseOrderIndex = 0;
            // ProcessRecord compares order dates against this UTC value, and Deinitialise converts
            // the result back to local time.
            _workingCreatedDate = CreatedSince.ToUniversalTime();
            _createdBefore = DateTime.Now;
            _purchaseOrderNumbers = ParsePurchaseOrderNumbers(PurchaseOrderNumbers);
        }

        protected override List<RestrictedResource> GetRestrictedResources()
        {
            return new List<RestrictedResource>
            {
                new RestrictedResource
                {
                    // The path reads _purchaseOrderNumbers, so it names the single-order endpoint
                    // only if Initialise has already run.
                    Method = RestrictedResource.MethodEnum.GET,
                    Path = _purchaseOrderNumbers != null ? 
                        "/vendor/directFulfillment/orders/2021-12-28/purchaseOrders/{purchaseOrderNumber}" : 
                        "/vendor/directFulfillment/orders/2021-12-28/purchaseOrders"
                }
            };
        }

        protected override IEnumerable<Order> GetNextPage()
        {
            IEnumerable<Order> records;
            
            if (_purchaseOrderNumbers != null)
            {
                // Export specific purchase orders
                if (_currentPurchaseOrderIndex < _purchaseOrderNumbers.Count)
                {
                    // Number mode issues one request per page, so a list of n numbers takes n
                    // pages.
                    var order = Client.DirectFulfillmentOrders.GetPurchaseOrder(_purchaseOrderNumbers[_currentPurchaseOrderIndex]);
                    records = new List<Order> { order };
                    _currentPurchaseOrderIndex++;
                    // The float cast avoids integer division; with 3 numbers, the second fetch
                    // reports (int)(2/3f*100) = 66.
                    Parent.Progress.Update((int)((float)_currentPurchaseOrderIndex / _purchaseOrderNumbers.Count * 100));
                }
                else
                {
                    // Once the list is exhausted this returns an empty page rather than null.
                    records = new List<Order>();
                }
            }
            else
            {
                // Regular export with filters
                if (!String.IsNullOrEmpty(_nextToken))
                {
                    // Follow-up pages send only the date window, the sort order and the token; the
                    // status, warehouse, limit and detail options go only on the first request.
                    var response = Client.DirectFulfillmentOrders.GetPurchaseOrders(
                        createdAfter: CreatedSince,
                        createdBefore: _createdBefore,
                        sortOrder: "ASC",
                        nextToken: _nextToken);
                    
                    // A response without a Pagination block yields a null token, which MorePages
                    // treats as the last page.
                    _nextToken = response.Pagination?.NextToken;
                    records = response.Orders;
                }
                else
                {
                    // The first request carries the filters; blank settings are sent as null, and
                    // status is trimmed and upper-cased, so " shipped " goes out as "SHIPPED".
                    var response = Client.DirectFulfillmentOrders.GetPurchaseOrders(
                        createdAfter: CreatedSince,
                        createdBefore: _createdBefore,
                        shipFromPartyId: ShipFromParty.HasValue ? (string)ShipFromParty : null,
                        status: OrderStatus.HasValue ? ((string)OrderStatus).Trim().ToUpper() : null,
                        limit: PageSize,
                        sortOrder: "ASC",
                        includeDetails: true);
                    
                    _nextToken = response.Pagination?.NextToken;
                    records = response.Orders;
                }
            }

            return records;
        }

        protected override bool MorePages()
        {
            if (_purchaseOrderNumbers != null)
            {
                return _currentPurchaseOrderIndex < _purchaseOrderNumbers.Count;
            }
            // In filtered mode, pages continue only while the last response supplied a non-empty
            // token.
            return !String.IsNullOrEmpty(_nextToken);
        }

        protected override void ProcessRecord(Order record)
        {
            // Orders without details or without an order date leave the watermark unchanged;
            // otherwise the latest date wins, so orders at 09:00 and 14:30 after an 08:00 start
            // leave 14:30.
            if (record.OrderDetails?.OrderDate != null && record.OrderDetails.OrderDate.Value > _workingCreatedDate)
            {
                _workingCreatedDate = record.OrderDetails.OrderDate.Value;
            }
        }

        protected override void Deinitialise()
        {
            if (LastResult.Success())
            {
                // Only a successful run advances CreatedSince, so after a failure the next run
                // repeats the same window.
                CreatedSince = _workingCreatedDate.ToLocalTime();
            }
            
            // Clearing the state keeps a later run from inheriting a stale token or number list.
            _nextToken = null;
            _currentPurchaseOrderIndex = 0;
            _purchaseOrderNumbers = null;
        }
    }
}
