/*
 * Flat find-result row for a project ticket. It points to its project, phase, contact, address,
 * agreement, opportunity and service classification by nullable numeric ids rather than nested
 * objects, and only Id is required.
 */
using System;

namespace DorteRen
{
    /// <summary>
    /// Summary description for ProjectTicketFindResult
    /// </summary>
    public class ProjectTicketFindResult
    {
        public int Id { get; set; }
        public string Summary { get; set; }
        public int? ProjectId { get; set; }
        public int? PhaseId { get; set; }
        public int? ContactId { get; set; }
        public int? AddressId { get; set; }
        public string SiteNameIdentifier { get; set; }
        public int? AgreementId { get; set; }
        public int? OpportunityId { get; set; }
        /// <summary>
        /// Status is held as text, not as an id like the service and priority fields.
        /// </summary>
        public string Status { get; set; }
        public int? ServiceTypeId { get; set; }
        public int? ServiceSubTypeId { get; set; }
        public int? ServiceItemId { get; set; }
        public int? SourceId { get; set; }
        public int? ServiceLocationId { get; set; }
        public int? PriorityId { get; set; }
        public DateTime? RequiredDate { get; set; }
        /// <summary>
        /// Assigned resources come as one string, not a list.
        /// </summary>
        public string AssignedResources { get; set; }
        public string RecType { get; set; }
        public string WbsCode { get; set; }
        public decimal? BudgetHours { get; set; }
    }
}
