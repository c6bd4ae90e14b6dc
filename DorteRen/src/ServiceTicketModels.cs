// The client's own service ticket model classes that the service ticket and the mapping helper name.
using System;

namespace DorteRen
{
    public class TicketBase
    {
        public int? TicketId { get; set; }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string StateIdentifier { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string Board { get; set; }

        public string TicketStatus { get; set; }

        public string StatusName { get; set; }

        public bool ClosedFlag { get; set; }

        public string Type { get; set; }

        public string ServiceType { get; set; }

        public string ServiceSubType { get; set; }

        public string ServiceItem { get; set; }

        public string Priority { get; set; }

        public string Location { get; set; }

        public string Source { get; set; }

        public string Summary { get; set; }

        public string DetailDescription { get; set; }

        public string InternalDescription { get; set; }

        public string ResolutionDescription { get; set; }

        public DateTime? EnteredDate { get; set; }

        public DateTime? LastUpdated { get; set; }

        public DateTime? RequiredDate { get; set; }

        public DateTime? ClosedDate { get; set; }

        public string SiteName { get; set; }

        public decimal? BudgetHours { get; set; }

        public decimal? ActualHours { get; set; }

        public bool Approved { get; set; }

        public int? BoardId { get; set; }

        public string ClosedBy { get; set; }

        public int? CompanyId { get; set; }

        public int? ContactId { get; set; }

        public string UpdatedBy { get; set; }

        public bool EmergencyFlag { get; set; }

        public string EnteredBy { get; set; }

        public string RecordType { get; set; }
    }

    public enum SrBillingMethod
    {
        None = 0,
        Actual = 1,
        FixedFee = 2,
        Override = 3,
        NotToExceed = 4,
    }
}
