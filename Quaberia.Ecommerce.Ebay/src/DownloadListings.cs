/*
 * Exports the seller's eBay listings whose start time falls within the two date settings, and
 * serializes them to an output file. RunInternal opens the file and connects through the base
 * class. It then calls GetListings for page 1, which recurses through the later pages and builds
 * each page's request with GetRequest. The merged response is written to the file even when
 * fetching threw, in which case it is the empty response created at the start. The progress object
 * is kept in a field so the recursive fetch can stop on cancellation. Upgrade copies the older
 * hidden date properties into the current date settings when an older project is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    [Task("Exporting Listings", "Workflow")]
    [HelpLink("ebay/export-listings.html")]
    public class DownloadListings : EbayBase
    {
        /// <summary>
        /// Backing field for PageSize. It only ever receives positive values through the setter.
        /// </summary>
        private int _pageSize;

        /// <summary>
        /// Held for the whole run, because GetListings only receives a page number but must still
        /// check for cancellation after each page.
        /// </summary>
        private IProgress _progress;

        [Category("Ebay Settings")]
        [DisplayName("Output File")]
        [Description("Enter a filename or variable to output the listings to e.g. c:\\listings.xml")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Export From Date")]
        [Description("The date to export new/modified data from e.g. 2011-01-01 00:00:00")]
        public QuaberiaObject ListingStartFrom { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Export To Date")]
        [Description("The start date to export to e.g. 2011-01-31 00:00:00")]
        public QuaberiaObject ListingStartTo { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Include Variations")]
        [Description("If individual variant (option) quantities and identifiers should be provided for each downloaded listing")]
        public bool IncludeVariations { get; set; }

        /// <summary>
        /// The setter ignores zero and negative values. For example, setting 0 right after
        /// construction leaves the value at 10.
        /// </summary>
        [Category("Ebay Settings")]
        [DisplayName("Entries Per Page")]
        [Description("The number of records to be returned in each call from the eBay API.")]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                if (value > 0)
                {
                    _pageSize = value;
                }
            }
        }

        /// <summary>
        /// Hidden dates that the run itself never reads. Upgrade copies them into ListingStartFrom
        /// and ListingStartTo.
        /// </summary>
        [Browsable(false)]
        public DateTime DownloadDateFrom { get; set; }

        [Browsable(false)]
        public DateTime DownloadDateTo { get; set; }

        public DownloadListings()
            : base()
        {
            Name = "Exporting Listings";
            // The default output is a file value named ebay_export_listings.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("ebay_export_{0}.xml", "listings"));
            // DateTime values are assigned straight to QuaberiaObject properties, so an implicit
            // conversion from DateTime exists. The default window is the last seven days up to
            // now.
            ListingStartFrom = DateTime.Now.AddDays(-7);
            ListingStartTo = DateTime.Now;
            DownloadDateFrom = DateTime.Now.AddDays(-7);
            DownloadDateTo = DateTime.Now;
            IncludeVariations = false;
            // This goes through the PageSize setter. Because 10 is positive, it is stored.
            PageSize = 10;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();
            // Must be set before any fetch, since GetListings reads _progress after every page
            // request.
            _progress = progress;
            progress.Update(0);
            InCount = 0;
            // Starts as an empty response, so that something is still serialized if connecting or
            // fetching throws.
            com.ebay.GetSellerListResponseType response = new com.ebay.GetSellerListResponseType();
            try
            {
                // The file is opened before connecting. A failure to open it skips the eBay calls
                // entirely and ends in the outer catch with Fail.
                using (var outputFileStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    try
                    {
                        if (Connect())
                        {
                            // Returns a single response holding the items of every page, in page
                            // order.
                            response = GetListings(1);
                            // On cancellation the counts and result code are left untouched, but
                            // the partial response is still written below.
                            if (!_progress.Cancelled)
                            {
                                // The returned count is replaced by the merged item total. For
                                // example, pages of 10, 10 and 3 items give 23.
                                OutCount = response.ReturnedItemCountActual = response.ItemArray.Length;
                                // Errors is non-null here, because GetListings replaces a null
                                // array with an empty one whenever it is not cancelled.
                                ErrorCount = response.Errors.Length;
                                LastResult = ResultCode.Success;
                            }
                        }
                        else
                        {
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }
                    // Placed after the inner catch, so the file is written whether the fetch
                    // succeeded, failed or was cancelled.
                    SerializeStreamHelper.Serialize(outputFileStream, response);
                    // The file reference is only returned once writing has completed. Otherwise
                    // result stays the empty object from the start.
                    result = OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            // Reached on every path, including failures caught by either catch.
            progress.Complete();
            return result;
        }

        /// <summary>
        /// Fetches one page, then recurses to the next page while the pagination result reports
        /// more pages than the current one, appending the later items after this page's items. For
        /// example, with TotalNumberOfPages 3, page 3's items join page 2's, and that list joins
        /// page 1's.
        /// </summary>
        private com.ebay.GetSellerListResponseType GetListings(int page)
        {
            com.ebay.GetSellerListResponseType result = new com.ebay.GetSellerListResponseType();
            // A new service client is created and disposed for each page.
            using (com.ebay.eBayAPIInterfaceService service = EbayBase.GetAPIInterfaceService("GetSellerList", _connection))
            {
                com.ebay.GetSellerListRequestType request = GetRequest(page);
                result = service.GetSellerList(request);
            }
            // On cancellation the raw page is returned without normalizing Errors or fetching
            // further pages.
            if (_progress.Cancelled)
            {
                return result;
            }
            // Swapping null for an empty array lets the merge below and RunInternal read
            // Errors.Length without a null check.
            if (result.Errors == null)
            {
                result.Errors = new com.ebay.ErrorType[0];
            }
            if (result.PaginationResult != null && result.PaginationResult.TotalNumberOfPages > page)
            {
                com.ebay.GetSellerListResponseType responseType = this.GetListings(page + 1);
                // When a later page reports errors, they replace this page's errors instead of
                // being combined with them. When it reports none, this page's errors are kept.
                if (responseType.Errors.Length > 0)
                {
                    result.Errors = responseType.Errors;
                }
                // Copies this page's items into a list, appends the next pages' items, and stores
                // the result back as one array.
                List<com.ebay.ItemType> itemTypes = new List<com.ebay.ItemType>(result.ItemArray);
                itemTypes.AddRange(responseType.ItemArray);
                result.ItemArray = itemTypes.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Builds the GetSellerList request for one page, filtered by listing start time. Each date
        /// setting is resolved to text and parsed with DateTime.TryParse under the current culture.
        /// A value that cannot be parsed throws, and RunInternal's inner catch turns that into
        /// Fail.
        /// </summary>
        private com.ebay.GetSellerListRequestType GetRequest(int page)
        {
            com.ebay.GetSellerListRequestType request = new com.ebay.GetSellerListRequestType();
            request.Version = "1211";
            request.IncludeWatchCount = true;
            request.IncludeWatchCountSpecified = true;
            request.DetailLevel = new com.ebay.DetailLevelCodeType[] { com.ebay.DetailLevelCodeType.ReturnAll }; // This data is required!
            request.IncludeVariations = IncludeVariations;
            // Each Specified flag has to be set to true, or the matching optional value is left
            // out of the serialized request.
            request.IncludeVariationsSpecified = true;
            DateTime dtFrom;
            // The setting is resolved to a string first so that it can be parsed into the
            // request's DateTime.
            string from = QuaberiaObjectHelper.GetObjectValue(ListingStartFrom, true, true, false);
            if (DateTime.TryParse(from, out dtFrom))
            {
                request.StartTimeFrom = dtFrom;
                request.StartTimeFromSpecified = true;
            }
            else
            {
                throw new Exception(string.Format("Unable to parse the date provided in the 'Download Date (From)' setting: {0}", from));
            }
            DateTime dtTo;
            string to = QuaberiaObjectHelper.GetObjectValue(ListingStartTo, true, true, false);
            if (DateTime.TryParse(to, out dtTo))
            {
                request.StartTimeTo = dtTo;
                request.StartTimeToSpecified = true;
            }
            else
            {
                throw new Exception(string.Format("Unable to parse the date provided in the 'Download Date (To)' setting: {0}", to));
            }
            request.Pagination = new com.ebay.PaginationType();
            // Pages start at 1, the number RunInternal passes in.
            request.Pagination.PageNumber = page;
            request.Pagination.PageNumberSpecified = true;
            // With the default of 10 per page, a window containing 23 listings takes three calls.
            request.Pagination.EntriesPerPage = PageSize;
            request.Pagination.EntriesPerPageSpecified = true;
            return request;
        }

        /// <summary>
        /// Projects saved before 2.1.8 keep their dates in the hidden DateTime properties; these
        /// are copied into the QuaberiaObject settings, which replaced them.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            // The copy only happens when ShouldUpgrade reports that the stored version needs the
            // 2.1.8 step.
            var patchVersion = new Version("2.1.8");
            if(ShouldUpgrade(serializedVersion, patchVersion))
            {
                try
                {
                    // The hidden DateTime values are converted into the QuaberiaObject settings,
                    // replacing whatever those settings held.
                    ListingStartFrom = DownloadDateFrom;
                    ListingStartTo = DownloadDateTo;
                    // When the copy succeeds, base.Upgrade receives 2.1.8 rather than the stored
                    // version.
                    serializedVersion = patchVersion;
                }
                catch(Exception)
                {
                    // swallow exception to prevent project from not loading
                }
            }
            // Reached on every path. If the copy threw, the stored version is passed on unchanged.
            base.Upgrade(serializedVersion);
        }
    }
}
