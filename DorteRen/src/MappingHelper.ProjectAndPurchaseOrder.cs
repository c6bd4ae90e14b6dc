/*
 * Converts between the local model objects and the types in the ProjectApiService and
 * PurchasingApiService namespaces, with one pair of methods per type. A GetApi method builds a
 * service object from a local one, and the matching GetLocal method builds the reverse. Every
 * method returns null for a null source; otherwise it builds a new target and assigns properties
 * one to one. Nested objects go through the helper for their own type: a Project pulls in its
 * summary info, and a PurchaseOrder pulls in company and contact references, addresses and line
 * items. Enum-typed billing fields cross between the namespaces as text passed to GetEnumValue,
 * and the methods shown read no fields of the class.
 */
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// A Helper class to convert local CLR objects to the API CLR objects.
    /// </summary>
    internal partial class MappingHelper
    {
        #region ProjectTicketSummaryInfo Mappings
        /// <summary>
        /// Builds a new ProjectApiService.ProjectTicketSummaryInfo by copying the six scheduled and
        /// actual fields (start, end and hours for each) one to one. Nothing is checked or
        /// recomputed, so a start after its end, or negative hours, passes through as given.
        /// GetLocalProjectTicketSummaryInfo below maps the same six fields the other way, so a
        /// field added to one method must be added to the other or a round trip drops it.
        /// </summary>
        internal ProjectApiService.ProjectTicketSummaryInfo GetApiProjectTicketSummaryInfo(ProjectTicketSummaryInfo projectTicketSummaryInfo, ProjectApiService.ProjectTicketSummaryInfo api2ProjectTicketSummaryInfo)
        {
            // A null source maps to null rather than to an empty object, so callers can pass an
            // optional value straight through; the same guard opens every mapper in this class.
            if (projectTicketSummaryInfo == null)
                return null;

            // The object initializer builds the target in one expression, so each call returns a
            // new instance rather than reusing one between calls.
            return new ProjectApiService.ProjectTicketSummaryInfo()
                      {
                          ActualStart = projectTicketSummaryInfo.ActualStart,
                          ActualEnd = projectTicketSummaryInfo.ActualEnd,
                          ScheduledHours = projectTicketSummaryInfo.ScheduledHours,
                          ActualHours = projectTicketSummaryInfo.ActualHours,
                          ScheduledStart = projectTicketSummaryInfo.ScheduledStart,
                          ScheduledEnd = projectTicketSummaryInfo.ScheduledEnd
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectTicketSummaryInfo: copies the same six fields from the service
        /// object into a new local ProjectTicketSummaryInfo. Keep both field lists in step.
        /// </summary>
        internal ProjectTicketSummaryInfo GetLocalProjectTicketSummaryInfo(ProjectApiService.ProjectTicketSummaryInfo projectTicketSummaryInfo)
        {
            if (projectTicketSummaryInfo == null)
                return null;

            return new ProjectTicketSummaryInfo()
                      {
                          ActualStart = projectTicketSummaryInfo.ActualStart,
                          ActualEnd = projectTicketSummaryInfo.ActualEnd,
                          ScheduledHours = projectTicketSummaryInfo.ScheduledHours,
                          ActualHours = projectTicketSummaryInfo.ActualHours,
                          ScheduledStart = projectTicketSummaryInfo.ScheduledStart,
                          ScheduledEnd = projectTicketSummaryInfo.ScheduledEnd
                      };
        }
        #endregion
        #region ProjectPhaseSummaryInfo Mappings
        /// <summary>
        /// Maps a local phase summary to the service type. It carries the ticket summary's six
        /// fields plus BudgetHours, seven in all. For example, a phase with BudgetHours 40 and
        /// ActualHours 12 arrives with both values unchanged; nothing here works out the remaining
        /// 28.
        /// </summary>
        internal ProjectApiService.ProjectPhaseSummaryInfo GetApiProjectPhaseSummaryInfo(ProjectPhaseSummaryInfo projectPhaseSummaryInfo, ProjectApiService.ProjectPhaseSummaryInfo api2ProjectPhaseSummaryInfo)
        {
            if (projectPhaseSummaryInfo == null)
                return null;

            return new ProjectApiService.ProjectPhaseSummaryInfo()
            {
                ActualStart = projectPhaseSummaryInfo.ActualStart,
                ActualEnd = projectPhaseSummaryInfo.ActualEnd,
                ScheduledHours = projectPhaseSummaryInfo.ScheduledHours,
                ActualHours = projectPhaseSummaryInfo.ActualHours,
                BudgetHours = projectPhaseSummaryInfo.BudgetHours,
                ScheduledStart = projectPhaseSummaryInfo.ScheduledStart,
                ScheduledEnd = projectPhaseSummaryInfo.ScheduledEnd
            };
        }

        /// <summary>
        /// Reverse of GetApiProjectPhaseSummaryInfo, with the same seven fields including
        /// BudgetHours.
        /// </summary>
        internal ProjectPhaseSummaryInfo GetLocalProjectPhaseSummaryInfo(ProjectApiService.ProjectPhaseSummaryInfo projectPhaseSummaryInfo)
        {
            if (projectPhaseSummaryInfo == null)
                return null;

            return new ProjectPhaseSummaryInfo()
            {
                ActualStart = projectPhaseSummaryInfo.ActualStart,
                ActualEnd = projectPhaseSummaryInfo.ActualEnd,
                ScheduledHours = projectPhaseSummaryInfo.ScheduledHours,
                ActualHours = projectPhaseSummaryInfo.ActualHours,
                BudgetHours = projectPhaseSummaryInfo.BudgetHours,
                ScheduledStart = projectPhaseSummaryInfo.ScheduledStart,
                ScheduledEnd = projectPhaseSummaryInfo.ScheduledEnd
            };
        }
        #endregion
        #region Project Mappings

        /// <summary>
        /// Builds a service Project from a local one in three kinds of step. Plain properties are
        /// assigned directly, the four enum-typed billing fields go through GetEnumValue, and the
        /// nested ProjectSummaryInfo is handed to GetApiProjectSummaryInfo. The target is created
        /// first and filled field by field, so any property this method does not mention stays as
        /// the ProjectApiService.Project constructor left it.
        /// </summary>
        internal ProjectApiService.Project GetApiProject(Project project, ProjectApiService.Project api2Project)
        {
            if (project == null)
                return null;

            ProjectApiService.Project apiProject = new ProjectApiService.Project();
            apiProject.Id = project.Id;
            apiProject.ProjectName = project.ProjectName;
            apiProject.CompanyId = project.CompanyId;
            apiProject.AddressId = project.AddressId;
            apiProject.OpportunityId = project.OpportunityId;
            apiProject.ContactId = project.ContactId;
            apiProject.ProjectManagerId = project.ProjectManagerId;
            apiProject.ProjectTypeId = project.ProjectTypeId;

            // The two BillingMethods types live in different namespaces, so the value crosses as
            // its ToString text and GetEnumValue produces the service value. When the source is
            // null the call is skipped and the target property is left unassigned.
            if (project.BillingMethodIdentifier != null)
                apiProject.BillingMethodIdentifier = GetEnumValue<ProjectApiService.BillingMethods>(project.BillingMethodIdentifier.ToString());

            // Estimates, status and approver ids are copied without checks; an EstimatedEnd before
            // EstimatedStart, for example, passes through unchanged.
            apiProject.EstimatedRevenue = project.EstimatedRevenue;
            apiProject.EstimatedStart = project.EstimatedStart;
            apiProject.EstimatedEnd = project.EstimatedEnd;
            apiProject.EstimatedHours = project.EstimatedHours;
            apiProject.Status = project.Status;
            apiProject.Description = project.Description;
            apiProject.UpdatedBy = project.UpdatedBy;
            apiProject.LastUpdated = project.LastUpdated;
            apiProject.TimeApproverId = project.TimeApproverId;
            apiProject.ExpenseApproverId = project.ExpenseApproverId;
            apiProject.BudgetFlag = project.BudgetFlag;
            apiProject.BillingRateOption = project.BillingRateOption;
            apiProject.HourlyRate = project.HourlyRate;
            apiProject.BillingAmount = project.BillingAmount;

            // BillTime, BillExpenses and BillProducts all use the same text-based BillableOptions
            // conversion. Each has its own guard, so one null option leaves only that target
            // property unassigned while the other two still convert.
            if (project.BillTime != null)
                apiProject.BillTime = GetEnumValue<ProjectApiService.BillableOptions>(project.BillTime.ToString());

            if (project.BillExpenses != null)
                apiProject.BillExpenses = GetEnumValue<ProjectApiService.BillableOptions>(project.BillExpenses.ToString());

            if (project.BillProducts != null)
                apiProject.BillProducts = GetEnumValue<ProjectApiService.BillableOptions>(project.BillProducts.ToString());

            // Invoice settings, the down payment and the remaining identifiers are plain
            // assignments with no conversion.
            apiProject.BillableTimeInvoice = project.BillableTimeInvoice;
            apiProject.BillableExpenseInvoice = project.BillableExpenseInvoice;
            apiProject.BillableProductInvoice = project.BillableProductInvoice;
            apiProject.Downpayment = project.Downpayment;
            apiProject.AgreementId = project.AgreementId;
            apiProject.BillingAttention = project.BillingAttention;
            apiProject.ProjectBoardId = project.ProjectBoardId;
            apiProject.CustomerPO = project.CustomerPO;
            apiProject.RestrictDownPayment = project.RestrictDownPayment;
            apiProject.BillProjectAfterClosed = project.BillProjectAfterClosed;
            apiProject.BillUnapprovedTimeAndExpense = project.BillUnapprovedTimeAndExpense;
            apiProject.ProjectTemplateId = project.ProjectTemplateId;

            // GetApiProjectSummaryInfo already returns null for a null argument, but this guard
            // also decides whether the property is assigned at all. With the guard, a missing
            // summary leaves the target's constructor value in place instead of writing null over
            // it.
            if (project.ProjectSummaryInfo != null)
                apiProject.ProjectSummaryInfo = GetApiProjectSummaryInfo(project.ProjectSummaryInfo, new ProjectApiService.ProjectSummaryInfo());

            return apiProject;
        }

        /// <summary>
        /// Reverse of GetApiProject. It builds a local Project from the service object with the
        /// same field list and the same text-based enum conversions into the local BillingMethods
        /// and BillableOptions types, and it maps the nested summary through
        /// GetLocalProjectSummaryInfo. A field added to one of the two methods and not the other is
        /// lost on a round trip through the service.
        /// </summary>
        internal Project GetLocalProject(ProjectApiService.Project project)
        {
            if (project == null)
                return null;

            Project localProject = new Project();
            localProject.Id = project.Id;
            localProject.ProjectName = project.ProjectName;
            localProject.CompanyId = project.CompanyId;
            localProject.AddressId = project.AddressId;
            localProject.OpportunityId = project.OpportunityId;
            localProject.ContactId = project.ContactId;
            localProject.ProjectManagerId = project.ProjectManagerId;
            localProject.ProjectTypeId = project.ProjectTypeId;

            // Converts the service BillingMethods value to the local enum through its text; a null
            // source skips the call and leaves the local property unassigned.
            if (project.BillingMethodIdentifier != null)
                localProject.BillingMethodIdentifier = GetEnumValue<BillingMethods>(project.BillingMethodIdentifier.ToString());

            // These are the same direct copies as in GetApiProject, in the same order, so the two
            // methods can be compared line by line when a field changes.
            localProject.EstimatedRevenue = project.EstimatedRevenue;
            localProject.EstimatedStart = project.EstimatedStart;
            localProject.EstimatedEnd = project.EstimatedEnd;
            localProject.EstimatedHours = project.EstimatedHours;
            localProject.Status = project.Status;
            localProject.Description = project.Description;
            localProject.UpdatedBy = project.UpdatedBy;
            localProject.LastUpdated = project.LastUpdated;
            localProject.TimeApproverId = project.TimeApproverId;
            localProject.ExpenseApproverId = project.ExpenseApproverId;
            localProject.BudgetFlag = project.BudgetFlag;
            localProject.BillingRateOption = project.BillingRateOption;
            localProject.HourlyRate = project.HourlyRate;
            localProject.BillingAmount = project.BillingAmount;

            // Same per-field guard as in GetApiProject: each of the three billing options converts
            // independently of the others.
            if (project.BillTime != null)
                localProject.BillTime = GetEnumValue<BillableOptions>(project.BillTime.ToString());

            if (project.BillExpenses != null)
                localProject.BillExpenses = GetEnumValue<BillableOptions>(project.BillExpenses.ToString());

            if (project.BillProducts != null)
                localProject.BillProducts = GetEnumValue<BillableOptions>(project.BillProducts.ToString());

            localProject.BillableTimeInvoice = project.BillableTimeInvoice;
            localProject.BillableExpenseInvoice = project.BillableExpenseInvoice;
            localProject.BillableProductInvoice = project.BillableProductInvoice;
            localProject.Downpayment = project.Downpayment;
            localProject.AgreementId = project.AgreementId;
            localProject.BillingAttention = project.BillingAttention;
            localProject.ProjectBoardId = project.ProjectBoardId;
            localProject.CustomerPO = project.CustomerPO;
            localProject.RestrictDownPayment = project.RestrictDownPayment;
            localProject.BillProjectAfterClosed = project.BillProjectAfterClosed;
            localProject.BillUnapprovedTimeAndExpense = project.BillUnapprovedTimeAndExpense;
            localProject.ProjectTemplateId = project.ProjectTemplateId;

            // The nested summary is mapped only when present, so the local project keeps its
            // constructor value when the service sends none.
            if (project.ProjectSummaryInfo != null)
                localProject.ProjectSummaryInfo = GetLocalProjectSummaryInfo(project.ProjectSummaryInfo);

            return localProject;
        }
        #endregion
        #region ProjectSummaryInfo Mappings

        /// <summary>
        /// Maps the project-level summary by copying seven fields unchanged: scheduled hours and
        /// dates, actual hours and dates, and BudgetHours. GetApiProject calls this for its
        /// ProjectSummaryInfo property.
        /// </summary>
        internal ProjectApiService.ProjectSummaryInfo GetApiProjectSummaryInfo(ProjectSummaryInfo projectSummaryInfo, ProjectApiService.ProjectSummaryInfo api2ProjectSummaryInfo)
        {
            if (projectSummaryInfo == null)
                return null;

            return new ProjectApiService.ProjectSummaryInfo()
                {
                    ScheduledHours = projectSummaryInfo.ScheduledHours,
                    ScheduledStart = projectSummaryInfo.ScheduledStart,
                    ScheduledEnd = projectSummaryInfo.ScheduledEnd,
                    ActualHours = projectSummaryInfo.ActualHours,
                    ActualStart = projectSummaryInfo.ActualStart,
                    ActualEnd = projectSummaryInfo.ActualEnd,
                    BudgetHours = projectSummaryInfo.BudgetHours
                };
        }

        /// <summary>
        /// Reverse of GetApiProjectSummaryInfo; GetLocalProject calls it when the service project
        /// carries a summary.
        /// </summary>
        internal ProjectSummaryInfo GetLocalProjectSummaryInfo(ProjectApiService.ProjectSummaryInfo projectSummaryInfo)
        {
            if (projectSummaryInfo == null)
                return null;

            return new ProjectSummaryInfo()
                {
                    ScheduledHours = projectSummaryInfo.ScheduledHours,
                    ScheduledStart = projectSummaryInfo.ScheduledStart,
                    ScheduledEnd = projectSummaryInfo.ScheduledEnd,
                    ActualHours = projectSummaryInfo.ActualHours,
                    ActualStart = projectSummaryInfo.ActualStart,
                    ActualEnd = projectSummaryInfo.ActualEnd,
                    BudgetHours = projectSummaryInfo.BudgetHours
                };
        }
        #endregion
        #region ConvertServiceTicketToProjectTicket Mappings

        /// <summary>
        /// Copies the four fields that pair a ticket with a project, a phase and a WbsCode into the
        /// service object. Nothing here checks that the ids exist or that the phase belongs to the
        /// project; the values are passed on as given.
        /// </summary>
        internal ProjectApiService.ConvertServiceTicketToProjectTicket GetApiConvertServiceTicketToProjectTicket(ConvertServiceTicketToProjectTicket convertServiceTicketToProjectTicket, ProjectApiService.ConvertServiceTicketToProjectTicket api2ConvertServiceTicketToProjectTicket)
        {
            if (convertServiceTicketToProjectTicket == null)
                return null;

            return new ProjectApiService.ConvertServiceTicketToProjectTicket()
                      {
                          TicketId = convertServiceTicketToProjectTicket.TicketId,
                          ProjectId = convertServiceTicketToProjectTicket.ProjectId,
                          PhaseId = convertServiceTicketToProjectTicket.PhaseId,
                          WbsCode = convertServiceTicketToProjectTicket.WbsCode
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiConvertServiceTicketToProjectTicket, with the same four fields.
        /// </summary>
        internal ConvertServiceTicketToProjectTicket GetLocalConvertServiceTicketToProjectTicket(ProjectApiService.ConvertServiceTicketToProjectTicket convertServiceTicketToProjectTicket)
        {
            if (convertServiceTicketToProjectTicket == null)
                return null;

            return new ConvertServiceTicketToProjectTicket()
                      {
                          TicketId = convertServiceTicketToProjectTicket.TicketId,
                          ProjectId = convertServiceTicketToProjectTicket.ProjectId,
                          PhaseId = convertServiceTicketToProjectTicket.PhaseId,
                          WbsCode = convertServiceTicketToProjectTicket.WbsCode
                      };
        }
        #endregion
        #region ProjectNote Mappings
        /// <summary>
        /// Maps five fields of a project note to the service type: its id, owning project, text,
        /// note type and flag. ProjectNoteFindResult below has the same five fields but is a
        /// separate type, so each needs its own pair of mappers.
        /// </summary>
        internal ProjectApiService.ProjectNote GetApiProjectNote(ProjectNote projectNote, ProjectApiService.ProjectNote api2ProjectNote)
        {
            if (projectNote == null)
                return null;

            return new ProjectApiService.ProjectNote()
                      {
                          Id = projectNote.Id,
                          ProjectId = projectNote.ProjectId,
                          Notes = projectNote.Notes,
                          NoteTypeId = projectNote.NoteTypeId,
                          Flag = projectNote.Flag
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectNote, copying the same five fields.
        /// </summary>
        internal ProjectNote GetLocalProjectNote(ProjectApiService.ProjectNote projectNote)
        {
            if (projectNote == null)
                return null;

            return new ProjectNote()
                      {
                          Id = projectNote.Id,
                          ProjectId = projectNote.ProjectId,
                          Notes = projectNote.Notes,
                          NoteTypeId = projectNote.NoteTypeId,
                          Flag = projectNote.Flag
                      };
        }
        #endregion
        #region ProjectContact Mappings
        /// <summary>
        /// Maps the link record between a contact and a project: its own Id plus the ContactId and
        /// ProjectId it joins.
        /// </summary>
        internal ProjectApiService.ProjectContact GetApiProjectContact(ProjectContact projectContact, ProjectApiService.ProjectContact api2ProjectContact)
        {
            if (projectContact == null)
                return null;

            return new ProjectApiService.ProjectContact()
                      {
                          Id = projectContact.Id,
                          ContactId = projectContact.ContactId,
                          ProjectId = projectContact.ProjectId
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectContact, with the same three fields.
        /// </summary>
        internal ProjectContact GetLocalProjectContact(ProjectApiService.ProjectContact projectContact)
        {
            if (projectContact == null)
                return null;

            return new ProjectContact()
                      {
                          Id = projectContact.Id,
                          ContactId = projectContact.ContactId,
                          ProjectId = projectContact.ProjectId
                      };
        }
        #endregion
        #region ProjectTeamMember Mappings

        /// <summary>
        /// Copies a team member assignment into the service type: the member, project role, work
        /// role, hours and date range, eight fields in all. Hours and dates are carried unchanged,
        /// so an EndDate before StartDate is not caught here.
        /// </summary>
        internal ProjectApiService.ProjectTeamMember GetApiProjectTeamMember(ProjectTeamMember projectTeamMember, ProjectApiService.ProjectTeamMember api2ProjectTeamMember)
        {
            if (projectTeamMember == null)
                return null;

            return new ProjectApiService.ProjectTeamMember()
                      {
                          Id = projectTeamMember.Id,
                          ProjectId = projectTeamMember.ProjectId,
                          MemberId = projectTeamMember.MemberId,
                          ProjectRoleId = projectTeamMember.ProjectRoleId,
                          WorkRole = projectTeamMember.WorkRole,
                          Hours = projectTeamMember.Hours,
                          StartDate = projectTeamMember.StartDate,
                          EndDate = projectTeamMember.EndDate
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectTeamMember, with the same eight fields.
        /// </summary>
        internal ProjectTeamMember GetLocalProjectTeamMember(ProjectApiService.ProjectTeamMember projectTeamMember)
        {
            if (projectTeamMember == null)
                return null;

            return new ProjectTeamMember()
                      {
                          Id = projectTeamMember.Id,
                          ProjectId = projectTeamMember.ProjectId,
                          MemberId = projectTeamMember.MemberId,
                          ProjectRoleId = projectTeamMember.ProjectRoleId,
                          WorkRole = projectTeamMember.WorkRole,
                          Hours = projectTeamMember.Hours,
                          StartDate = projectTeamMember.StartDate,
                          EndDate = projectTeamMember.EndDate
                      };
        }
        #endregion
        #region ProjectPhaseFindResults Mappings

        /// <summary>
        /// Copies the thirteen fields of a phase search result. ParentPhaseId is copied as a bare
        /// id, so phase nesting survives only as that reference; no parent object is looked up or
        /// mapped. BillingMethod is assigned directly, unlike the Project billing fields, which go
        /// through GetEnumValue.
        /// </summary>
        internal ProjectApiService.ProjectPhaseFindResults GetApiProjectPhaseFindResults(ProjectPhaseFindResults projectPhaseFindResults, ProjectApiService.ProjectPhaseFindResults api2ProjectPhaseFindResults)
        {
            if (projectPhaseFindResults == null)
                return null;

            return new ProjectApiService.ProjectPhaseFindResults()
                      {
                          Id = projectPhaseFindResults.Id,
                          ProjectId = projectPhaseFindResults.ProjectId,
                          Description = projectPhaseFindResults.Description,
                          ParentPhaseId = projectPhaseFindResults.ParentPhaseId,
                          ProjectBoardId = projectPhaseFindResults.ProjectBoardId,
                          AgreementId = projectPhaseFindResults.AgreementId,
                          OpportunityId = projectPhaseFindResults.OpportunityId,
                          Notes = projectPhaseFindResults.Notes,
                          UpdatedBy = projectPhaseFindResults.UpdatedBy,
                          BillingMethod = projectPhaseFindResults.BillingMethod,
                          DateEntered = projectPhaseFindResults.DateEntered,
                          LastUpdated = projectPhaseFindResults.LastUpdated,
                          DateDeadline = projectPhaseFindResults.DateDeadline
                      };
        }

        /// <summary>
        /// Reverse of GetApiProjectPhaseFindResults, with the same thirteen fields.
        /// </summary>
        internal ProjectPhaseFindResults GetLocalProjectPhaseFindResults(ProjectApiService.ProjectPhaseFindResults projectPhaseFindResults)
        {
            if (projectPhaseFindResults == null)
                return null;

            return new ProjectPhaseFindResults()
                      {
                          Id = projectPhaseFindResults.Id,
                          ProjectId = projectPhaseFindResults.ProjectId,
                          Description = projectPhaseFindResults.Description,
                          ParentPhaseId = projectPhaseFindResults.ParentPhaseId,
                          ProjectBoardId = projectPhaseFindResults.ProjectBoardId,
                          AgreementId = projectPhaseFindResults.AgreementId,
                          OpportunityId = projectPhaseFindResults.OpportunityId,
                          Notes = projectPhaseFindResults.Notes,
                          UpdatedBy = projectPhaseFindResults.UpdatedBy,
                          BillingMethod = projectPhaseFindResults.BillingMethod,
                          DateEntered = projectPhaseFindResults.DateEntered,
                          LastUpdated = projectPhaseFindResults.LastUpdated,
                          DateDeadline = projectPhaseFindResults.DateDeadline
                      };
        }
        #endregion
        #region ProjectNoteFindResult Mappings
        /// <summary>
        /// Copies the same five fields as the ProjectNote mapping, here for the search result type.
        /// </summary>
        internal ProjectApiService.ProjectNoteFindResult GetApiProjectNoteFindResult(ProjectNoteFindResult projectNoteFindResult, ProjectApiService.ProjectNoteFindResult api2ProjectNoteFindResult)
        {
            if (projectNoteFindResult == null)
                return null;

            return new ProjectApiService.ProjectNoteFindResult()
                      {
                          Id = projectNoteFindResult.Id,
                          ProjectId = projectNoteFindResult.ProjectId,
                          Notes = projectNoteFindResult.Notes,
                          NoteTypeId = projectNoteFindResult.NoteTypeId,
                          Flag = projectNoteFindResult.Flag
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectNoteFindResult.
        /// </summary>
        internal ProjectNoteFindResult GetLocalProjectNoteFindResult(ProjectApiService.ProjectNoteFindResult projectNoteFindResult)
        {
            if (projectNoteFindResult == null)
                return null;

            return new ProjectNoteFindResult()
                      {
                          Id = projectNoteFindResult.Id,
                          ProjectId = projectNoteFindResult.ProjectId,
                          Notes = projectNoteFindResult.Notes,
                          NoteTypeId = projectNoteFindResult.NoteTypeId,
                          Flag = projectNoteFindResult.Flag
                      };
        }
        #endregion
        #region ProjectContactFindResult Mappings
        /// <summary>
        /// Three-field mapping for a project contact search result, matching the ProjectContact
        /// mapping.
        /// </summary>
        internal ProjectApiService.ProjectContactFindResult GetApiProjectContactFindResult(ProjectContactFindResult projectContactFindResult, ProjectApiService.ProjectContactFindResult api2ProjectContactFindResult)
        {
            if (projectContactFindResult == null)
                return null;

            return new ProjectApiService.ProjectContactFindResult()
                      {
                          Id = projectContactFindResult.Id,
                          ContactId = projectContactFindResult.ContactId,
                          ProjectId = projectContactFindResult.ProjectId
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectContactFindResult.
        /// </summary>
        internal ProjectContactFindResult GetLocalProjectContactFindResult(ProjectApiService.ProjectContactFindResult projectContactFindResult)
        {
            if (projectContactFindResult == null)
                return null;

            return new ProjectContactFindResult()
                      {
                          Id = projectContactFindResult.Id,
                          ContactId = projectContactFindResult.ContactId,
                          ProjectId = projectContactFindResult.ProjectId
                      };
        }
        #endregion
        #region ProjectTeamMemberFindResult Mappings

        /// <summary>
        /// Eight-field mapping for a team member search result, matching the ProjectTeamMember
        /// mapping field for field.
        /// </summary>
        internal ProjectApiService.ProjectTeamMemberFindResult GetApiProjectTeamMemberFindResult(ProjectTeamMemberFindResult projectTeamMemberFindResult, ProjectApiService.ProjectTeamMemberFindResult api2ProjectTeamMemberFindResult)
        {
            if (projectTeamMemberFindResult == null)
                return null;

            return new ProjectApiService.ProjectTeamMemberFindResult()
                      {
                          Id = projectTeamMemberFindResult.Id,
                          ProjectId = projectTeamMemberFindResult.ProjectId,
                          MemberId = projectTeamMemberFindResult.MemberId,
                          ProjectRoleId = projectTeamMemberFindResult.ProjectRoleId,
                          WorkRole = projectTeamMemberFindResult.WorkRole,
                          Hours = projectTeamMemberFindResult.Hours,
                          StartDate = projectTeamMemberFindResult.StartDate,
                          EndDate = projectTeamMemberFindResult.EndDate
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiProjectTeamMemberFindResult.
        /// </summary>
        internal ProjectTeamMemberFindResult GetLocalProjectTeamMemberFindResult(ProjectApiService.ProjectTeamMemberFindResult projectTeamMemberFindResult)
        {
            if (projectTeamMemberFindResult == null)
                return null;

            return new ProjectTeamMemberFindResult()
                      {
                          Id = projectTeamMemberFindResult.Id,
                          ProjectId = projectTeamMemberFindResult.ProjectId,
                          MemberId = projectTeamMemberFindResult.MemberId,
                          ProjectRoleId = projectTeamMemberFindResult.ProjectRoleId,
                          WorkRole = projectTeamMemberFindResult.WorkRole,
                          Hours = projectTeamMemberFindResult.Hours,
                          StartDate = projectTeamMemberFindResult.StartDate,
                          EndDate = projectTeamMemberFindResult.EndDate
                      };
        }
        #endregion
        #region ProjectTicketFindResult Mappings

        /// <summary>
        /// Copies the twenty-one fields of a project ticket search result. Related records such as
        /// the contact, address, agreement, priority and service type travel only as ids; none is
        /// resolved into an object here. Status and AssignedResources are assigned directly with no
        /// conversion.
        /// </summary>
        internal ProjectApiService.ProjectTicketFindResult GetApiProjectTicketFindResult(ProjectTicketFindResult projectTicketFindResult, ProjectApiService.ProjectTicketFindResult api2ProjectTicketFindResult)
        {
            if (projectTicketFindResult == null)
                return null;

            return new ProjectApiService.ProjectTicketFindResult()
                      {
                          Id = projectTicketFindResult.Id,
                          Summary = projectTicketFindResult.Summary,
                          ProjectId = projectTicketFindResult.ProjectId,
                          PhaseId = projectTicketFindResult.PhaseId,
                          ContactId = projectTicketFindResult.ContactId,
                          AddressId = projectTicketFindResult.AddressId,
                          SiteNameIdentifier = projectTicketFindResult.SiteNameIdentifier,
                          AgreementId = projectTicketFindResult.AgreementId,
                          OpportunityId = projectTicketFindResult.OpportunityId,
                          Status = projectTicketFindResult.Status,
                          ServiceTypeId = projectTicketFindResult.ServiceTypeId,
                          ServiceSubTypeId = projectTicketFindResult.ServiceSubTypeId,
                          ServiceItemId = projectTicketFindResult.ServiceItemId,
                          SourceId = projectTicketFindResult.SourceId,
                          ServiceLocationId = projectTicketFindResult.ServiceLocationId,
                          PriorityId = projectTicketFindResult.PriorityId,
                          RequiredDate = projectTicketFindResult.RequiredDate,
                          AssignedResources = projectTicketFindResult.AssignedResources,
                          RecType = projectTicketFindResult.RecType,
                          WbsCode = projectTicketFindResult.WbsCode,
                          BudgetHours = projectTicketFindResult.BudgetHours
                      };
        }

        /// <summary>
        /// Reverse of GetApiProjectTicketFindResult, with the same twenty-one fields.
        /// </summary>
        internal ProjectTicketFindResult GetLocalProjectTicketFindResult(ProjectApiService.ProjectTicketFindResult projectTicketFindResult)
        {
            if (projectTicketFindResult == null)
                return null;

            return new ProjectTicketFindResult()
                      {
                          Id = projectTicketFindResult.Id,
                          Summary = projectTicketFindResult.Summary,
                          ProjectId = projectTicketFindResult.ProjectId,
                          PhaseId = projectTicketFindResult.PhaseId,
                          ContactId = projectTicketFindResult.ContactId,
                          AddressId = projectTicketFindResult.AddressId,
                          SiteNameIdentifier = projectTicketFindResult.SiteNameIdentifier,
                          AgreementId = projectTicketFindResult.AgreementId,
                          OpportunityId = projectTicketFindResult.OpportunityId,
                          Status = projectTicketFindResult.Status,
                          ServiceTypeId = projectTicketFindResult.ServiceTypeId,
                          ServiceSubTypeId = projectTicketFindResult.ServiceSubTypeId,
                          ServiceItemId = projectTicketFindResult.ServiceItemId,
                          SourceId = projectTicketFindResult.SourceId,
                          ServiceLocationId = projectTicketFindResult.ServiceLocationId,
                          PriorityId = projectTicketFindResult.PriorityId,
                          RequiredDate = projectTicketFindResult.RequiredDate,
                          AssignedResources = projectTicketFindResult.AssignedResources,
                          RecType = projectTicketFindResult.RecType,
                          WbsCode = projectTicketFindResult.WbsCode,
                          BudgetHours = projectTicketFindResult.BudgetHours
                      };
        }
        #endregion
        #region PurchaseOrder Mappings
        /// <summary>
        /// Builds a service PurchaseOrder from a local one. Scalar fields are assigned directly,
        /// and each of the five nested references (vendor company, vendor contact, vendor address,
        /// ship-to company, drop-ship address) is mapped by its own helper only when present. The
        /// line items are rebuilt one by one into a new list. Each helper call is given a newly
        /// constructed target object.
        /// </summary>
        internal PurchasingApiService.PurchaseOrder GetApiPurchaseOrder(PurchaseOrder purchaseOrder, PurchasingApiService.PurchaseOrder api2PurchaseOrder)
        {
            if (purchaseOrder == null)
                return null;

            PurchasingApiService.PurchaseOrder apiPurchaseOrder = new PurchasingApiService.PurchaseOrder();
            apiPurchaseOrder.Id = purchaseOrder.Id;
            
            // VendorCompany and ShipToCompany share GetApiCompanyReference, so a change to how
            // company references map affects both. A null reference leaves the target property
            // unassigned.
            if (purchaseOrder.VendorCompany != null)
               apiPurchaseOrder.VendorCompany = GetApiCompanyReference(purchaseOrder.VendorCompany, new PurchasingApiService.CompanyReference());


            // The contact and address helpers are called the same way; what they copy is decided
            // in GetApiContactReference and GetApiPurchasingCompanyAddress.
            if (purchaseOrder.VendorContact != null)
                apiPurchaseOrder.VendorContact = GetApiContactReference(purchaseOrder.VendorContact, new PurchasingApiService.ContactReference());

            if (purchaseOrder.VendorCompanyAddress != null)
                apiPurchaseOrder.VendorCompanyAddress = GetApiPurchasingCompanyAddress(purchaseOrder.VendorCompanyAddress, new PurchasingApiService.PurchasingCompanyAddress());

            // IsDropShipped, ShipToWarehouse and the addresses are copied independently, and
            // nothing here makes them agree. A drop-shipped order without a DropShipAddress, for
            // example, passes through as is.
            apiPurchaseOrder.IsDropShipped = purchaseOrder.IsDropShipped;
            apiPurchaseOrder.ShipToWarehouse = purchaseOrder.ShipToWarehouse;
            
            if (purchaseOrder.ShipToCompany != null)
                apiPurchaseOrder.ShipToCompany = GetApiCompanyReference(purchaseOrder.ShipToCompany, new PurchasingApiService.CompanyReference());


            if (purchaseOrder.DropShipAddress != null)
                apiPurchaseOrder.DropShipAddress = GetApiPurchasingCompanyAddress(purchaseOrder.DropShipAddress, new PurchasingApiService.PurchasingCompanyAddress());

            apiPurchaseOrder.PoNumber = purchaseOrder.PoNumber;
            apiPurchaseOrder.PurchaseDate = purchaseOrder.PurchaseDate;
            apiPurchaseOrder.VendorOrderNumber = purchaseOrder.VendorOrderNumber;
            apiPurchaseOrder.VendorInvoiceNumber = purchaseOrder.VendorInvoiceNumber;
            apiPurchaseOrder.BillingTerms = purchaseOrder.BillingTerms;
            // SubTotal, FreightCost and Total are copied as given and Total is not recomputed. A
            // source with SubTotal 100 and FreightCost 15 keeps whatever Total it carries, not
            // 115.
            apiPurchaseOrder.SubTotal = purchaseOrder.SubTotal;
            apiPurchaseOrder.FreightCost = purchaseOrder.FreightCost;
            apiPurchaseOrder.Total = purchaseOrder.Total;
            apiPurchaseOrder.Location = purchaseOrder.Location;
            apiPurchaseOrder.BusinessUnit = purchaseOrder.BusinessUnit;
            apiPurchaseOrder.EnteredBy = purchaseOrder.EnteredBy;
            apiPurchaseOrder.ShipmentMethod = purchaseOrder.ShipmentMethod;
            apiPurchaseOrder.ShipDate = purchaseOrder.ShipDate;
            apiPurchaseOrder.TrackingNumber = purchaseOrder.TrackingNumber;
            apiPurchaseOrder.ShippingInstructions = purchaseOrder.ShippingInstructions;
            // IsClosed and DateClosed are also copied independently, so an open order that carries
            // a DateClosed keeps it.
            apiPurchaseOrder.IsClosed = purchaseOrder.IsClosed;
            apiPurchaseOrder.DateClosed = purchaseOrder.DateClosed;

            // A null or empty source list leaves LineItems unassigned. Three source items produce
            // a new list of three mapped items, while zero items produce no list at all rather
            // than an empty one.
            if (purchaseOrder.LineItems != null && purchaseOrder.LineItems.Count > 0)
            {
                // A new list is created, so adding or removing items in one order's list after
                // mapping does not change the other order's list.
                apiPurchaseOrder.LineItems = new List<PurchasingApiService.PurchaseOrderLineItem>();
                foreach (PurchaseOrderLineItem item in purchaseOrder.LineItems)
                {
                    // Each item is mapped by GetApiPurchaseOrderLineItem into a new target, and
                    // the foreach keeps the source order.
                    apiPurchaseOrder.LineItems.Add(GetApiPurchaseOrderLineItem(item, new PurchasingApiService.PurchaseOrderLineItem()));
                }
            }
            
            return apiPurchaseOrder;
        }

        /// <summary>
        /// Reverse of GetApiPurchaseOrder. The same nested references go through the GetLocal
        /// helpers, the same scalars are copied, and the line items are rebuilt into a new local
        /// list.
        /// </summary>
        internal PurchaseOrder GetLocalPurchaseOrder(PurchasingApiService.PurchaseOrder purchaseOrder)
        {
            if (purchaseOrder == null)
                return null;

            PurchaseOrder localPurchaseOrder = new PurchaseOrder();
            localPurchaseOrder.Id = purchaseOrder.Id;

            // Both company references on the order go through GetLocalCompanyReference; a missing
            // one leaves the local property unassigned.
            if (purchaseOrder.VendorCompany != null)
                localPurchaseOrder.VendorCompany = GetLocalCompanyReference(purchaseOrder.VendorCompany);
                        
            if (purchaseOrder.VendorContact != null)
                localPurchaseOrder.VendorContact = GetLocalContactReference(purchaseOrder.VendorContact);
            
            if (purchaseOrder.VendorCompanyAddress != null)
                localPurchaseOrder.VendorCompanyAddress = GetLocalPurchasingCompanyAddress(purchaseOrder.VendorCompanyAddress);
            
            // The drop-ship flags are copied separately from the addresses below, with no check
            // that they match.
            localPurchaseOrder.IsDropShipped = purchaseOrder.IsDropShipped;
            localPurchaseOrder.ShipToWarehouse = purchaseOrder.ShipToWarehouse;
            
            if (purchaseOrder.ShipToCompany != null)
                localPurchaseOrder.ShipToCompany = GetLocalCompanyReference(purchaseOrder.ShipToCompany);
                        
            if (purchaseOrder.DropShipAddress != null)
                localPurchaseOrder.DropShipAddress = GetLocalPurchasingCompanyAddress(purchaseOrder.DropShipAddress);
            
            localPurchaseOrder.PoNumber = purchaseOrder.PoNumber;
            localPurchaseOrder.PurchaseDate = purchaseOrder.PurchaseDate;
            localPurchaseOrder.VendorOrderNumber = purchaseOrder.VendorOrderNumber;
            localPurchaseOrder.VendorInvoiceNumber = purchaseOrder.VendorInvoiceNumber;
            localPurchaseOrder.BillingTerms = purchaseOrder.BillingTerms;
            localPurchaseOrder.SubTotal = purchaseOrder.SubTotal;
            localPurchaseOrder.FreightCost = purchaseOrder.FreightCost;
            // Total is taken from the service as sent, not summed from SubTotal and FreightCost.
            localPurchaseOrder.Total = purchaseOrder.Total;
            localPurchaseOrder.Location = purchaseOrder.Location;
            localPurchaseOrder.BusinessUnit = purchaseOrder.BusinessUnit;
            localPurchaseOrder.EnteredBy = purchaseOrder.EnteredBy;
            localPurchaseOrder.ShipmentMethod = purchaseOrder.ShipmentMethod;
            localPurchaseOrder.ShipDate = purchaseOrder.ShipDate;
            localPurchaseOrder.TrackingNumber = purchaseOrder.TrackingNumber;
            localPurchaseOrder.ShippingInstructions = purchaseOrder.ShippingInstructions;
            localPurchaseOrder.IsClosed = purchaseOrder.IsClosed;
            localPurchaseOrder.DateClosed = purchaseOrder.DateClosed;

            // Same rule as the outbound direction: a null or empty service list leaves
            // localPurchaseOrder.LineItems unassigned, so code reading it must allow for whatever
            // the constructor leaves there.
            if (purchaseOrder.LineItems != null && purchaseOrder.LineItems.Count > 0)
            {
                localPurchaseOrder.LineItems = new List<PurchaseOrderLineItem>();
                foreach (PurchasingApiService.PurchaseOrderLineItem item in purchaseOrder.LineItems)
                {
                    // Items are mapped with GetLocalPurchaseOrderLineItem and added in source
                    // order.
                    localPurchaseOrder.LineItems.Add(GetLocalPurchaseOrderLineItem(item));
                }
            }
            
            return localPurchaseOrder;
        }
        #endregion
        #region CompanyReference Mappings
        /// <summary>
        /// Maps a company reference's Id, CompanyIdentifier and Name. GetApiPurchaseOrder uses it
        /// for both VendorCompany and ShipToCompany, so a field added here shows up in both places.
        /// </summary>
        internal PurchasingApiService.CompanyReference GetApiCompanyReference(CompanyReference companyReference, PurchasingApiService.CompanyReference api2CompanyReference)
        {
            if (companyReference == null)
                return null;

            return new PurchasingApiService.CompanyReference()
                      {
                          Id = companyReference.Id,
                          CompanyIdentifier = companyReference.CompanyIdentifier,
                          Name = companyReference.Name
                      };
        }
        
        /// <summary>
        /// Reverse of GetApiCompanyReference; GetLocalPurchaseOrder calls it for both of its
        /// company properties.
        /// </summary>
        internal CompanyReference GetLocalCompanyReference(PurchasingApiService.CompanyReference companyReference)
        {
            if (companyReference == null)
                return null;

            return new CompanyReference()
                      {
                          Id = companyReference.Id,
                          CompanyIdentifier = companyReference.CompanyIdentifier,
                          Name = companyReference.Name
                      };
        }
        #endregion
    }
}
