/*
 * Exports order returns from Cloud Commerce Pro by splitting the export window into date ranges
 * from GetRequestDateRanges. One GetReturns request is sent per range, and all results are
 * gathered into a single ReturnList. When ExportAll is set, the first request carries no dates and
 * the loop stops after it. Each return is dated by its ReturnDate and identified by its ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Returns", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-returns.html")]
    public class ExportReturns : CloudCommerceProBaseFilterableExport<Objects.Return, ReturnList>
    {
        public ExportReturns()
            : base("returns")
        {
            this.Name = "Export Returns";
        }

        protected override ReturnList CloudCommerceProExport()
        {
            var client = new CloudCommerceProReturnsClient("BasicHttpsBinding_ICcpApiOrderReturnsService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);
            var records = new ReturnList();
            // The window runs from ExportDate to GetExportEndDate(), and each range gets its own
            // request. With ExportAll the window is left unset and only one search is sent.
            var dates = GetRequestDateRanges(ExportDate, GetExportEndDate());

            foreach(var date in dates)
            {

                // A fresh query is built for each range, so dates set for one request never carry
                // into the next.
                var returnsQuery = new OrderReturnsQuery();

                if (!ExportAll)
                {
                    returnsQuery.StartDate = date.Item1;
                    returnsQuery.EndDate = date.Item2;
                }

                var request = new RequestObjectOfOrderReturnsQuery()
                {
                    BrandID = CloudCommerceProConnection.BrandID.Value,
                    Content = returnsQuery,
                    SecurityHash = CloudCommerceProConnection.SecurityHash
                };

                var result = client.GetReturns(request);

                // Any error throws, which discards the returns already collected from earlier
                // ranges.
                if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    throw new Exception(string.Format("{0} - {1}", result.ErrorLevel, result.ErrorMessage));
                }

                // Results are appended in range order. Nothing here removes a return that appears
                // in more than one range's results.
                records.AddRange(result.Content);

                if (ExportAll)
                {
                    break;
                }
            }

            return records;
        }

        /// <summary>
        /// The ReturnDate serves as the date of each return record.
        /// </summary>
        protected override DateTime CloudCommerceProRecordDateTime(Objects.Return record)
        {
            return record.ReturnDate;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "returns";
        }

        /// <summary>
        /// The return ID becomes the record's internal identifier.
        /// </summary>
        protected override string InternalId(Objects.Return record)
        {
            return record.ID.ToString();
        }
    }
}
