#pragma warning disable 1591

namespace DorteRen.ReportingApiService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public enum FindConditionsType {
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        Boolean,
        
        /// <remarks/>
        Numeric,
        
        /// <remarks/>
        DateTime,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ReportingApiService.ReportingApiSoap")]
    public interface ReportingApiSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetReports", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Report[] GetReports(ApiCredentials credentials, bool includeFields);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetReports", ReplyAction="*")]
        System.Threading.Tasks.Task<Report[]> GetReportsAsync(ApiCredentials credentials, bool includeFields);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetReportFields", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FieldInfo[] GetReportFields(ApiCredentials credentials, string reportName, string[] returnFields);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetReportFields", ReplyAction="*")]
        System.Threading.Tasks.Task<FieldInfo[]> GetReportFieldsAsync(ApiCredentials credentials, string reportName, string[] returnFields);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalReports", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Report[] GetPortalReports(ApiCredentials credentials);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalReports", ReplyAction="*")]
        System.Threading.Tasks.Task<Report[]> GetPortalReportsAsync(ApiCredentials credentials);
        
        // CODEGEN: Generating message contract since the operation RunPortalReport is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunPortalReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RunPortalReportResponse RunPortalReport(RunPortalReportRequest request);
        
        // CODEGEN: Generating message contract since the operation RunPortalReport is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunPortalReport", ReplyAction="*")]
        System.Threading.Tasks.Task<RunPortalReportResponse> RunPortalReportAsync(RunPortalReportRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQuery is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQuery", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RunReportQueryResponse RunReportQuery(RunReportQueryRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQuery is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQuery", ReplyAction="*")]
        System.Threading.Tasks.Task<RunReportQueryResponse> RunReportQueryAsync(RunReportQueryRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQueryWithFilters is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQueryWithFilters", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RunReportQueryWithFiltersResponse RunReportQueryWithFilters(RunReportQueryWithFiltersRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQueryWithFilters is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQueryWithFilters", ReplyAction="*")]
        System.Threading.Tasks.Task<RunReportQueryWithFiltersResponse> RunReportQueryWithFiltersAsync(RunReportQueryWithFiltersRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQueryWithTimeout is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQueryWithTimeout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RunReportQueryWithTimeoutResponse RunReportQueryWithTimeout(RunReportQueryWithTimeoutRequest request);
        
        // CODEGEN: Generating message contract since the operation RunReportQueryWithTimeout is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportQueryWithTimeout", ReplyAction="*")]
        System.Threading.Tasks.Task<RunReportQueryWithTimeoutResponse> RunReportQueryWithTimeoutAsync(RunReportQueryWithTimeoutRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int RunReportCount(ApiCredentials credentials, string reportName, string conditions);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RunReportCount", ReplyAction="*")]
        System.Threading.Tasks.Task<int> RunReportCountAsync(ApiCredentials credentials, string reportName, string conditions);
    }
}
#pragma warning restore 1591
