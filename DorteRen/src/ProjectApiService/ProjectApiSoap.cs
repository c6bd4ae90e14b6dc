#pragma warning disable 1591

namespace DorteRen.ProjectApiService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public enum Severity {
        
        /// <remarks/>
        Low,
        
        /// <remarks/>
        Medium,
        
        /// <remarks/>
        High,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ProjectApiService.ProjectApiSoap")]
    public interface ProjectApiSoap {
        
        // CODEGEN: Generating message contract since the operation FindProjects is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectsResponse FindProjects(FindProjectsRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjects is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjects", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectsResponse> FindProjectsAsync(FindProjectsRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectCount is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectCountResponse FindProjectCount(FindProjectCountRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectCount is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectCountResponse> FindProjectCountAsync(FindProjectCountRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectWorkPlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectWorkPlan GetProjectWorkPlan(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectWorkPlan", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectWorkPlan> GetProjectWorkPlanAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadProjectWorkPlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectWorkPlan LoadProjectWorkPlan(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadProjectWorkPlan", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectWorkPlan> LoadProjectWorkPlanAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Project GetProject(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProject", ReplyAction="*")]
        System.Threading.Tasks.Task<Project> GetProjectAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProject(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProject", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectTicket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProjectTicket(ApiCredentials credentials, int ticketId);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectTicket", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectTicketAsync(ApiCredentials credentials, int ticketId);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectPhase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProjectPhase(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectPhase", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectPhaseAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectTeamMember", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProjectTeamMember(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectTeamMember", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectTeamMemberAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectContact", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProjectContact(ApiCredentials credentials, int contactId, int projectId);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectContact", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectContactAsync(ApiCredentials credentials, int contactId, int projectId);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectNote", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteProjectNote(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProjectNote", ReplyAction="*")]
        System.Threading.Tasks.Task DeleteProjectNoteAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/ConvertServiceTicketToProjectTicket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConvertServiceTicketToProjectTicket ConvertServiceTicketToProjectTicket(ApiCredentials credentials, ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/ConvertServiceTicketToProjectTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<ConvertServiceTicketToProjectTicket> ConvertServiceTicketToProjectTicketAsync(ApiCredentials credentials, ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectNote", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectNote AddOrUpdateProjectNote(ApiCredentials credentials, ProjectNote projectNote);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectNote", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectNote> AddOrUpdateProjectNoteAsync(ApiCredentials credentials, ProjectNote projectNote);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectContact", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectContact AddOrUpdateProjectContact(ApiCredentials credentials, ProjectContact projectContact);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectContact", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectContact> AddOrUpdateProjectContactAsync(ApiCredentials credentials, ProjectContact projectContact);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectTeamMember", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectTeamMember AddOrUpdateProjectTeamMember(ApiCredentials credentials, ProjectTeamMember projectTeamMember);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectTeamMember", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectTeamMember> AddOrUpdateProjectTeamMemberAsync(ApiCredentials credentials, ProjectTeamMember projectTeamMember);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Project AddOrUpdateProject(ApiCredentials credentials, Project project);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProject", ReplyAction="*")]
        System.Threading.Tasks.Task<Project> AddOrUpdateProjectAsync(ApiCredentials credentials, Project project);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectPhase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectPhase AddOrUpdateProjectPhase(ApiCredentials credentials, ProjectPhase projectPhase);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectPhase", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectPhase> AddOrUpdateProjectPhaseAsync(ApiCredentials credentials, ProjectPhase projectPhase);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectPhase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectPhase GetProjectPhase(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectPhase", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectPhase> GetProjectPhaseAsync(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectTicket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectTicket AddOrUpdateProjectTicket(ApiCredentials credentials, ProjectTicket projectTicket);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectTicket> AddOrUpdateProjectTicketAsync(ApiCredentials credentials, ProjectTicket projectTicket);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectWorkPlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectWorkPlan AddOrUpdateProjectWorkPlan(ApiCredentials credentials, int projectId, ProjectWorkPlan projectWorkPlan);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProjectWorkPlan", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectWorkPlan> AddOrUpdateProjectWorkPlanAsync(ApiCredentials credentials, int projectId, ProjectWorkPlan projectWorkPlan);
        
        // CODEGEN: Generating message contract since the operation FindPhases is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindPhases", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindPhasesResponse FindPhases(FindPhasesRequest request);
        
        // CODEGEN: Generating message contract since the operation FindPhases is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindPhases", ReplyAction="*")]
        System.Threading.Tasks.Task<FindPhasesResponse> FindPhasesAsync(FindPhasesRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectNote", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectNote GetProjectNote(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectNote", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectNote> GetProjectNoteAsync(ApiCredentials credentials, int id);
        
        // CODEGEN: Generating message contract since the operation FindProjectNotes is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectNotes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectNotesResponse FindProjectNotes(FindProjectNotesRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectNotes is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectNotes", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectNotesResponse> FindProjectNotesAsync(FindProjectNotesRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectContact", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectContact GetProjectContact(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectContact", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectContact> GetProjectContactAsync(ApiCredentials credentials, int id);
        
        // CODEGEN: Generating message contract since the operation FindProjectContacts is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectContacts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectContactsResponse FindProjectContacts(FindProjectContactsRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectContacts is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectContacts", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectContactsResponse> FindProjectContactsAsync(FindProjectContactsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectTeamMember", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectTeamMember GetProjectTeamMember(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectTeamMember", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectTeamMember> GetProjectTeamMemberAsync(ApiCredentials credentials, int id);
        
        // CODEGEN: Generating message contract since the operation FindProjectTeamMembers is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectTeamMembers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectTeamMembersResponse FindProjectTeamMembers(FindProjectTeamMembersRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectTeamMembers is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectTeamMembers", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectTeamMembersResponse> FindProjectTeamMembersAsync(FindProjectTeamMembersRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectTicket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProjectTicket GetProjectTicket(ApiCredentials credentials, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProjectTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<ProjectTicket> GetProjectTicketAsync(ApiCredentials credentials, int id);
        
        // CODEGEN: Generating message contract since the operation FindProjectTickets is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectTickets", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FindProjectTicketsResponse FindProjectTickets(FindProjectTicketsRequest request);
        
        // CODEGEN: Generating message contract since the operation FindProjectTickets is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProjectTickets", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProjectTicketsResponse> FindProjectTicketsAsync(FindProjectTicketsRequest request);
    }
}
#pragma warning restore 1591
