/*
 * Holds one ticket carrying project and phase ids, with service classification, priority and
 * billing fields and an optional summary, as settable properties with no logic. Every value-type
 * member except Id is nullable.
 */
namespace DorteRen
{
    public class ProjectTicket
    {
        public int Id { get; set; }

        public string Summary { get; set; }

        public string DetailDescription { get; set; }

        public System.Nullable<int> ProjectId { get; set; }

        /// <summary>
        /// PhaseId and ParentPhaseId below are separate nullable ids; nothing here requires them to
        /// match.
        /// </summary>
        public System.Nullable<int> PhaseId { get; set; }

        public System.Nullable<int> ContactId { get; set; }

        public System.Nullable<int> AddressId { get; set; }

        public string SiteNameIdentifier { get; set; }

        public System.Nullable<int> AgreementId { get; set; }

        public System.Nullable<int> OpportunityId { get; set; }

        public string Status { get; set; }

        public System.Nullable<int> ServiceTypeId { get; set; }

        public System.Nullable<int> ServiceSubTypeId { get; set; }

        public System.Nullable<int> ServiceItemId { get; set; }

        public System.Nullable<int> SourceId { get; set; }

        public System.Nullable<int> ServiceLocationId { get; set; }

        /// <summary>
        /// Severity and Impact use enum types, so an unset value is null rather than the enum's
        /// zero member.
        /// </summary>
        public System.Nullable<Severity> Severity { get; set; }

        public System.Nullable<Impact> Impact { get; set; }

        public System.Nullable<int> PriorityId { get; set; }

        public System.Nullable<System.DateTime> RequiredDate { get; set; }

        /// <summary>
        /// Billable is a string rather than a flag, as are RecType and BillingMethod, so
        /// comparisons on them are string comparisons.
        /// </summary>
        public string Billable { get; set; }

        public string AssignedResources { get; set; }

        public System.Nullable<int> ParentPhaseId { get; set; }

        public string RecType { get; set; }

        public string BillingMethod { get; set; }

        public string WbsCode { get; set; }

        public System.Nullable<decimal> BudgetHours { get; set; }
        public ProjectTicketSummaryInfo ProjectTicketSummaryInfo { get; set; }
    }
}
