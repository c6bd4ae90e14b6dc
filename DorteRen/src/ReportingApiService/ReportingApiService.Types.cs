// The Reporting API service reference's data and message types and its client, which the contract in
// ReportingApiSoap.cs and ReportingApi name (document/literal, XmlSerializer format).
namespace DorteRen.ReportingApiService {
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    [XmlType(Namespace="http://velriren.com")]
    public partial class ApiCredentials {
        public string CompanyId { get; set; }
        public string IntegratorLoginId { get; set; }
        public string IntegratorPassword { get; set; }
    }

    [XmlType(Namespace="http://velriren.com")]
    public partial class FieldInfo {
        public string Name { get; set; }
        public FindConditionsType Type { get; set; }
        public bool IsNullable { get; set; }
    }

    [XmlType(Namespace="http://velriren.com")]
    public partial class FieldValue {
        public string Name { get; set; }
        public FindConditionsType Type { get; set; }
        public bool IsNullable { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace="http://velriren.com")]
    public partial class Report {
        public string Name { get; set; }
        public int Id { get; set; }
        public string Url { get; set; }
        public bool IsCustom { get; set; }
        public bool VisibleFlag { get; set; }
        public bool OpenNewWindowFlag { get; set; }
        [XmlElement("Field")]
        public FieldInfo[] Field { get; set; }
    }

    [XmlType(Namespace="http://velriren.com")]
    public partial class ResultRow {
        public long Number { get; set; }
        [XmlElement("Value")]
        public FieldValue[] Value { get; set; }
    }

