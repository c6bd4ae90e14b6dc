using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Center Sales Report Response.
    /// </summary>
    public class CenterSalesReportResponse : BaseApiResponse<List<Sale>>
    {
        [JsonProperty("center_sales_report")]
        public List<Sale> CenterSalesReport { get; set; }

        /// <summary>
        /// Sales tasks append onto CenterSalesReport, and Data returns that same list.
        /// </summary>
        [JsonIgnore]
        public override List<Sale> Data => CenterSalesReport;
    }
}
