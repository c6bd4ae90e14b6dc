/*
 * Exports stock records by reading the API's products resource with the date filter that the base
 * task applies, and asks for each product's product group and tax code to be expanded inline. The
 * task's data type is "stock_records", although the records come from "products".
 */
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Stock Records", "Workflow")]
    [HelpLink("sage-200-online/export-stock-records.html")]
    public class DownloadStockRecords : BaseDateFilterableDownloadTask<Objects.Product>
    {
        public DownloadStockRecords()
            : base("stock_records")
        {
            Name = "Export Stock Records";
        }

        /// <summary>
        /// Assigning a new list replaces anything the base task may have put in Expand, so only
        /// these two navigation properties are expanded.
        /// </summary>
        protected override ODataParameters GetRequestParameters()
        {
            ODataParameters parameters = base.GetRequestParameters();

            parameters.Expand = new List<string>()
            {
                "product_group",
                "tax_code",
            };

            return parameters;
        }

        /// <summary>
        /// The filtered and expanded parameters from GetRequestParameters are passed to the client
        /// for the "products" resource.
        /// </summary>
        protected override IEnumerable<Objects.Product> GetRecords(ODataParameters parameters)
        {
            return Client.Get<Objects.Product>("products", parameters);
        }
    }
}
