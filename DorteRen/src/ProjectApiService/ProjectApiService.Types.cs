// The Project service reference's data types that its contract, client and the mapping helper name.
namespace DorteRen.ProjectApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectContact
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectTeamMember
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WorkRole { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Hours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndDate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectTeamMemberFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WorkRole { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Hours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndDate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectTicketFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Summary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? PhaseId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteNameIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ServiceTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ServiceSubTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ServiceItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SourceId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ServiceLocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? PriorityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? RequiredDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AssignedResources { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RecType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WbsCode { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? BudgetHours { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectSummaryInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public decimal ScheduledHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ScheduledStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ScheduledEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ActualStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ActualEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal BudgetHours { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectPhaseFindResults
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentPhaseId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectBoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingMethod { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateEntered { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateDeadline { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectNoteFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? NoteTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Flag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectNote
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int NoteTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Flag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectContactFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ProjectId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ConvertServiceTicketToProjectTicket
    {
        [DataMember(EmitDefaultValue=false)]
        public int TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int PhaseId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WbsCode { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApiCredentials
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorLoginId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorPassword { get; set; }
    }
    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectWorkPlan
    {
        [DataMember(EmitDefaultValue=false)]
        public ProjectPhase[] Phases { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectPhase
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ProjectBoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ParentPhaseId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WbsCode { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<BillingMethods> BillingMethodIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<BillableOptions> PhaseBillTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<BillableOptions> PhaseBillExpenses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> BillableTimeInvoice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> BillableExpenseInvoice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> MarkAsMilestone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> BillSeparately { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateDeadline { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ProjectPhase[] ParentPhase { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ProjectTicket[] Tickets { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ProjectPhaseSummaryInfo ProjectPhaseSummaryInfo { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProjectFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingMethod { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectManager { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Contact { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> ClosedFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> EstimatedStartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> EstimatedEndDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ClosedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdated { get; set; }
    }

}
