namespace DorteRen.ProjectApiService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProjectApiSoapClient : System.ServiceModel.ClientBase<DorteRen.ProjectApiService.ProjectApiSoap>, DorteRen.ProjectApiService.ProjectApiSoap {
        
        public ProjectApiSoapClient() {
        }
        
        public ProjectApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProjectApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectsResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjects(DorteRen.ProjectApiService.FindProjectsRequest request) {
            return base.Channel.FindProjects(request);
        }
        
        public DorteRen.ProjectApiService.ProjectFindResult[] FindProjects(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectsRequest inValue = new DorteRen.ProjectApiService.FindProjectsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindProjectsResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjects(inValue);
            return retVal.FindProjectsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectsResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectsAsync(DorteRen.ProjectApiService.FindProjectsRequest request) {
            return base.Channel.FindProjectsAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectsResponse> FindProjectsAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectsRequest inValue = new DorteRen.ProjectApiService.FindProjectsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectCountResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjectCount(DorteRen.ProjectApiService.FindProjectCountRequest request) {
            return base.Channel.FindProjectCount(request);
        }
        
        public int FindProjectCount(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            DorteRen.ProjectApiService.FindProjectCountRequest inValue = new DorteRen.ProjectApiService.FindProjectCountRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.isOpen = isOpen;
            DorteRen.ProjectApiService.FindProjectCountResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectCount(inValue);
            return retVal.FindProjectCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectCountResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectCountAsync(DorteRen.ProjectApiService.FindProjectCountRequest request) {
            return base.Channel.FindProjectCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectCountResponse> FindProjectCountAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            DorteRen.ProjectApiService.FindProjectCountRequest inValue = new DorteRen.ProjectApiService.FindProjectCountRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.isOpen = isOpen;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectCountAsync(inValue);
        }
        
        public DorteRen.ProjectApiService.ProjectWorkPlan GetProjectWorkPlan(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectWorkPlan(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectWorkPlan> GetProjectWorkPlanAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectWorkPlanAsync(credentials, id);
        }
        
        public DorteRen.ProjectApiService.ProjectWorkPlan LoadProjectWorkPlan(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.LoadProjectWorkPlan(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectWorkPlan> LoadProjectWorkPlanAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.LoadProjectWorkPlanAsync(credentials, id);
        }
        
        public DorteRen.ProjectApiService.Project GetProject(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProject(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.Project> GetProjectAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectAsync(credentials, id);
        }
        
        public void DeleteProject(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            base.Channel.DeleteProject(credentials, id);
        }
        
        public System.Threading.Tasks.Task DeleteProjectAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.DeleteProjectAsync(credentials, id);
        }
        
        public void DeleteProjectTicket(DorteRen.ProjectApiService.ApiCredentials credentials, int ticketId) {
            base.Channel.DeleteProjectTicket(credentials, ticketId);
        }
        
        public System.Threading.Tasks.Task DeleteProjectTicketAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int ticketId) {
            return base.Channel.DeleteProjectTicketAsync(credentials, ticketId);
        }
        
        public void DeleteProjectPhase(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            base.Channel.DeleteProjectPhase(credentials, id);
        }
        
        public System.Threading.Tasks.Task DeleteProjectPhaseAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.DeleteProjectPhaseAsync(credentials, id);
        }
        
        public void DeleteProjectTeamMember(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            base.Channel.DeleteProjectTeamMember(credentials, id);
        }
        
        public System.Threading.Tasks.Task DeleteProjectTeamMemberAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.DeleteProjectTeamMemberAsync(credentials, id);
        }
        
        public void DeleteProjectContact(DorteRen.ProjectApiService.ApiCredentials credentials, int contactId, int projectId) {
            base.Channel.DeleteProjectContact(credentials, contactId, projectId);
        }
        
        public System.Threading.Tasks.Task DeleteProjectContactAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int contactId, int projectId) {
            return base.Channel.DeleteProjectContactAsync(credentials, contactId, projectId);
        }
        
        public void DeleteProjectNote(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            base.Channel.DeleteProjectNote(credentials, id);
        }
        
        public System.Threading.Tasks.Task DeleteProjectNoteAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.DeleteProjectNoteAsync(credentials, id);
        }
        
        public DorteRen.ProjectApiService.ConvertServiceTicketToProjectTicket ConvertServiceTicketToProjectTicket(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket) {
            return base.Channel.ConvertServiceTicketToProjectTicket(credentials, serviceTicketToProjectTicket);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ConvertServiceTicketToProjectTicket> ConvertServiceTicketToProjectTicketAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket) {
            return base.Channel.ConvertServiceTicketToProjectTicketAsync(credentials, serviceTicketToProjectTicket);
        }
        
