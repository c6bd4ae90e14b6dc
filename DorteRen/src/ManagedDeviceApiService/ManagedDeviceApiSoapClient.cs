namespace DorteRen.ManagedDeviceApiService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ManagedDeviceApiSoapClient : System.ServiceModel.ClientBase<ManagedDeviceApiSoap>, ManagedDeviceApiSoap {
        
        public ManagedDeviceApiSoapClient() {
        }
        
        public ManagedDeviceApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ManagedDeviceApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ManagedDeviceApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ManagedDeviceApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateManagedDevicesResponse ManagedDeviceApiSoap.UpdateManagedDevices(UpdateManagedDevicesRequest request) {
            return base.Channel.UpdateManagedDevices(request);
        }
        
        public string UpdateManagedDevices(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedDevice> managedDevices) {
            UpdateManagedDevicesRequest inValue = new UpdateManagedDevicesRequest();
            inValue.Body = new UpdateManagedDevicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedDevices = managedDevices;
            UpdateManagedDevicesResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateManagedDevices(inValue);
            return retVal.Body.UpdateManagedDevicesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateManagedDevicesResponse> ManagedDeviceApiSoap.UpdateManagedDevicesAsync(UpdateManagedDevicesRequest request) {
            return base.Channel.UpdateManagedDevicesAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateManagedDevicesResponse> UpdateManagedDevicesAsync(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedDevice> managedDevices) {
            UpdateManagedDevicesRequest inValue = new UpdateManagedDevicesRequest();
            inValue.Body = new UpdateManagedDevicesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedDevices = managedDevices;
            return ((ManagedDeviceApiSoap)(this)).UpdateManagedDevicesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateManagementSolutionResponse ManagedDeviceApiSoap.UpdateManagementSolution(UpdateManagementSolutionRequest request) {
            return base.Channel.UpdateManagementSolution(request);
        }
        
        public int UpdateManagementSolution(ApiCredentials credentials, ManagementSolution managementSolution) {
            UpdateManagementSolutionRequest inValue = new UpdateManagementSolutionRequest();
            inValue.Body = new UpdateManagementSolutionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolution = managementSolution;
            UpdateManagementSolutionResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateManagementSolution(inValue);
            return retVal.Body.UpdateManagementSolutionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateManagementSolutionResponse> ManagedDeviceApiSoap.UpdateManagementSolutionAsync(UpdateManagementSolutionRequest request) {
            return base.Channel.UpdateManagementSolutionAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateManagementSolutionResponse> UpdateManagementSolutionAsync(ApiCredentials credentials, ManagementSolution managementSolution) {
            UpdateManagementSolutionRequest inValue = new UpdateManagementSolutionRequest();
            inValue.Body = new UpdateManagementSolutionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolution = managementSolution;
            return ((ManagedDeviceApiSoap)(this)).UpdateManagementSolutionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetManagementItSetupsNameResponse ManagedDeviceApiSoap.GetManagementItSetupsName(GetManagementItSetupsNameRequest request) {
            return base.Channel.GetManagementItSetupsName(request);
        }
        
        public string GetManagementItSetupsName(ApiCredentials credentials, string managementSolutionName) {
            GetManagementItSetupsNameRequest inValue = new GetManagementItSetupsNameRequest();
            inValue.Body = new GetManagementItSetupsNameRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            GetManagementItSetupsNameResponse retVal = ((ManagedDeviceApiSoap)(this)).GetManagementItSetupsName(inValue);
            return retVal.Body.GetManagementItSetupsNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetManagementItSetupsNameResponse> ManagedDeviceApiSoap.GetManagementItSetupsNameAsync(GetManagementItSetupsNameRequest request) {
            return base.Channel.GetManagementItSetupsNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetManagementItSetupsNameResponse> GetManagementItSetupsNameAsync(ApiCredentials credentials, string managementSolutionName) {
            GetManagementItSetupsNameRequest inValue = new GetManagementItSetupsNameRequest();
            inValue.Body = new GetManagementItSetupsNameRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            return ((ManagedDeviceApiSoap)(this)).GetManagementItSetupsNameAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetManagedGroupResponse ManagedDeviceApiSoap.GetManagedGroup(GetManagedGroupRequest request) {
            return base.Channel.GetManagedGroup(request);
        }
        
        public System.Collections.Generic.List<ManagedGroup> GetManagedGroup(ApiCredentials credentials, string managementSolutionName, string managementItSetupName) {
            GetManagedGroupRequest inValue = new GetManagedGroupRequest();
            inValue.Body = new GetManagedGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managementItSetupName = managementItSetupName;
            GetManagedGroupResponse retVal = ((ManagedDeviceApiSoap)(this)).GetManagedGroup(inValue);
            return retVal.Body.GetManagedGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetManagedGroupResponse> ManagedDeviceApiSoap.GetManagedGroupAsync(GetManagedGroupRequest request) {
            return base.Channel.GetManagedGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetManagedGroupResponse> GetManagedGroupAsync(ApiCredentials credentials, string managementSolutionName, string managementItSetupName) {
            GetManagedGroupRequest inValue = new GetManagedGroupRequest();
            inValue.Body = new GetManagedGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managementItSetupName = managementItSetupName;
            return ((ManagedDeviceApiSoap)(this)).GetManagedGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetManagedServersResponse ManagedDeviceApiSoap.GetManagedServers(GetManagedServersRequest request) {
            return base.Channel.GetManagedServers(request);
        }
        
        public System.Collections.Generic.List<ManagedMachineData> GetManagedServers(ApiCredentials credentials, string managementSolutionName, string groupId) {
            GetManagedServersRequest inValue = new GetManagedServersRequest();
            inValue.Body = new GetManagedServersRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.groupId = groupId;
            GetManagedServersResponse retVal = ((ManagedDeviceApiSoap)(this)).GetManagedServers(inValue);
            return retVal.Body.GetManagedServersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetManagedServersResponse> ManagedDeviceApiSoap.GetManagedServersAsync(GetManagedServersRequest request) {
            return base.Channel.GetManagedServersAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetManagedServersResponse> GetManagedServersAsync(ApiCredentials credentials, string managementSolutionName, string groupId) {
            GetManagedServersRequest inValue = new GetManagedServersRequest();
            inValue.Body = new GetManagedServersRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.groupId = groupId;
            return ((ManagedDeviceApiSoap)(this)).GetManagedServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetManagedWorkstationsResponse ManagedDeviceApiSoap.GetManagedWorkstations(GetManagedWorkstationsRequest request) {
            return base.Channel.GetManagedWorkstations(request);
        }
        
        public System.Collections.Generic.List<ManagedMachineData> GetManagedWorkstations(ApiCredentials credentials, string managementSolutionName, string groupId) {
            GetManagedWorkstationsRequest inValue = new GetManagedWorkstationsRequest();
            inValue.Body = new GetManagedWorkstationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.groupId = groupId;
            GetManagedWorkstationsResponse retVal = ((ManagedDeviceApiSoap)(this)).GetManagedWorkstations(inValue);
            return retVal.Body.GetManagedWorkstationsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetManagedWorkstationsResponse> ManagedDeviceApiSoap.GetManagedWorkstationsAsync(GetManagedWorkstationsRequest request) {
            return base.Channel.GetManagedWorkstationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetManagedWorkstationsResponse> GetManagedWorkstationsAsync(ApiCredentials credentials, string managementSolutionName, string groupId) {
            GetManagedWorkstationsRequest inValue = new GetManagedWorkstationsRequest();
            inValue.Body = new GetManagedWorkstationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.groupId = groupId;
            return ((ManagedDeviceApiSoap)(this)).GetManagedWorkstationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateManagedServersResponse ManagedDeviceApiSoap.UpdateManagedServers(UpdateManagedServersRequest request) {
            return base.Channel.UpdateManagedServers(request);
        }
        
        public System.Collections.Generic.List<ManagedServersData> UpdateManagedServers(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedServersData> managedServersData) {
            UpdateManagedServersRequest inValue = new UpdateManagedServersRequest();
            inValue.Body = new UpdateManagedServersRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedServersData = managedServersData;
            UpdateManagedServersResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateManagedServers(inValue);
            return retVal.Body.UpdateManagedServersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateManagedServersResponse> ManagedDeviceApiSoap.UpdateManagedServersAsync(UpdateManagedServersRequest request) {
            return base.Channel.UpdateManagedServersAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateManagedServersResponse> UpdateManagedServersAsync(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedServersData> managedServersData) {
            UpdateManagedServersRequest inValue = new UpdateManagedServersRequest();
            inValue.Body = new UpdateManagedServersRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedServersData = managedServersData;
            return ((ManagedDeviceApiSoap)(this)).UpdateManagedServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateManagedWorkstationsResponse ManagedDeviceApiSoap.UpdateManagedWorkstations(UpdateManagedWorkstationsRequest request) {
            return base.Channel.UpdateManagedWorkstations(request);
        }
        
        public System.Collections.Generic.List<ManagedWorkstationsData> UpdateManagedWorkstations(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedWorkstationsData> managedWorkstationsData) {
            UpdateManagedWorkstationsRequest inValue = new UpdateManagedWorkstationsRequest();
            inValue.Body = new UpdateManagedWorkstationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedWorkstationsData = managedWorkstationsData;
            UpdateManagedWorkstationsResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateManagedWorkstations(inValue);
            return retVal.Body.UpdateManagedWorkstationsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateManagedWorkstationsResponse> ManagedDeviceApiSoap.UpdateManagedWorkstationsAsync(UpdateManagedWorkstationsRequest request) {
            return base.Channel.UpdateManagedWorkstationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateManagedWorkstationsResponse> UpdateManagedWorkstationsAsync(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagedWorkstationsData> managedWorkstationsData) {
            UpdateManagedWorkstationsRequest inValue = new UpdateManagedWorkstationsRequest();
            inValue.Body = new UpdateManagedWorkstationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managedWorkstationsData = managedWorkstationsData;
            return ((ManagedDeviceApiSoap)(this)).UpdateManagedWorkstationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateSpamStatsDomainsResponse ManagedDeviceApiSoap.UpdateSpamStatsDomains(UpdateSpamStatsDomainsRequest request) {
            return base.Channel.UpdateSpamStatsDomains(request);
        }
        
        public System.Collections.Generic.List<SpamStatsDomainData> UpdateSpamStatsDomains(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<SpamStatsDomainData> spamStatsDomainData) {
            UpdateSpamStatsDomainsRequest inValue = new UpdateSpamStatsDomainsRequest();
            inValue.Body = new UpdateSpamStatsDomainsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.spamStatsDomainData = spamStatsDomainData;
            UpdateSpamStatsDomainsResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateSpamStatsDomains(inValue);
            return retVal.Body.UpdateSpamStatsDomainsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateSpamStatsDomainsResponse> ManagedDeviceApiSoap.UpdateSpamStatsDomainsAsync(UpdateSpamStatsDomainsRequest request) {
            return base.Channel.UpdateSpamStatsDomainsAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateSpamStatsDomainsResponse> UpdateSpamStatsDomainsAsync(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<SpamStatsDomainData> spamStatsDomainData) {
            UpdateSpamStatsDomainsRequest inValue = new UpdateSpamStatsDomainsRequest();
            inValue.Body = new UpdateSpamStatsDomainsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.spamStatsDomainData = spamStatsDomainData;
            return ((ManagedDeviceApiSoap)(this)).UpdateSpamStatsDomainsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateManagementSummaryReportsResponse ManagedDeviceApiSoap.UpdateManagementSummaryReports(UpdateManagementSummaryReportsRequest request) {
            return base.Channel.UpdateManagementSummaryReports(request);
        }
        
        public System.Collections.Generic.List<ManagementSummaryReport> UpdateManagementSummaryReports(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagementSummaryReport> managementSummaryReport) {
            UpdateManagementSummaryReportsRequest inValue = new UpdateManagementSummaryReportsRequest();
            inValue.Body = new UpdateManagementSummaryReportsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managementSummaryReport = managementSummaryReport;
            UpdateManagementSummaryReportsResponse retVal = ((ManagedDeviceApiSoap)(this)).UpdateManagementSummaryReports(inValue);
            return retVal.Body.UpdateManagementSummaryReportsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateManagementSummaryReportsResponse> ManagedDeviceApiSoap.UpdateManagementSummaryReportsAsync(UpdateManagementSummaryReportsRequest request) {
            return base.Channel.UpdateManagementSummaryReportsAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateManagementSummaryReportsResponse> UpdateManagementSummaryReportsAsync(ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<ManagementSummaryReport> managementSummaryReport) {
            UpdateManagementSummaryReportsRequest inValue = new UpdateManagementSummaryReportsRequest();
            inValue.Body = new UpdateManagementSummaryReportsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managementSolutionName = managementSolutionName;
            inValue.Body.managementSummaryReport = managementSummaryReport;
            return ((ManagedDeviceApiSoap)(this)).UpdateManagementSummaryReportsAsync(inValue);
        }
    }
}
