/*
 * Holds one full opportunity record: scalar details, addresses, and child lists of notes, items,
 * forecast lines and custom fields, plus its sales team, all as settable properties with no logic.
 * Non-nullable DateTime and int members read as DateTime.MinValue and 0 when unset. Because of
 * this, they cannot signal absence the way DateBecameLeadUtc and TotalSalesTax can.
 */
namespace DorteRen
{
    public class Opportunity
    {
        public int Id { get; set; }

        public string OpportunityName { get; set; }

        public int CompanyId { get; set; }

        public string CompanyIdentifier { get; set; }

        public int ContactId { get; set; }

        public string Stage { get; set; }

        public System.DateTime PipelineChangeDate { get; set; }

        public string Rating { get; set; }

        public int CloseProbability { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// DateBecameLead is a plain DateTime while its UTC counterpart below is nullable; nothing
        /// here converts one into the other.
        /// </summary>
        public System.DateTime DateBecameLead { get; set; }

        public System.Nullable<System.DateTime> DateBecameLeadUtc { get; set; }

        public System.DateTime ExpectedCloseDate { get; set; }

        public string BusinessUnit { get; set; }

        public System.DateTime DateClosed { get; set; }

        public string ClosedBy { get; set; }

        public string EnteredBy { get; set; }

        public string Description { get; set; }

        public CompanyAddress CompanyAddress { get; set; }

        public CompanyAddress RemitAddress { get; set; }

        public string Status { get; set; }

        public string OpportunityType { get; set; }

        public string ProjectName { get; set; }

        public string Location { get; set; }

        public string MarketingCampaign { get; set; }

        public string AgreementType { get; set; }

        public int TicketId { get; set; }

        public string Urgency { get; set; }

        /// <summary>
        /// The rep identifiers and full names are strings separate from OpportunityTeam's
        /// PrimarySalesRep and SecondarySalesRep objects, and nothing keeps them in step.
        /// </summary>
        public string PrimarySalesRep { get; set; }

        public string SecondarySalesRep { get; set; }

        public string PrimarySalesRepFullName { get; set; }

        public string SecondarySalesRepFullName { get; set; }

        public System.DateTime LastUpdated { get; set; }

        public string CustomerPO { get; set; }

        public decimal? TotalSalesTax { get; set; }

        /// <summary>
        /// Approval and rejection each pair an id with a date, defaulting to 0 and
        /// DateTime.MinValue.
        /// </summary>
        public int ApprovedById { get; set; }

        public System.DateTime ApprovedDate { get; set; }

        public int RejectedById { get; set; }

        public System.DateTime RejectedDate { get; set; }

        /// <summary>
        /// Each child list is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<Note> Notes { get; set; }

        public System.Collections.Generic.List<OpportunityItem> OpportunityItems { get; set; }

        public System.Collections.Generic.List<ForecastDetail> ForecastDetails { get; set; }

        public System.Collections.Generic.List<OpportunityCustomField> OpportunityCustomFields { get; set; }

        public OpportunityTeam OpportunityTeam { get; set; }
    }
}