        public DorteRen.ProjectApiService.ProjectNote AddOrUpdateProjectNote(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectNote projectNote) {
            return base.Channel.AddOrUpdateProjectNote(credentials, projectNote);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectNote> AddOrUpdateProjectNoteAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectNote projectNote) {
            return base.Channel.AddOrUpdateProjectNoteAsync(credentials, projectNote);
        }
        
        public DorteRen.ProjectApiService.ProjectContact AddOrUpdateProjectContact(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectContact projectContact) {
            return base.Channel.AddOrUpdateProjectContact(credentials, projectContact);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectContact> AddOrUpdateProjectContactAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectContact projectContact) {
            return base.Channel.AddOrUpdateProjectContactAsync(credentials, projectContact);
        }
        
        public DorteRen.ProjectApiService.ProjectTeamMember AddOrUpdateProjectTeamMember(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectTeamMember projectTeamMember) {
            return base.Channel.AddOrUpdateProjectTeamMember(credentials, projectTeamMember);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectTeamMember> AddOrUpdateProjectTeamMemberAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectTeamMember projectTeamMember) {
            return base.Channel.AddOrUpdateProjectTeamMemberAsync(credentials, projectTeamMember);
        }

        public DorteRen.ProjectApiService.Project AddOrUpdateProject(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.Project project) {
            return base.Channel.AddOrUpdateProject(credentials, project);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.Project> AddOrUpdateProjectAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.Project project) {
            return base.Channel.AddOrUpdateProjectAsync(credentials, project);
        }
        
        public DorteRen.ProjectApiService.ProjectPhase AddOrUpdateProjectPhase(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectPhase projectPhase) {
            return base.Channel.AddOrUpdateProjectPhase(credentials, projectPhase);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectPhase> AddOrUpdateProjectPhaseAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectPhase projectPhase) {
            return base.Channel.AddOrUpdateProjectPhaseAsync(credentials, projectPhase);
        }
        
