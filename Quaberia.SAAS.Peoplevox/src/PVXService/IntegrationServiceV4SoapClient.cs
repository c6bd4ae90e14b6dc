#pragma warning disable 1591

namespace Quaberia.SAAS.Peoplevox.PVXService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IntegrationServiceV4SoapClient : System.ServiceModel.ClientBase<IntegrationServiceV4Soap>, IntegrationServiceV4Soap {
        
        public IntegrationServiceV4SoapClient() {
        }
        
        public IntegrationServiceV4SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IntegrationServiceV4SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IntegrationServiceV4SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IntegrationServiceV4SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataResponse IntegrationServiceV4Soap.GetData(GetDataRequest request) {
            return base.Channel.GetData(request);
        }
        
        public IntegrationResponse GetData(UserSessionCredentials UserSessionCredentials, GetRequest getRequest) {
            GetDataRequest inValue = new GetDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.getRequest = getRequest;
            GetDataResponse retVal = ((IntegrationServiceV4Soap)(this)).GetData(inValue);
            return retVal.GetDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDataResponse> IntegrationServiceV4Soap.GetDataAsync(GetDataRequest request) {
            return base.Channel.GetDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDataResponse> GetDataAsync(UserSessionCredentials UserSessionCredentials, GetRequest getRequest) {
            GetDataRequest inValue = new GetDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.getRequest = getRequest;
            return ((IntegrationServiceV4Soap)(this)).GetDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemSettingsResponse IntegrationServiceV4Soap.GetSystemSettings(GetSystemSettingsRequest request) {
            return base.Channel.GetSystemSettings(request);
        }
        
        public IntegrationResponse GetSystemSettings(UserSessionCredentials UserSessionCredentials) {
            GetSystemSettingsRequest inValue = new GetSystemSettingsRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            GetSystemSettingsResponse retVal = ((IntegrationServiceV4Soap)(this)).GetSystemSettings(inValue);
            return retVal.GetSystemSettingsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSystemSettingsResponse> IntegrationServiceV4Soap.GetSystemSettingsAsync(GetSystemSettingsRequest request) {
            return base.Channel.GetSystemSettingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSystemSettingsResponse> GetSystemSettingsAsync(UserSessionCredentials UserSessionCredentials) {
            GetSystemSettingsRequest inValue = new GetSystemSettingsRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            return ((IntegrationServiceV4Soap)(this)).GetSystemSettingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportDataResponse IntegrationServiceV4Soap.GetReportData(GetReportDataRequest request) {
            return base.Channel.GetReportData(request);
        }
        
        public IntegrationResponse GetReportData(UserSessionCredentials UserSessionCredentials, GetReportRequest getReportRequest) {
            GetReportDataRequest inValue = new GetReportDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.getReportRequest = getReportRequest;
            GetReportDataResponse retVal = ((IntegrationServiceV4Soap)(this)).GetReportData(inValue);
            return retVal.GetReportDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReportDataResponse> IntegrationServiceV4Soap.GetReportDataAsync(GetReportDataRequest request) {
            return base.Channel.GetReportDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetReportDataResponse> GetReportDataAsync(UserSessionCredentials UserSessionCredentials, GetReportRequest getReportRequest) {
            GetReportDataRequest inValue = new GetReportDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.getReportRequest = getReportRequest;
            return ((IntegrationServiceV4Soap)(this)).GetReportDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportColumnsResponse IntegrationServiceV4Soap.GetReportColumns(GetReportColumnsRequest request) {
            return base.Channel.GetReportColumns(request);
        }
        
        public IntegrationResponse GetReportColumns(UserSessionCredentials UserSessionCredentials, string templateName) {
            GetReportColumnsRequest inValue = new GetReportColumnsRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.templateName = templateName;
            GetReportColumnsResponse retVal = ((IntegrationServiceV4Soap)(this)).GetReportColumns(inValue);
            return retVal.GetReportColumnsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReportColumnsResponse> IntegrationServiceV4Soap.GetReportColumnsAsync(GetReportColumnsRequest request) {
            return base.Channel.GetReportColumnsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetReportColumnsResponse> GetReportColumnsAsync(UserSessionCredentials UserSessionCredentials, string templateName) {
            GetReportColumnsRequest inValue = new GetReportColumnsRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.templateName = templateName;
            return ((IntegrationServiceV4Soap)(this)).GetReportColumnsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSaveTemplateResponse IntegrationServiceV4Soap.GetSaveTemplate(GetSaveTemplateRequest request) {
            return base.Channel.GetSaveTemplate(request);
        }
        
        public IntegrationResponse GetSaveTemplate(UserSessionCredentials UserSessionCredentials, string templateName) {
            GetSaveTemplateRequest inValue = new GetSaveTemplateRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.templateName = templateName;
            GetSaveTemplateResponse retVal = ((IntegrationServiceV4Soap)(this)).GetSaveTemplate(inValue);
            return retVal.GetSaveTemplateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSaveTemplateResponse> IntegrationServiceV4Soap.GetSaveTemplateAsync(GetSaveTemplateRequest request) {
            return base.Channel.GetSaveTemplateAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSaveTemplateResponse> GetSaveTemplateAsync(UserSessionCredentials UserSessionCredentials, string templateName) {
            GetSaveTemplateRequest inValue = new GetSaveTemplateRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.templateName = templateName;
            return ((IntegrationServiceV4Soap)(this)).GetSaveTemplateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveDataResponse IntegrationServiceV4Soap.SaveData(SaveDataRequest request) {
            return base.Channel.SaveData(request);
        }
        
        public IntegrationResponse SaveData(UserSessionCredentials UserSessionCredentials, SaveRequest saveRequest) {
            SaveDataRequest inValue = new SaveDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.saveRequest = saveRequest;
            SaveDataResponse retVal = ((IntegrationServiceV4Soap)(this)).SaveData(inValue);
            return retVal.SaveDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveDataResponse> IntegrationServiceV4Soap.SaveDataAsync(SaveDataRequest request) {
            return base.Channel.SaveDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveDataResponse> SaveDataAsync(UserSessionCredentials UserSessionCredentials, SaveRequest saveRequest) {
            SaveDataRequest inValue = new SaveDataRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.saveRequest = saveRequest;
            return ((IntegrationServiceV4Soap)(this)).SaveDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubscribeEventResponse IntegrationServiceV4Soap.SubscribeEvent(SubscribeEventRequest request) {
            return base.Channel.SubscribeEvent(request);
        }
        
        public IntegrationResponse SubscribeEvent(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string callbackUrl, System.Nullable<bool> encodeParameterData) {
            SubscribeEventRequest inValue = new SubscribeEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.callbackUrl = callbackUrl;
            inValue.encodeParameterData = encodeParameterData;
            SubscribeEventResponse retVal = ((IntegrationServiceV4Soap)(this)).SubscribeEvent(inValue);
            return retVal.SubscribeEventResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubscribeEventResponse> IntegrationServiceV4Soap.SubscribeEventAsync(SubscribeEventRequest request) {
            return base.Channel.SubscribeEventAsync(request);
        }
        
        public System.Threading.Tasks.Task<SubscribeEventResponse> SubscribeEventAsync(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string callbackUrl, System.Nullable<bool> encodeParameterData) {
            SubscribeEventRequest inValue = new SubscribeEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.callbackUrl = callbackUrl;
            inValue.encodeParameterData = encodeParameterData;
            return ((IntegrationServiceV4Soap)(this)).SubscribeEventAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubscribeEventWithSitesFiltersResponse IntegrationServiceV4Soap.SubscribeEventWithSitesFilters(SubscribeEventWithSitesFiltersRequest request) {
            return base.Channel.SubscribeEventWithSitesFilters(request);
        }
        
        public IntegrationResponse SubscribeEventWithSitesFilters(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string sitesFilter, string callbackUrl, System.Nullable<bool> encodeParameterData) {
            SubscribeEventWithSitesFiltersRequest inValue = new SubscribeEventWithSitesFiltersRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.sitesFilter = sitesFilter;
            inValue.callbackUrl = callbackUrl;
            inValue.encodeParameterData = encodeParameterData;
            SubscribeEventWithSitesFiltersResponse retVal = ((IntegrationServiceV4Soap)(this)).SubscribeEventWithSitesFilters(inValue);
            return retVal.SubscribeEventWithSitesFiltersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubscribeEventWithSitesFiltersResponse> IntegrationServiceV4Soap.SubscribeEventWithSitesFiltersAsync(SubscribeEventWithSitesFiltersRequest request) {
            return base.Channel.SubscribeEventWithSitesFiltersAsync(request);
        }
        
        public System.Threading.Tasks.Task<SubscribeEventWithSitesFiltersResponse> SubscribeEventWithSitesFiltersAsync(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string sitesFilter, string callbackUrl, System.Nullable<bool> encodeParameterData) {
            SubscribeEventWithSitesFiltersRequest inValue = new SubscribeEventWithSitesFiltersRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.sitesFilter = sitesFilter;
            inValue.callbackUrl = callbackUrl;
            inValue.encodeParameterData = encodeParameterData;
            return ((IntegrationServiceV4Soap)(this)).SubscribeEventWithSitesFiltersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubscribePostEventResponse IntegrationServiceV4Soap.SubscribePostEvent(SubscribePostEventRequest request) {
            return base.Channel.SubscribePostEvent(request);
        }
        
        public IntegrationResponse SubscribePostEvent(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string postUrl, string postParams, System.Nullable<bool> encodeParameterData) {
            SubscribePostEventRequest inValue = new SubscribePostEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.postUrl = postUrl;
            inValue.postParams = postParams;
            inValue.encodeParameterData = encodeParameterData;
            SubscribePostEventResponse retVal = ((IntegrationServiceV4Soap)(this)).SubscribePostEvent(inValue);
            return retVal.SubscribePostEventResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubscribePostEventResponse> IntegrationServiceV4Soap.SubscribePostEventAsync(SubscribePostEventRequest request) {
            return base.Channel.SubscribePostEventAsync(request);
        }
        
        public System.Threading.Tasks.Task<SubscribePostEventResponse> SubscribePostEventAsync(UserSessionCredentials UserSessionCredentials, SubscriptionEventTypes eventType, string filter, string postUrl, string postParams, System.Nullable<bool> encodeParameterData) {
            SubscribePostEventRequest inValue = new SubscribePostEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.eventType = eventType;
            inValue.filter = filter;
            inValue.postUrl = postUrl;
            inValue.postParams = postParams;
            inValue.encodeParameterData = encodeParameterData;
            return ((IntegrationServiceV4Soap)(this)).SubscribePostEventAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnsubscribeEventResponse IntegrationServiceV4Soap.UnsubscribeEvent(UnsubscribeEventRequest request) {
            return base.Channel.UnsubscribeEvent(request);
        }
        
        public IntegrationResponse UnsubscribeEvent(UserSessionCredentials UserSessionCredentials, int subscriptionId) {
            UnsubscribeEventRequest inValue = new UnsubscribeEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.subscriptionId = subscriptionId;
            UnsubscribeEventResponse retVal = ((IntegrationServiceV4Soap)(this)).UnsubscribeEvent(inValue);
            return retVal.UnsubscribeEventResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnsubscribeEventResponse> IntegrationServiceV4Soap.UnsubscribeEventAsync(UnsubscribeEventRequest request) {
            return base.Channel.UnsubscribeEventAsync(request);
        }
        
        public System.Threading.Tasks.Task<UnsubscribeEventResponse> UnsubscribeEventAsync(UserSessionCredentials UserSessionCredentials, int subscriptionId) {
            UnsubscribeEventRequest inValue = new UnsubscribeEventRequest();
            inValue.UserSessionCredentials = UserSessionCredentials;
            inValue.subscriptionId = subscriptionId;
            return ((IntegrationServiceV4Soap)(this)).UnsubscribeEventAsync(inValue);
        }
        
        public IntegrationResponse Authenticate(string clientId, string username, string password) {
            return base.Channel.Authenticate(clientId, username, password);
        }
        
        public System.Threading.Tasks.Task<IntegrationResponse> AuthenticateAsync(string clientId, string username, string password) {
            return base.Channel.AuthenticateAsync(clientId, username, password);
        }
    }
}
#pragma warning restore 1591
