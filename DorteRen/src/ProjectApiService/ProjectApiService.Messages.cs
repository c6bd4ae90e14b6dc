// The ProjectApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.ProjectApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectsRequest
    {
        [MessageBodyMember(Name="FindProjects", Namespace="http://velriren.com", Order=0)]
        public FindProjectsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectsRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectsResponse
    {
        [MessageBodyMember(Name="FindProjectsResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectsResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectCountRequest
    {
        [MessageBodyMember(Name="FindProjectCount", Namespace="http://velriren.com", Order=0)]
        public FindProjectCountRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectCountRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectCountResponse
    {
        [MessageBodyMember(Name="FindProjectCountResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectCountResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectCountResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindPhasesRequest
    {
        [MessageBodyMember(Name="FindPhases", Namespace="http://velriren.com", Order=0)]
        public FindPhasesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindPhasesRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindPhasesResponse
    {
        [MessageBodyMember(Name="FindPhasesResponse", Namespace="http://velriren.com", Order=0)]
        public FindPhasesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindPhasesResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectNotesRequest
    {
        [MessageBodyMember(Name="FindProjectNotes", Namespace="http://velriren.com", Order=0)]
        public FindProjectNotesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectNotesRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectNotesResponse
    {
        [MessageBodyMember(Name="FindProjectNotesResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectNotesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectNotesResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectContactsRequest
    {
        [MessageBodyMember(Name="FindProjectContacts", Namespace="http://velriren.com", Order=0)]
        public FindProjectContactsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectContactsRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectContactsResponse
    {
        [MessageBodyMember(Name="FindProjectContactsResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectContactsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectContactsResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectTeamMembersRequest
    {
        [MessageBodyMember(Name="FindProjectTeamMembers", Namespace="http://velriren.com", Order=0)]
        public FindProjectTeamMembersRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectTeamMembersRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectTeamMembersResponse
    {
        [MessageBodyMember(Name="FindProjectTeamMembersResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectTeamMembersResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectTeamMembersResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectTicketsRequest
    {
        [MessageBodyMember(Name="FindProjectTickets", Namespace="http://velriren.com", Order=0)]
        public FindProjectTicketsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectTicketsRequestBody
    {

    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProjectTicketsResponse
    {
        [MessageBodyMember(Name="FindProjectTicketsResponse", Namespace="http://velriren.com", Order=0)]
        public FindProjectTicketsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProjectTicketsResponseBody
    {
    }

}