    [MessageContract(WrapperName="RunPortalReport", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunPortalReportRequest {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] public ApiCredentials credentials;
        [MessageBodyMember(Namespace="http://velriren.com", Order=1)] public string reportName;
        [MessageBodyMember(Namespace="http://velriren.com", Order=2)] public string conditions;
        [MessageBodyMember(Namespace="http://velriren.com", Order=3)] public string orderBy;
        [MessageBodyMember(Namespace="http://velriren.com", Order=4)] [XmlElement(IsNullable=true)] public int? limit;
        [MessageBodyMember(Namespace="http://velriren.com", Order=5)] [XmlElement(IsNullable=true)] public int? skip;
        public RunPortalReportRequest() { }
        public RunPortalReportRequest(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            this.credentials = credentials; this.reportName = reportName; this.conditions = conditions; this.orderBy = orderBy; this.limit = limit; this.skip = skip;
        }
    }

    [MessageContract(WrapperName="RunPortalReportResponse", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunPortalReportResponse {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] [XmlArrayItem("ResultRow")] public ResultRow[] RunPortalReportResult;
    }

    [MessageContract(WrapperName="RunReportQuery", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryRequest {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] public ApiCredentials credentials;
        [MessageBodyMember(Namespace="http://velriren.com", Order=1)] public string reportName;
        [MessageBodyMember(Namespace="http://velriren.com", Order=2)] public string conditions;
        [MessageBodyMember(Namespace="http://velriren.com", Order=3)] public string orderBy;
        [MessageBodyMember(Namespace="http://velriren.com", Order=4)] [XmlElement(IsNullable=true)] public int? limit;
        [MessageBodyMember(Namespace="http://velriren.com", Order=5)] [XmlElement(IsNullable=true)] public int? skip;
        public RunReportQueryRequest() { }
        public RunReportQueryRequest(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            this.credentials = credentials; this.reportName = reportName; this.conditions = conditions; this.orderBy = orderBy; this.limit = limit; this.skip = skip;
        }
    }

    [MessageContract(WrapperName="RunReportQueryResponse", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryResponse {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] [XmlArrayItem("ResultRow")] public ResultRow[] RunReportQueryResult;
    }

    [MessageContract(WrapperName="RunReportQueryWithFilters", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryWithFiltersRequest {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] public ApiCredentials credentials;
        [MessageBodyMember(Namespace="http://velriren.com", Order=1)] public string reportName;
        [MessageBodyMember(Namespace="http://velriren.com", Order=2)] public string conditions;
        [MessageBodyMember(Namespace="http://velriren.com", Order=3)] public string orderBy;
        [MessageBodyMember(Namespace="http://velriren.com", Order=4)] public string[] returnFields;
        [MessageBodyMember(Namespace="http://velriren.com", Order=5)] [XmlElement(IsNullable=true)] public int? limit;
        [MessageBodyMember(Namespace="http://velriren.com", Order=6)] [XmlElement(IsNullable=true)] public int? skip;
        [MessageBodyMember(Namespace="http://velriren.com", Order=7)] [XmlElement(IsNullable=true)] public int? queryTimeoutInSeconds;
        public RunReportQueryWithFiltersRequest() { }
        public RunReportQueryWithFiltersRequest(ApiCredentials credentials, string reportName, string conditions, string orderBy, string[] returnFields, int? limit, int? skip, int? queryTimeoutInSeconds) {
            this.credentials = credentials; this.reportName = reportName; this.conditions = conditions; this.orderBy = orderBy; this.returnFields = returnFields; this.limit = limit; this.skip = skip; this.queryTimeoutInSeconds = queryTimeoutInSeconds;
        }
    }

    [MessageContract(WrapperName="RunReportQueryWithFiltersResponse", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryWithFiltersResponse {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] [XmlArrayItem("ResultRow")] public ResultRow[] RunReportQueryWithFiltersResult;
    }

    [MessageContract(WrapperName="RunReportQueryWithTimeout", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryWithTimeoutRequest {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] public ApiCredentials credentials;
        [MessageBodyMember(Namespace="http://velriren.com", Order=1)] public string reportName;
        [MessageBodyMember(Namespace="http://velriren.com", Order=2)] public string conditions;
        [MessageBodyMember(Namespace="http://velriren.com", Order=3)] public string orderBy;
        [MessageBodyMember(Namespace="http://velriren.com", Order=4)] [XmlElement(IsNullable=true)] public int? limit;
        [MessageBodyMember(Namespace="http://velriren.com", Order=5)] [XmlElement(IsNullable=true)] public int? skip;
        [MessageBodyMember(Namespace="http://velriren.com", Order=6)] [XmlElement(IsNullable=true)] public int? queryTimeoutInSeconds;
        public RunReportQueryWithTimeoutRequest() { }
        public RunReportQueryWithTimeoutRequest(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip, int? queryTimeoutInSeconds) {
            this.credentials = credentials; this.reportName = reportName; this.conditions = conditions; this.orderBy = orderBy; this.limit = limit; this.skip = skip; this.queryTimeoutInSeconds = queryTimeoutInSeconds;
        }
    }

    [MessageContract(WrapperName="RunReportQueryWithTimeoutResponse", WrapperNamespace="http://velriren.com", IsWrapped=true)]
    public partial class RunReportQueryWithTimeoutResponse {
        [MessageBodyMember(Namespace="http://velriren.com", Order=0)] [XmlArrayItem("ResultRow")] public ResultRow[] RunReportQueryWithTimeoutResult;
    }

    public partial class ReportingApiSoapClient : ClientBase<ReportingApiSoap>, ReportingApiSoap {

        public ReportingApiSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public Report[] GetReports(ApiCredentials credentials, bool includeFields) {
            return base.Channel.GetReports(credentials, includeFields);
        }

        public Task<Report[]> GetReportsAsync(ApiCredentials credentials, bool includeFields) {
            return base.Channel.GetReportsAsync(credentials, includeFields);
        }

        public FieldInfo[] GetReportFields(ApiCredentials credentials, string reportName, string[] returnFields) {
            return base.Channel.GetReportFields(credentials, reportName, returnFields);
        }

        public Task<FieldInfo[]> GetReportFieldsAsync(ApiCredentials credentials, string reportName, string[] returnFields) {
            return base.Channel.GetReportFieldsAsync(credentials, reportName, returnFields);
        }

        public Report[] GetPortalReports(ApiCredentials credentials) {
            return base.Channel.GetPortalReports(credentials);
        }

        public Task<Report[]> GetPortalReportsAsync(ApiCredentials credentials) {
            return base.Channel.GetPortalReportsAsync(credentials);
        }

        RunPortalReportResponse ReportingApiSoap.RunPortalReport(RunPortalReportRequest request) {
            return base.Channel.RunPortalReport(request);
        }

        public ResultRow[] RunPortalReport(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            return ((ReportingApiSoap)this).RunPortalReport(new RunPortalReportRequest(credentials, reportName, conditions, orderBy, limit, skip)).RunPortalReportResult;
        }

        Task<RunPortalReportResponse> ReportingApiSoap.RunPortalReportAsync(RunPortalReportRequest request) {
            return base.Channel.RunPortalReportAsync(request);
        }

        public Task<RunPortalReportResponse> RunPortalReportAsync(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            return ((ReportingApiSoap)this).RunPortalReportAsync(new RunPortalReportRequest(credentials, reportName, conditions, orderBy, limit, skip));
        }

        RunReportQueryResponse ReportingApiSoap.RunReportQuery(RunReportQueryRequest request) {
            return base.Channel.RunReportQuery(request);
        }

        public ResultRow[] RunReportQuery(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            return ((ReportingApiSoap)this).RunReportQuery(new RunReportQueryRequest(credentials, reportName, conditions, orderBy, limit, skip)).RunReportQueryResult;
        }

        Task<RunReportQueryResponse> ReportingApiSoap.RunReportQueryAsync(RunReportQueryRequest request) {
            return base.Channel.RunReportQueryAsync(request);
        }

        public Task<RunReportQueryResponse> RunReportQueryAsync(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip) {
            return ((ReportingApiSoap)this).RunReportQueryAsync(new RunReportQueryRequest(credentials, reportName, conditions, orderBy, limit, skip));
        }

        RunReportQueryWithFiltersResponse ReportingApiSoap.RunReportQueryWithFilters(RunReportQueryWithFiltersRequest request) {
            return base.Channel.RunReportQueryWithFilters(request);
        }

        public ResultRow[] RunReportQueryWithFilters(ApiCredentials credentials, string reportName, string conditions, string orderBy, string[] returnFields, int? limit, int? skip, int? queryTimeoutInSeconds) {
            return ((ReportingApiSoap)this).RunReportQueryWithFilters(new RunReportQueryWithFiltersRequest(credentials, reportName, conditions, orderBy, returnFields, limit, skip, queryTimeoutInSeconds)).RunReportQueryWithFiltersResult;
        }

        Task<RunReportQueryWithFiltersResponse> ReportingApiSoap.RunReportQueryWithFiltersAsync(RunReportQueryWithFiltersRequest request) {
            return base.Channel.RunReportQueryWithFiltersAsync(request);
        }

        public Task<RunReportQueryWithFiltersResponse> RunReportQueryWithFiltersAsync(ApiCredentials credentials, string reportName, string conditions, string orderBy, string[] returnFields, int? limit, int? skip, int? queryTimeoutInSeconds) {
            return ((ReportingApiSoap)this).RunReportQueryWithFiltersAsync(new RunReportQueryWithFiltersRequest(credentials, reportName, conditions, orderBy, returnFields, limit, skip, queryTimeoutInSeconds));
        }

        RunReportQueryWithTimeoutResponse ReportingApiSoap.RunReportQueryWithTimeout(RunReportQueryWithTimeoutRequest request) {
            return base.Channel.RunReportQueryWithTimeout(request);
        }

        public ResultRow[] RunReportQueryWithTimeout(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip, int? queryTimeoutInSeconds) {
            return ((ReportingApiSoap)this).RunReportQueryWithTimeout(new RunReportQueryWithTimeoutRequest(credentials, reportName, conditions, orderBy, limit, skip, queryTimeoutInSeconds)).RunReportQueryWithTimeoutResult;
        }

        Task<RunReportQueryWithTimeoutResponse> ReportingApiSoap.RunReportQueryWithTimeoutAsync(RunReportQueryWithTimeoutRequest request) {
            return base.Channel.RunReportQueryWithTimeoutAsync(request);
        }

        public Task<RunReportQueryWithTimeoutResponse> RunReportQueryWithTimeoutAsync(ApiCredentials credentials, string reportName, string conditions, string orderBy, int? limit, int? skip, int? queryTimeoutInSeconds) {
            return ((ReportingApiSoap)this).RunReportQueryWithTimeoutAsync(new RunReportQueryWithTimeoutRequest(credentials, reportName, conditions, orderBy, limit, skip, queryTimeoutInSeconds));
        }

        public int RunReportCount(ApiCredentials credentials, string reportName, string conditions) {
            return base.Channel.RunReportCount(credentials, reportName, conditions);
        }

        public Task<int> RunReportCountAsync(ApiCredentials credentials, string reportName, string conditions) {
            return base.Channel.RunReportCountAsync(credentials, reportName, conditions);
        }
    }
}
