/*
 * Exports direct fulfilment packing slips in one of two modes: one slip per listed purchase order
 * number, or a walk over the span from CreatedSince to the run's start time in windows of at most
 * seven days. Initialise counts the windows the span needs and sets up the first one. GetNextPage
 * pages through the current window with continuation tokens and counts the window as finished when
 * no token comes back. MorePages then moves to the next window, so it changes state as well as
 * answering. After a successful run, CreatedSince becomes the run's start time.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Model.DirectFulfillmentShipping_2021_12_28;
    using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Task("Export Direct Fulfilment Packing Slips", "Workflow")]
    [HelpLink("amazon-vendor-central-v2/export-direct-fulfilment-packing-slips.html")]
    public class ExportDirectFulfilmentPackingSlips : BaseExportTask<PackingSlip>
    {
        private string _nextToken;
        private List<string> _purchaseOrderNumbers;
        /// <summary>
        /// In number mode this counts the purchase order numbers already fetched; in date mode it
        /// counts the windows already finished.
        /// </summary>
        private int _exportsDone;
        /// <summary>
        /// Window length of seven days; it is set only in date mode.
        /// </summary>
        private TimeSpan _maxDateRange;
        /// <summary>
        /// Start of the window being queried; the window ends at _workingCreatedBefore.
        /// </summary>
        private DateTime _workingCreatedSince;
        private DateTime _workingCreatedBefore;
        /// <summary>
        /// Start time of the run; the last window ends here, and a successful run stores it as the
        /// next CreatedSince.
        /// </summary>
        private DateTime _exportTo;
        /// <summary>
        /// Number of windows needed to cover the span, rounded up.
        /// </summary>
        private int _dateRangesToExport;
        private const int MaxDateRangeDays = 7;

        [Category("Export Settings")]
        [DisplayName("Created Since")]
        [Description("The rolling date to export records created since")]
        public DateTime CreatedSince { get; set; }

        [Category("Export Settings")]
        [DisplayName("Purchase Order Numbers")]
        [Description("Specify a list of purchase order numbers to filter the export to specific purchase orders. This setting will override all other export settings.")]
        public Core.Objects.QuaberiaObject PurchaseOrderNumbers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Ship From Party")]
        [Description("Filter the export based on the vendor warehouse identifier for the fulfillment warehouse. If left blank, the task will return data for all warehouses.")]
        public Core.Objects.QuaberiaObject ShipFromParty { get; set; }

        public ExportDirectFulfilmentPackingSlips() : base("direct_fulfilment_packing_slips")
        {
            Name = "Export Direct Fulfilment Packing Slips";
            CreatedSince = DateTime.Today;
            PurchaseOrderNumbers = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            ShipFromParty = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
        }

        protected override void Initialise()
        {
            _nextToken = null;
            _exportsDone = 0;
            _exportTo = DateTime.Now;
            _purchaseOrderNumbers = ParsePurchaseOrderNumbers(PurchaseOrderNumbers);

            if (_purchaseOrderNumbers == null)
            {
                _maxDateRange = new TimeSpan(MaxDateRangeDays, 0, 0, 0);
                var dateRange = _exportTo - CreatedSince;
                // This is a ceiling division of the span by seven days: a 17-day span gives 17/7 =
                // 2 whole windows plus a remainder, so 3.
                _dateRangesToExport = (int)(dateRange.Ticks / _maxDateRange.Ticks);
                
                if (dateRange.Ticks % _maxDateRange.Ticks > 0)
                {
                    ++_dateRangesToExport;
                }

                _workingCreatedSince = CreatedSince;
                // With a single window, the query runs straight to _exportTo instead of a full
                // seven days past CreatedSince.
                _workingCreatedBefore = _dateRangesToExport > 1 ? _workingCreatedSince.Add(_maxDateRange) : _exportTo;
            }
        }

        protected override List<RestrictedResource> GetRestrictedResources()
        {
            return new List<RestrictedResource>
            {
                new RestrictedResource
                {
                    Method = RestrictedResource.MethodEnum.GET,
                    Path = _purchaseOrderNumbers != null ? 
                        "/vendor/directFulfillment/shipping/2021-12-28/packingSlips/{purchaseOrderNumber}" : 
                        "/vendor/directFulfillment/shipping/2021-12-28/packingSlips"
                }
            };
        }

        protected override IEnumerable<PackingSlip> GetNextPage()
        {
            IEnumerable<PackingSlip> records;
            
            if (_purchaseOrderNumbers != null)
            {
                // Export specific purchase orders
                if (_exportsDone < _purchaseOrderNumbers.Count)
                {
                    // _exportsDone doubles as the list index here.
                    var slip = Client.DirectFulfillmentShipping.GetPackingSlip(_purchaseOrderNumbers[_exportsDone]);
                    records = new List<PackingSlip> { slip };
                    _exportsDone++;
                    // The float cast avoids integer division, so with 4 numbers the first fetch
                    // reports 25.
                    Parent.Progress.Update((int)((float)_exportsDone / _purchaseOrderNumbers.Count * 100));
                }
                else
                {
                    records = new List<PackingSlip>();
                }
            }
            else
            {
                // Regular export with filters
                PackingSlipList response;
                
                if (!String.IsNullOrEmpty(_nextToken))
                {
                    // Continuation requests repeat the window bounds with the token but leave out
                    // the warehouse, limit and sort settings.
                    response = Client.DirectFulfillmentShipping.GetPackingSlips(
                        createdAfter: _workingCreatedSince,
                        createdBefore: _workingCreatedBefore,
                        nextToken: _nextToken);
                }
                else
                {
                    response = Client.DirectFulfillmentShipping.GetPackingSlips(
                        createdAfter: _workingCreatedSince,
                        createdBefore: _workingCreatedBefore,
                        shipFromPartyId: ShipFromParty.HasValue ? (string)ShipFromParty : null,
                        limit: PageSize,
                        sortOrder: "ASC");
                }
                
                // A response without a Pagination block yields a null token and ends the window.
                _nextToken = response.Pagination?.NextToken;
                records = response.PackingSlips;
                
                // Move to the next date range
                if (_nextToken == null)
                {
                    // A null token means the current window is exhausted; with 3 windows,
                    // finishing the first reports (int)(1/3f*100) = 33.
                    _exportsDone++;
                    Parent.Progress.Update((int)((float)_exportsDone / _dateRangesToExport * 100));
                }
            }
            
            return records;
        }

        protected override bool MorePages()
        {
            if (_purchaseOrderNumbers != null)
            {
                return _exportsDone < _purchaseOrderNumbers.Count;
            }
            
            // There are more pages if we have a next_token
            if (!String.IsNullOrEmpty(_nextToken))
            {
                return true;
            }
            
            // If there is no next_token but there still is more to export, move to the next date range
            if (_exportsDone < _dateRangesToExport)
            {
                // The window advances here rather than in GetNextPage. The new window starts at
                // the old end and runs seven days, or stops at _exportTo if less than that
                // remains, so a 17-day span gives days 0 to 7, 7 to 14 and 14 to 17.
                _workingCreatedSince = _workingCreatedBefore;
                _workingCreatedBefore = (_exportTo - _workingCreatedSince > _maxDateRange) ? 
                    _workingCreatedSince.Add(_maxDateRange) : _exportTo;
                return true;
            }
            
            // Ending here requires both that no token is left and that every window is finished.
            return false;
        }

        protected override void Deinitialise()
        {
            if (LastResult.Success())
            {
                // The next run starts at this run's start time, so consecutive successful runs
                // cover adjacent spans.
                CreatedSince = _exportTo;
            }
            // Clearing the token and list keeps a later run from starting in the wrong mode or
            // mid-page.
            _nextToken = null;
            _purchaseOrderNumbers = null;
        }
    }
}
