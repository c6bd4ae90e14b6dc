/*
 * Exports retail procurement purchase orders from the vendor orders API. Initialise resets the
 * cursor and seeds UTC working dates from ExportSettings. GetNextPage then returns either one
 * order per call from an explicit number list or one API page per call, and MorePages says whether
 * to call again. ProcessRecord raises the working dates to the latest dates seen, and Deinitialise
 * saves them back only after a successful run, so the next New or Modified export starts where
 * this one ended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	[Task( "Export Retail Procurement Orders", "Workflow" )]
	[HelpLink( "amazon-vendor-central-v2/export-purchase-orders.html" )]
	public class ExportPurchaseOrders : BaseExportTask<Order>
	{
		[Category( "Export Settings" )]
		[DisplayName( "Records to Export" )]
		[Description( "Used to determine whether new, modified or all records will be exported" )]
		[TypeConverter( typeof( ExpandableObjectConverter ) )]
		public ExportSettings ExportSettings { get; set; }

		[Category( "Export Settings" )]
		[DisplayName( "Ordering Vendor Code" )]
		[Description( "Filter purchase orders for a specific ordering vendor code. This should be same as the value seen in the SellingParty/PartyId element in the output file. If left blank, the task will return purchase orders for all vendor codes that exist in the vendor group used to authorise the connection to Amazon." )]
		public QuaberiaObject OrderingVendorCode { get; set; }

		[Category( "Export Settings" )]
		[DisplayName( "Purchase Order Numbers" )]
		[Description( "Specify a list of purchase order numbers to filter the export to specific purchase orders. This setting will override all other export settings." )]
		public QuaberiaObject PurchaseOrderNumbers { get; set; }

		[Category( "Export Settings" )]
		[DisplayName( "Purchase Order State" )]
		[Description( "Filter purchase orders based on the purchase order state. Valid values: 'New', 'Acknowledged', 'Closed'. If left blank, the task will return purchase orders of any state." )]
		public QuaberiaObject PurchaseOrderState { get; set; }

		/// <summary>
		/// Paging cursor from the last API response; null or empty means there is no further page.
		/// </summary>
		private string _nextToken;
		/// <summary>
		/// Explicit order numbers to fetch one by one; when null, the paged query is used instead.
		/// </summary>
		private List<string> _purchaseOrderNumbers;
		private int _currentPurchaseOrderIndex;
		/// <summary>
		/// Latest created and changed dates seen this run, seeded in UTC from the saved settings.
		/// </summary>
		private DateTime _workingCreatedDate;
		private DateTime _workingModifiedDate;

		public ExportPurchaseOrders() : base( "retail_procurement_orders" )
		{
			Name = "Export Retail Procurement Orders";

			ExportSettings = new ExportSettings();
			// Overrides the Modified default that ExportSettings sets for itself, so a new task
			// exports all orders.
			ExportSettings.ExportType = ExportTypeEnum.All;

			OrderingVendorCode = new QuaberiaObject( QuaberiaObjectType.StaticValue );
			PurchaseOrderNumbers = new QuaberiaObject( QuaberiaObjectType.StaticValue );
			// The state filter starts as New; the vendor code and order numbers start without a
			// value.
			PurchaseOrderState = new QuaberiaObject( QuaberiaObjectType.StaticValue, "New" );
		}

		protected override void Initialise()
		{
			_nextToken = null;
			_currentPurchaseOrderIndex = 0;
			_workingModifiedDate = ExportSettings.DateTimeModified.ToUniversalTime();
			_workingCreatedDate = ExportSettings.DateTimeCreated.ToUniversalTime();

			_purchaseOrderNumbers = ParsePurchaseOrderNumbers( PurchaseOrderNumbers );
		}

		protected override IEnumerable<Order> GetNextPage()
		{
			IEnumerable<Order> orders;

			if ( _purchaseOrderNumbers != null ) // Export by purchase order number overrides all other settings
			{
				if ( _currentPurchaseOrderIndex < _purchaseOrderNumbers.Count )
				{
					// Each call fetches one order. With four numbers GetNextPage runs four times,
					// and after the first call the index is 1 and progress is (1/4)*100 = 25.
					var purchaseOrder = Client.VendorOrders.GetPurchaseOrder( _purchaseOrderNumbers[ _currentPurchaseOrderIndex ] );

					orders = new List<Order>
							{
									purchaseOrder.Payload
							};

					_currentPurchaseOrderIndex++;
					Parent.Progress.Update( (int)( ( (float)_currentPurchaseOrderIndex / (float)_purchaseOrderNumbers.Count ) * 100 ) );
				}
				else
				{
					orders = new List<Order>(); // i.e. exit
				}
			}
			else
			{
				// When getting the next page result of a previous page, use the 'nextToken' parameter
				if ( string.IsNullOrEmpty( _nextToken ) == false )
				{
					var response = Client.VendorOrders.GetPurchaseOrders(
							null,
							null,
							null,
							null,
							_nextToken,
							null,
							null,
							null,
							null,
							null,
							null,
							null );// ordering vendor code is not required when retrieving next page, because you already have a token
					_nextToken = response.Payload?.Pagination?.NextToken;
					orders = response.Payload?.Orders;
				}
				else
				{
					// The first request carries every filter: PageSize, the created date only in
					// New mode, the modified date only in Modified mode, and the state and vendor
					// code only when set. All mode sends neither date.
					var firstPageResponse = Client.VendorOrders.GetPurchaseOrders(
							PageSize,
							( ExportSettings.ExportType == ExportTypeEnum.New ) ? ExportSettings.DateTimeCreated : (DateTime?)null,
							null,
							null,
							null,
							true,
							( ExportSettings.ExportType == ExportTypeEnum.Modified ) ? ExportSettings.DateTimeModified : (DateTime?)null,
							null,
							null,
							null,
							(string)( PurchaseOrderState.HasValue ? PurchaseOrderState : null ),
							(string)( OrderingVendorCode.HasValue ? OrderingVendorCode : null ) );

					// A missing payload or pagination leaves the token null, which makes MorePages
					// end the export.
					_nextToken = firstPageResponse.Payload?.Pagination?.NextToken;
					orders = firstPageResponse.Payload?.Orders;
				}
			}

			if ( _purchaseOrderNumbers == null && ExportSettings.ExportType == ExportTypeEnum.New && orders.Count() > 0 )
			{
				// Amazon API has a weird bug where it won't filter out modified orders, when paging
				// according to the createdAfter and createdBefore filters
				// So manually check the date value to make sure that only new records are returned
				var createdSince = ExportSettings.DateTimeCreated.ToUniversalTime();
				// The comparison is strict, so an order created exactly at the saved date is
				// dropped, and an order without details compares false and is dropped too.
				orders = orders.Where( po => po.OrderDetails?.PurchaseOrderDate > createdSince );
			}

			return orders;
		}

		protected override bool MorePages()
		{
			// With a number list, paging ends once the index passes the last entry, whatever the
			// token holds.
			if ( _purchaseOrderNumbers != null )
				return _currentPurchaseOrderIndex < _purchaseOrderNumbers.Count;

			return string.IsNullOrEmpty( _nextToken ) == false;
		}

		protected override void ProcessRecord( Order record )
		{
			// Only later dates raise the working values, so they end as the maximum of the saved
			// dates and the dates of every processed order.
			if ( record.OrderDetails?.PurchaseOrderChangedDate.HasValue == true && record.OrderDetails.PurchaseOrderChangedDate > _workingModifiedDate )
				_workingModifiedDate = record.OrderDetails.PurchaseOrderChangedDate.Value;

			if ( record.OrderDetails?.PurchaseOrderDate.HasValue == true && record.OrderDetails.PurchaseOrderDate > _workingCreatedDate )
				_workingCreatedDate = record.OrderDetails.PurchaseOrderDate.Value;
		}

		protected override void Deinitialise()
		{
			// Dates are saved only on success, so a failed run repeats the same window next time.
			if ( LastResult.Success() )
			{
				ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
				ExportSettings.DateTimeCreated = _workingCreatedDate.ToLocalTime();
			}

			_nextToken = null;
			_currentPurchaseOrderIndex = 0;
			_purchaseOrderNumbers = null;
		}
	}
}
