// The ManagedDeviceApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.ManagedDeviceApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedDevicesRequest
    {
        [MessageBodyMember(Name="UpdateManagedDevices", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedDevicesRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedDevicesResponse
    {
        [MessageBodyMember(Name="UpdateManagedDevicesResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedDevicesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagedDevicesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UpdateManagedDevicesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagementSolutionRequest
    {
        [MessageBodyMember(Name="UpdateManagementSolution", Namespace="http://velriren.com", Order=0)]
        public UpdateManagementSolutionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagementSolutionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public ManagementSolution managementSolution;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagementSolutionResponse
    {
        [MessageBodyMember(Name="UpdateManagementSolutionResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateManagementSolutionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagementSolutionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public int UpdateManagementSolutionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagementItSetupsNameRequest
    {
        [MessageBodyMember(Name="GetManagementItSetupsName", Namespace="http://velriren.com", Order=0)]
        public GetManagementItSetupsNameRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetManagementItSetupsNameRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string managementSolutionName;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagementItSetupsNameResponse
    {
        [MessageBodyMember(Name="GetManagementItSetupsNameResponse", Namespace="http://velriren.com", Order=0)]
        public GetManagementItSetupsNameResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetManagementItSetupsNameResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string GetManagementItSetupsNameResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedGroupRequest
    {
        [MessageBodyMember(Name="GetManagedGroup", Namespace="http://velriren.com", Order=0)]
        public GetManagedGroupRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedGroupResponse
    {
        [MessageBodyMember(Name="GetManagedGroupResponse", Namespace="http://velriren.com", Order=0)]
        public GetManagedGroupResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetManagedGroupResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagedGroup> GetManagedGroupResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedServersRequest
    {
        [MessageBodyMember(Name="GetManagedServers", Namespace="http://velriren.com", Order=0)]
        public GetManagedServersRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedServersResponse
    {
        [MessageBodyMember(Name="GetManagedServersResponse", Namespace="http://velriren.com", Order=0)]
        public GetManagedServersResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetManagedServersResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagedMachineData> GetManagedServersResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedWorkstationsRequest
    {
        [MessageBodyMember(Name="GetManagedWorkstations", Namespace="http://velriren.com", Order=0)]
        public GetManagedWorkstationsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetManagedWorkstationsResponse
    {
        [MessageBodyMember(Name="GetManagedWorkstationsResponse", Namespace="http://velriren.com", Order=0)]
        public GetManagedWorkstationsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetManagedWorkstationsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagedMachineData> GetManagedWorkstationsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedServersRequest
    {
        [MessageBodyMember(Name="UpdateManagedServers", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedServersRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedServersResponse
    {
        [MessageBodyMember(Name="UpdateManagedServersResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedServersResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagedServersResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagedServersData> UpdateManagedServersResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedWorkstationsRequest
    {
        [MessageBodyMember(Name="UpdateManagedWorkstations", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedWorkstationsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagedWorkstationsResponse
    {
        [MessageBodyMember(Name="UpdateManagedWorkstationsResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateManagedWorkstationsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagedWorkstationsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagedWorkstationsData> UpdateManagedWorkstationsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateSpamStatsDomainsRequest
    {
        [MessageBodyMember(Name="UpdateSpamStatsDomains", Namespace="http://velriren.com", Order=0)]
        public UpdateSpamStatsDomainsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateSpamStatsDomainsResponse
    {
        [MessageBodyMember(Name="UpdateSpamStatsDomainsResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateSpamStatsDomainsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateSpamStatsDomainsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<SpamStatsDomainData> UpdateSpamStatsDomainsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagementSummaryReportsRequest
    {
        [MessageBodyMember(Name="UpdateManagementSummaryReports", Namespace="http://velriren.com", Order=0)]
        public UpdateManagementSummaryReportsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateManagementSummaryReportsResponse
    {
        [MessageBodyMember(Name="UpdateManagementSummaryReportsResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateManagementSummaryReportsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateManagementSummaryReportsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ManagementSummaryReport> UpdateManagementSummaryReportsResult;
    }

}
