namespace DorteRen.ManagedDeviceApiService {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceTypes", Namespace="http://velriren.com")]
    public enum DeviceTypes {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        W,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ManagedDeviceApiService.ManagedDeviceApiSoap")]
    public interface ManagedDeviceApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedDevices", ReplyAction="*")]
        UpdateManagedDevicesResponse UpdateManagedDevices(UpdateManagedDevicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedDevices", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateManagedDevicesResponse> UpdateManagedDevicesAsync(UpdateManagedDevicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagementSolution", ReplyAction="*")]
        UpdateManagementSolutionResponse UpdateManagementSolution(UpdateManagementSolutionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagementSolution", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateManagementSolutionResponse> UpdateManagementSolutionAsync(UpdateManagementSolutionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagementItSetupsName", ReplyAction="*")]
        GetManagementItSetupsNameResponse GetManagementItSetupsName(GetManagementItSetupsNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagementItSetupsName", ReplyAction="*")]
        System.Threading.Tasks.Task<GetManagementItSetupsNameResponse> GetManagementItSetupsNameAsync(GetManagementItSetupsNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedGroup", ReplyAction="*")]
        GetManagedGroupResponse GetManagedGroup(GetManagedGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<GetManagedGroupResponse> GetManagedGroupAsync(GetManagedGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedServers", ReplyAction="*")]
        GetManagedServersResponse GetManagedServers(GetManagedServersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedServers", ReplyAction="*")]
        System.Threading.Tasks.Task<GetManagedServersResponse> GetManagedServersAsync(GetManagedServersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedWorkstations", ReplyAction="*")]
        GetManagedWorkstationsResponse GetManagedWorkstations(GetManagedWorkstationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetManagedWorkstations", ReplyAction="*")]
        System.Threading.Tasks.Task<GetManagedWorkstationsResponse> GetManagedWorkstationsAsync(GetManagedWorkstationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedServers", ReplyAction="*")]
        UpdateManagedServersResponse UpdateManagedServers(UpdateManagedServersRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedServers", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateManagedServersResponse> UpdateManagedServersAsync(UpdateManagedServersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedWorkstations", ReplyAction="*")]
        UpdateManagedWorkstationsResponse UpdateManagedWorkstations(UpdateManagedWorkstationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagedWorkstations", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateManagedWorkstationsResponse> UpdateManagedWorkstationsAsync(UpdateManagedWorkstationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateSpamStatsDomains", ReplyAction="*")]
        UpdateSpamStatsDomainsResponse UpdateSpamStatsDomains(UpdateSpamStatsDomainsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateSpamStatsDomains", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateSpamStatsDomainsResponse> UpdateSpamStatsDomainsAsync(UpdateSpamStatsDomainsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagementSummaryReports", ReplyAction="*")]
        UpdateManagementSummaryReportsResponse UpdateManagementSummaryReports(UpdateManagementSummaryReportsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateManagementSummaryReports", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateManagementSummaryReportsResponse> UpdateManagementSummaryReportsAsync(UpdateManagementSummaryReportsRequest request);
    }
}
