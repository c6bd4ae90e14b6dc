/*
 * Holds one project phase with its billing settings, child tickets and optional summary figures as
 * settable properties with no logic.
 */
namespace DorteRen
{
    public class ProjectPhase
    {
        public int Id { get; set; }

        public System.Nullable<int> ProjectId { get; set; }

        public string Description { get; set; }

        public System.Nullable<int> ProjectBoardId { get; set; }

        public System.Nullable<int> AgreementId { get; set; }

        /// <summary>
        /// A nullable id link to another phase, held alongside the ParentPhase list below; nothing
        /// here keeps the two in step.
        /// </summary>
        public System.Nullable<int> ParentPhaseId { get; set; }

        public string WbsCode { get; set; }

        public System.Nullable<BillingMethods> BillingMethodIdentifier { get; set; }

        public System.Nullable<BillableOptions> PhaseBillTime { get; set; }

        public System.Nullable<BillableOptions> PhaseBillExpenses { get; set; }

        public System.Nullable<bool> BillableTimeInvoice { get; set; }

        public System.Nullable<bool> BillableExpenseInvoice { get; set; }

        public System.Nullable<bool> MarkAsMilestone { get; set; }

        public System.Nullable<bool> BillSeparately { get; set; }

        public string Notes { get; set; }

        public System.Nullable<System.DateTime> DateDeadline { get; set; }

        /// <summary>
        /// A list of ProjectPhase makes the type recursive, so code walking it should handle nested
        /// depth; like Tickets, it is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<ProjectPhase> ParentPhase { get; set; }

        public System.Collections.Generic.List<ProjectTicket> Tickets { get; set; }
        public ProjectPhaseSummaryInfo ProjectPhaseSummaryInfo { get; set; }
    }
}
