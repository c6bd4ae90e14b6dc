/*
 * Exports the seller's active eBay listings to an XML file. RunInternal opens the output stream,
 * connects, and calls GetSellingResponse for page 1. GetSellingResponse fetches a page using a
 * request built by GetSellingRequest, then recurses for the next page and appends that page's
 * items to its own. The merged response is serialized to the file even when the connection or call
 * fails, in which case a new, empty response is written. RunInternal stores the progress object in
 * _progress before paging so that GetSellingResponse can check for cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Ebay
{
	[Serializable]
	[Task("Export All Selling", "Workflow")]
	[HelpLink("ebay/export-all-selling.html")]
	public class ExportAllSelling : EbayBase
	{
		private int _pageSize;
		private IProgress _progress;

		#region Properties

		[Category("Ebay Settings")]
		[DisplayName("Output File")]
		[Description("Enter a filename or variable to output the listings to e.g. c:\\listings.xml")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Ebay Settings")]
		[DisplayName("Entries Per Page")]
		[Description("The number of records to be returned in each call from the eBay API.")]
		public int PageSize
		{
			get { return _pageSize; }
			set
			{
				// Zero or negative values are ignored, so the previous page size is kept, which is
				// 100 after construction.
				if (value > 0) _pageSize = value;
			}
		}

		#endregion;

		#region Constructors

		public ExportAllSelling()
		{
			Name = "Export All Selling";
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "export_ebay_active_selling.xml");
			PageSize = 100;
		}

		#endregion;

		#region Public Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			_progress = progress;
			progress.Update(0);

			QuaberiaObject outputFile = new QuaberiaObject();
			InCount = 0;
			com.ebay.GetMyeBaySellingResponseType response = new com.ebay.GetMyeBaySellingResponseType();

			try
			{
				using (Stream f = OutputFile.OpenWrite("Output File"))
				{
					try
					{
						if (Connect())
						{
							using (com.ebay.eBayAPIInterfaceService service = GetAPIInterfaceService("GetMyeBaySelling", _connection))
							{
								response = GetSellingResponse(service, 1);
								ErrorCount = response.Errors.Length;
							}
							LastResult = ResultCode.Success;
						}
						else
						{
							LastResult = ResultCode.Fail;
						}
					}
					catch (Exception ex)
					{
						log.Error(ex);
						LastResult = ResultCode.Fail;
					}

					// This sits outside the inner try, so the file is still written after a failed
					// connection or a failed eBay call.
					SerializeStreamHelper.Serialize<com.ebay.GetMyeBaySellingResponseType>(f, response);

					outputFile = OutputFile.ToTaskReturnFile();
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}

			progress.Complete();
			return outputFile;
		}

		#endregion;

		#region Private Methods

		/// <summary>
		/// Returns one response whose active-list items cover this page and every later page.
		/// </summary>
		private com.ebay.GetMyeBaySellingResponseType GetSellingResponse(com.ebay.eBayAPIInterfaceService service, int page)
		{
			com.ebay.GetMyeBaySellingResponseType response = new com.ebay.GetMyeBaySellingResponseType();

			com.ebay.GetMyeBaySellingRequestType request = GetSellingRequest(page);

			// Make the call to get items
			response = service.GetMyeBaySelling(request);

			// On cancellation the raw response is returned before the null arrays are replaced and
			// before any further pages are requested.
			if (_progress.Cancelled) return response;

			if (response.Errors == null) response.Errors = new com.ebay.ErrorType[0];
			if (response.ActiveList == null) response.ActiveList = new com.ebay.PaginatedItemArrayType();

			// For example, with TotalNumberOfPages 3, page 1 fetches page 2, which in turn fetches
			// page 3. Page 3's items are appended to page 2's, and that result to page 1's, so the
			// items stay in page order.
			if (
				response.ActiveList.PaginationResult != null
				&& response.ActiveList.PaginationResult.TotalNumberOfPages > page
			)
			{
				// Get the next page
				com.ebay.GetMyeBaySellingResponseType tempResponse = GetSellingResponse(GetAPIInterfaceService("GetMyeBaySelling", _connection), page + 1);

				// A later page's non-empty errors replace this page's errors rather than being
				// merged with them.
				if (tempResponse.Errors.Length > 0) response.Errors = tempResponse.Errors;

				List<com.ebay.ItemType> items = new List<com.ebay.ItemType>(response.ActiveList.ItemArray);
				items.AddRange(tempResponse.ActiveList.ItemArray);

				response.ActiveList.ItemArray = items.ToArray();

			}

			return response;
		}

		/// <summary>
		/// Builds a request for one page of the active list, with PageSize entries per page.
		/// </summary>
		private com.ebay.GetMyeBaySellingRequestType GetSellingRequest(int page)
		{
			com.ebay.GetMyeBaySellingRequestType request = new com.ebay.GetMyeBaySellingRequestType();

			request.Version = "1211";
			request.ActiveList = new com.ebay.ItemListCustomizationType();
			request.ActiveList.Include = true;
			// XmlSerializer emits a value-type field only when its matching Specified flag is
			// true, so without these flags Include, EntriesPerPage and PageNumber would be left
			// out of the request.
			request.ActiveList.IncludeSpecified = true;
			request.ActiveList.Pagination = new com.ebay.PaginationType();
			request.ActiveList.Pagination.EntriesPerPage = PageSize;
			request.ActiveList.Pagination.EntriesPerPageSpecified = true;
			request.ActiveList.Pagination.PageNumber = page;
			request.ActiveList.Pagination.PageNumberSpecified = true;

			return request;
		}

		#endregion
	}
}
