using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.SAAS.Zenoti.Model;

namespace Quaberia.SAAS.Zenoti.Api
{
    public class ReportsApi : BaseApi
    {
        public ReportsApi(ZenotiApiClient apiClient) : base(apiClient) { }

        /// <param name="centerId">The ID of the center for which the report is generated.</param>
        /// <param name="startDate">The start date of the report.</param>
        /// <param name="endDate">The end date of the report.</param>
        /// <param name="itemType">The sales item type expected in the report. *Note : Get service from Package Pay-in will come under the ‘Service’ item type and not the ‘Package’ item type.</param>
        /// <param name="status">The status of the sales invoice. 1 - Opened. 2 - Closed. 3 - Void.</param>
        public CenterSalesReportResponse SalesReport(string centerId, DateTime startDate, DateTime endDate, ItemTypeEnum? itemType = null, InvoiceStatusEnum? status = null)
        {
            var parameterCollection = new List<Parameter>();
            // Checked before any request is built, so a missing center fails without a network
            // call.
            AssertParameterProvided(centerId, "center_id", "sales/salesreport");

            // Required Parameters
            parameterCollection.Add(new QueryParameter("center_id", centerId));
            // Only the date part is sent; times on startDate and endDate are dropped, for example
            // 2:30 pm on a day becomes just that day.
            parameterCollection.Add(new QueryParameter("start_date", startDate.ToString("yyyy-MM-dd")));
            parameterCollection.Add(new QueryParameter("end_date", endDate.ToString("yyyy-MM-dd")));

            // Optional Parameters
            if (itemType.HasValue)
                parameterCollection.Add(new QueryParameter("item_type", ((int)itemType).ToString()));

            // Enum values are sent as their integer codes, for example Closed as "2", matching the
            // status codes in the comment above.
            if (status.HasValue)
                parameterCollection.Add(new QueryParameter("status", ((int)status).ToString()));

            // Execute the request
            return ApiClient.Get<CenterSalesReportResponse>("sales/salesreport", parameterCollection);
        }
    }
}
