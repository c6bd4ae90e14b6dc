namespace Quaberia.SAAS.Peoplevox.PVXService {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.peoplevox.net/")]
    public enum SubscriptionEventTypes {
        
        AvailabilityChanges,
        
        SalesOrderStatusChanges,
        
        GoodsReceived,
        
        TrackingNumberReceived,
        
        IncrementalChanges,
        
        Returns,
        
        DespatchPackageTrackingNumberReceived,
        
        OnDespatchOrderReceived,
        
        DespatchPackageDespatched,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.peoplevox.net/", ConfigurationName="PVXService.IntegrationServiceV4Soap")]
    public interface IntegrationServiceV4Soap {
        
        // CODEGEN: Generating message contract since the wrapper name (GetDataRequest) of message GetDataRequest
        // does not match the default value (GetData)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDataResponse GetData(GetDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetData", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDataResponse> GetDataAsync(GetDataRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetSystemSettingsRequest) of message GetSystemSettingsRequest
        // does not match the default value (GetSystemSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetSystemSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSystemSettingsResponse GetSystemSettings(GetSystemSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetSystemSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSystemSettingsResponse> GetSystemSettingsAsync(GetSystemSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetReportDataRequest) of message GetReportDataRequest
        // does not match the default value (GetReportData)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetReportData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportDataResponse GetReportData(GetReportDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetReportData", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportDataResponse> GetReportDataAsync(GetReportDataRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetReportColumnsRequest) of message GetReportColumnsRequest
        // does not match the default value (GetReportColumns)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetReportColumns", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReportColumnsResponse GetReportColumns(GetReportColumnsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetReportColumns", ReplyAction="*")]
        System.Threading.Tasks.Task<GetReportColumnsResponse> GetReportColumnsAsync(GetReportColumnsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetSaveTemplateRequest) of message GetSaveTemplateRequest
        // does not match the default value (GetSaveTemplate)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetSaveTemplate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetSaveTemplateResponse GetSaveTemplate(GetSaveTemplateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/GetSaveTemplate", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSaveTemplateResponse> GetSaveTemplateAsync(GetSaveTemplateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveDataRequest) of message SaveDataRequest
        // does not match the default value (SaveData)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SaveData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveDataResponse SaveData(SaveDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SaveData", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveDataResponse> SaveDataAsync(SaveDataRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubscribeEventRequest) of message SubscribeEventRequest
        // does not match the default value (SubscribeEvent)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribeEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubscribeEventResponse SubscribeEvent(SubscribeEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribeEvent", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscribeEventResponse> SubscribeEventAsync(SubscribeEventRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubscribeEventWithSitesFiltersRequest) of message SubscribeEventWithSitesFiltersRequest
        // does not match the default value (SubscribeEventWithSitesFilters)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribeEventWithSitesFilters", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubscribeEventWithSitesFiltersResponse SubscribeEventWithSitesFilters(SubscribeEventWithSitesFiltersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribeEventWithSitesFilters", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscribeEventWithSitesFiltersResponse> SubscribeEventWithSitesFiltersAsync(SubscribeEventWithSitesFiltersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubscribePostEventRequest) of message SubscribePostEventRequest
        // does not match the default value (SubscribePostEvent)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribePostEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SubscribePostEventResponse SubscribePostEvent(SubscribePostEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/SubscribePostEvent", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscribePostEventResponse> SubscribePostEventAsync(SubscribePostEventRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UnsubscribeEventRequest) of message UnsubscribeEventRequest
        // does not match the default value (UnsubscribeEvent)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/UnsubscribeEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UnsubscribeEventResponse UnsubscribeEvent(UnsubscribeEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/UnsubscribeEvent", ReplyAction="*")]
        System.Threading.Tasks.Task<UnsubscribeEventResponse> UnsubscribeEventAsync(UnsubscribeEventRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/Authenticate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IntegrationResponse Authenticate(string clientId, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.peoplevox.net/Authenticate", ReplyAction="*")]
        System.Threading.Tasks.Task<IntegrationResponse> AuthenticateAsync(string clientId, string username, string password);
    }
}