        public DorteRen.ProjectApiService.ProjectPhase GetProjectPhase(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectPhase(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectPhase> GetProjectPhaseAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectPhaseAsync(credentials, id);
        }

        public DorteRen.ProjectApiService.ProjectTicket AddOrUpdateProjectTicket(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectTicket projectTicket) {
            return base.Channel.AddOrUpdateProjectTicket(credentials, projectTicket);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectTicket> AddOrUpdateProjectTicketAsync(DorteRen.ProjectApiService.ApiCredentials credentials, DorteRen.ProjectApiService.ProjectTicket projectTicket) {
            return base.Channel.AddOrUpdateProjectTicketAsync(credentials, projectTicket);
        }
        
        public DorteRen.ProjectApiService.ProjectWorkPlan AddOrUpdateProjectWorkPlan(DorteRen.ProjectApiService.ApiCredentials credentials, int projectId, DorteRen.ProjectApiService.ProjectWorkPlan projectWorkPlan) {
            return base.Channel.AddOrUpdateProjectWorkPlan(credentials, projectId, projectWorkPlan);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectWorkPlan> AddOrUpdateProjectWorkPlanAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int projectId, DorteRen.ProjectApiService.ProjectWorkPlan projectWorkPlan) {
            return base.Channel.AddOrUpdateProjectWorkPlanAsync(credentials, projectId, projectWorkPlan);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindPhasesResponse DorteRen.ProjectApiService.ProjectApiSoap.FindPhases(DorteRen.ProjectApiService.FindPhasesRequest request) {
            return base.Channel.FindPhases(request);
        }
        
        public DorteRen.ProjectApiService.ProjectPhaseFindResults[] FindPhases(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string[] returnFields) {
            DorteRen.ProjectApiService.FindPhasesRequest inValue = new DorteRen.ProjectApiService.FindPhasesRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindPhasesResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindPhases(inValue);
            return retVal.FindPhasesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindPhasesResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindPhasesAsync(DorteRen.ProjectApiService.FindPhasesRequest request) {
            return base.Channel.FindPhasesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindPhasesResponse> FindPhasesAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string[] returnFields) {
            DorteRen.ProjectApiService.FindPhasesRequest inValue = new DorteRen.ProjectApiService.FindPhasesRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindPhasesAsync(inValue);
        }
        
        public DorteRen.ProjectApiService.ProjectNote GetProjectNote(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectNote(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectNote> GetProjectNoteAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectNoteAsync(credentials, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectNotesResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjectNotes(DorteRen.ProjectApiService.FindProjectNotesRequest request) {
            return base.Channel.FindProjectNotes(request);
        }
        
        public DorteRen.ProjectApiService.ProjectNoteFindResult[] FindProjectNotes(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectNotesRequest inValue = new DorteRen.ProjectApiService.FindProjectNotesRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindProjectNotesResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectNotes(inValue);
            return retVal.FindProjectNotesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectNotesResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectNotesAsync(DorteRen.ProjectApiService.FindProjectNotesRequest request) {
            return base.Channel.FindProjectNotesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectNotesResponse> FindProjectNotesAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectNotesRequest inValue = new DorteRen.ProjectApiService.FindProjectNotesRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectNotesAsync(inValue);
        }
        
        public DorteRen.ProjectApiService.ProjectContact GetProjectContact(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectContact(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectContact> GetProjectContactAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectContactAsync(credentials, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectContactsResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjectContacts(DorteRen.ProjectApiService.FindProjectContactsRequest request) {
            return base.Channel.FindProjectContacts(request);
        }
        
        public DorteRen.ProjectApiService.ProjectContactFindResult[] FindProjectContacts(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectContactsRequest inValue = new DorteRen.ProjectApiService.FindProjectContactsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindProjectContactsResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectContacts(inValue);
            return retVal.FindProjectContactsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectContactsResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectContactsAsync(DorteRen.ProjectApiService.FindProjectContactsRequest request) {
            return base.Channel.FindProjectContactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectContactsResponse> FindProjectContactsAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectContactsRequest inValue = new DorteRen.ProjectApiService.FindProjectContactsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectContactsAsync(inValue);
        }
        
        public DorteRen.ProjectApiService.ProjectTeamMember GetProjectTeamMember(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectTeamMember(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectTeamMember> GetProjectTeamMemberAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectTeamMemberAsync(credentials, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectTeamMembersResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjectTeamMembers(DorteRen.ProjectApiService.FindProjectTeamMembersRequest request) {
            return base.Channel.FindProjectTeamMembers(request);
        }
        
        public DorteRen.ProjectApiService.ProjectTeamMemberFindResult[] FindProjectTeamMembers(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectTeamMembersRequest inValue = new DorteRen.ProjectApiService.FindProjectTeamMembersRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindProjectTeamMembersResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectTeamMembers(inValue);
            return retVal.FindProjectTeamMembersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectTeamMembersResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectTeamMembersAsync(DorteRen.ProjectApiService.FindProjectTeamMembersRequest request) {
            return base.Channel.FindProjectTeamMembersAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectTeamMembersResponse> FindProjectTeamMembersAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectTeamMembersRequest inValue = new DorteRen.ProjectApiService.FindProjectTeamMembersRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectTeamMembersAsync(inValue);
        }
        
        public DorteRen.ProjectApiService.ProjectTicket GetProjectTicket(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectTicket(credentials, id);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.ProjectTicket> GetProjectTicketAsync(DorteRen.ProjectApiService.ApiCredentials credentials, int id) {
            return base.Channel.GetProjectTicketAsync(credentials, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ProjectApiService.FindProjectTicketsResponse DorteRen.ProjectApiService.ProjectApiSoap.FindProjectTickets(DorteRen.ProjectApiService.FindProjectTicketsRequest request) {
            return base.Channel.FindProjectTickets(request);
        }
        
        public DorteRen.ProjectApiService.ProjectTicketFindResult[] FindProjectTickets(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectTicketsRequest inValue = new DorteRen.ProjectApiService.FindProjectTicketsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            DorteRen.ProjectApiService.FindProjectTicketsResponse retVal = ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectTickets(inValue);
            return retVal.FindProjectTicketsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectTicketsResponse> DorteRen.ProjectApiService.ProjectApiSoap.FindProjectTicketsAsync(DorteRen.ProjectApiService.FindProjectTicketsRequest request) {
            return base.Channel.FindProjectTicketsAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.ProjectApiService.FindProjectTicketsResponse> FindProjectTicketsAsync(DorteRen.ProjectApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, string[] returnFields) {
            DorteRen.ProjectApiService.FindProjectTicketsRequest inValue = new DorteRen.ProjectApiService.FindProjectTicketsRequest();
            inValue.credentials = credentials;
            inValue.conditions = conditions;
            inValue.orderBy = orderBy;
            inValue.limit = limit;
            inValue.skip = skip;
            inValue.isOpen = isOpen;
            inValue.returnFields = returnFields;
            return ((DorteRen.ProjectApiService.ProjectApiSoap)(this)).FindProjectTicketsAsync(inValue);
        }
    }
}
