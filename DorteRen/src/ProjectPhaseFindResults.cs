using System;
namespace DorteRen
{
    /// <summary>
    /// Results object for a Find Project Phase call.
    /// </summary>
    public class ProjectPhaseFindResults
    {
        /// <summary>
        /// The PhaseID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The Project that this phase is linked to.
        /// </summary>
        public int? ProjectId { get; set; }
        /// <summary>
        /// The name for this Project Phase
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// A project phase's parent Id
        /// </summary>
        public int? ParentPhaseId { get; set; }
        /// <summary>
        /// The project board associated with the project
        /// </summary>
        public int? ProjectBoardId { get; set; }
        /// <summary>
        /// The agreement Id associated with the project
        /// </summary>
        public int? AgreementId { get; set; }
        /// <summary>
        /// The opportunity Id associated with the project
        /// </summary>
        public int? OpportunityId { get; set; }
        /// <summary>
        /// Notes assocaited with the project phase
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// User name that last updated the project phase
        /// </summary>
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Billiong method associated with the project phase
        /// </summary>
        public string BillingMethod { get; set; }
        /// <summary>
        /// The date this project was entered
        /// </summary>
        public DateTime? DateEntered { get; set; }
        /// <summary>
        /// The date when the phase was last updated
        /// </summary>
        public DateTime? LastUpdated { get; set; }
        /// <summary>
        /// The budget deadline of this project phase
        /// </summary>
        public DateTime? DateDeadline { get; set; }
    }
}
