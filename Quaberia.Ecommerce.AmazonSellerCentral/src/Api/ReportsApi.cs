using Quaberia.Ecommerce.AmazonSellerCentral.Model.Reports_2021_06_30;
using Quaberia.Ecommerce.AmazonSpApi.Api;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    /// <summary>
    /// The Reports 2021-06-30 operations: request a report, read its state and the document it
    /// produced.
    /// </summary>
    public class ReportsApi : BaseApi
    {
        public ReportsApi(AmazonSellerCentralClient client) : base(client) { }

        [RateLimit(0.0167, 15)]
        public CreateReportResponse CreateReport(CreateReportSpecification body)
        {
            AssertParameterProvided(body, nameof(body), nameof(CreateReport));
            return ApiClient.Post<CreateReportSpecification, CreateReportResponse>($"{nameof(ReportsApi)}.{nameof(CreateReport)}", "/reports/2021-06-30/reports", body);
        }

        [RateLimit(2, 15)]
        public Report GetReport(string reportId)
        {
            AssertParameterProvided(reportId, nameof(reportId), nameof(GetReport));
            return ApiClient.Get<Report>($"{nameof(ReportsApi)}.{nameof(GetReport)}", $"/reports/2021-06-30/reports/{reportId}", null);
        }

        [RateLimit(0.0167, 15)]
        public ReportDocument GetReportDocument(string reportDocumentId)
        {
            AssertParameterProvided(reportDocumentId, nameof(reportDocumentId), nameof(GetReportDocument));
            return ApiClient.Get<ReportDocument>($"{nameof(ReportsApi)}.{nameof(GetReportDocument)}", $"/reports/2021-06-30/documents/{reportDocumentId}", null);
        }
    }
}
