/*
 * Holds one opportunity row from a search, flattened to display names and totals instead of nested
 * objects. Every value-type member except Id is nullable, so missing values read as null rather
 * than zero.
 */
namespace DorteRen
{
    public class OpportunityFindResult
    {
        public int Id { get; set; }

        /// <summary>
        /// Company, contact, rep and campaign appear here as strings, while CompanyId and ContactId
        /// below keep the numeric links.
        /// </summary>
        public string CompanyName { get; set; }

        public string CompanyPhone { get; set; }

        public string ContactName { get; set; }

        public string OpportunityName { get; set; }

        public string Rating { get; set; }

        public string StageName { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Closed, Won and Lost are three separate nullable flags; nothing here keeps them mutually
        /// consistent.
        /// </summary>
        public System.Nullable<bool> Closed { get; set; }

        public System.Nullable<bool> Won { get; set; }

        public System.Nullable<bool> Lost { get; set; }

        public System.Nullable<int> CloseProbability { get; set; }

        public System.Nullable<System.DateTime> ExpectedCloseDate { get; set; }

        public string PrimarySalesRep { get; set; }

        public string SecondarySalesRep { get; set; }

        public string MarketingCampaignName { get; set; }

        public string Location { get; set; }

        public string BusinessUnit { get; set; }

        public System.Nullable<int> Age { get; set; }

        /// <summary>
        /// None of the totals is computed from the others. EstimatedTotal, the Won, Lost and Open
        /// amounts and the per-category amounts are each set independently, so a caller must not
        /// assume they sum.
        /// </summary>
        public System.Nullable<decimal> EstimatedTotal { get; set; }

        public System.Nullable<decimal> RecurringTotal { get; set; }

        public System.Nullable<decimal> WonAmount { get; set; }

        public System.Nullable<decimal> LostAmount { get; set; }

        public System.Nullable<decimal> OpenAmount { get; set; }

        public System.Nullable<decimal> Margin { get; set; }

        public System.Nullable<decimal> AgreementAmount { get; set; }

        public System.Nullable<decimal> ProductAmount { get; set; }

        public System.Nullable<decimal> ServiceAmount { get; set; }

        public System.Nullable<decimal> Other1Amount { get; set; }

        public System.Nullable<decimal> Other2Amount { get; set; }

        public string CustomerPO { get; set; }

        public System.Nullable<System.DateTime> LastUpdated { get; set; }

        public string UpdatedBy { get; set; }

        public System.Nullable<int> CompanyId { get; set; }

        public System.Nullable<int> ContactId { get; set; }

        public System.Nullable<int> StatusId { get; set; }

        public System.Nullable<int> TypeId { get; set; }

        /// <summary>
        /// Null until assigned; uses the same custom field type as Opportunity.
        /// </summary>
        public System.Collections.Generic.List<OpportunityCustomField> OpportunityCustomFields { get; set; }
    }
}
