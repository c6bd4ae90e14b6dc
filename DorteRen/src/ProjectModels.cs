// The client's own project model classes that the project API and the mapping helper name.
using System;

namespace DorteRen
{
    public class ProjectContact
    {
        public int Id { get; set; }

        public int? ContactId { get; set; }

        public int? ProjectId { get; set; }
    }

    public class ProjectTeamMember
    {
        public int Id { get; set; }

        public int? ProjectId { get; set; }

        public int? MemberId { get; set; }

        public int? ProjectRoleId { get; set; }

        public string WorkRole { get; set; }

        public string Hours { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }

    public class ProjectTeamMemberFindResult
    {
        public int Id { get; set; }

        public int? ProjectId { get; set; }

        public int? MemberId { get; set; }

        public int? ProjectRoleId { get; set; }

        public string WorkRole { get; set; }

        public string Hours { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }


    public enum BillableOptions
    {
        Billable,
        DoNotBill,
        NoCharge,
        NoDefault,
    }

    public enum BillingMethods
    {
        ActualRates,
        FixedFee,
        NotToExceed,
        OverrideRate,
    }

    public enum Severity
    {
        Low,
        Medium,
        High,
    }

    public enum Impact
    {
        Low,
        Medium,
        High,
    }
}
