/*
 * Holds one project record as settable properties with no logic. It links to company, contact,
 * opportunity, manager, agreement, board and template by nullable id, and adds estimates, billing
 * settings and an optional ProjectSummaryInfo. Every value-type member except Id is nullable, so
 * unset reads as null rather than 0, false or DateTime.MinValue.
 */
namespace DorteRen
{
    public class Project
    {
        public int Id { get; set; }

        public string ProjectName { get; set; }

        public System.Nullable<int> CompanyId { get; set; }

        public System.Nullable<int> AddressId { get; set; }

        public System.Nullable<int> OpportunityId { get; set; }

        public System.Nullable<int> ContactId { get; set; }

        public System.Nullable<int> ProjectManagerId { get; set; }

        public System.Nullable<int> ProjectTypeId { get; set; }

        /// <summary>
        /// Enum-typed rather than a string; an unset value is null, not the enum's zero member.
        /// </summary>
        public System.Nullable<BillingMethods> BillingMethodIdentifier { get; set; }

        /// <summary>
        /// Estimated revenue, dates and hours are independent; nothing here checks that
        /// EstimatedEnd follows EstimatedStart.
        /// </summary>
        public System.Nullable<decimal> EstimatedRevenue { get; set; }

        public System.Nullable<System.DateTime> EstimatedStart { get; set; }

        public System.Nullable<System.DateTime> EstimatedEnd { get; set; }

        public System.Nullable<decimal> EstimatedHours { get; set; }

        public string Status { get; set; }

        public string Description { get; set; }

        public string UpdatedBy { get; set; }

        public System.Nullable<System.DateTime> LastUpdated { get; set; }

        public System.Nullable<int> TimeApproverId { get; set; }

        public System.Nullable<int> ExpenseApproverId { get; set; }

        public System.Nullable<bool> BudgetFlag { get; set; }

        public string BillingRateOption { get; set; }

        public System.Nullable<decimal> HourlyRate { get; set; }

        public System.Nullable<decimal> BillingAmount { get; set; }

        /// <summary>
        /// Time, expenses and products each take a nullable BillableOptions value, with a matching
        /// nullable invoice flag below.
        /// </summary>
        public System.Nullable<BillableOptions> BillTime { get; set; }

        public System.Nullable<BillableOptions> BillExpenses { get; set; }

        public System.Nullable<BillableOptions> BillProducts { get; set; }

        public System.Nullable<bool> BillableTimeInvoice { get; set; }

        public System.Nullable<bool> BillableExpenseInvoice { get; set; }

        public System.Nullable<bool> BillableProductInvoice { get; set; }

        public System.Nullable<decimal> Downpayment { get; set; }

        public System.Nullable<int> AgreementId { get; set; }

        public string BillingAttention { get; set; }

        public System.Nullable<int> ProjectBoardId { get; set; }

        public string CustomerPO { get; set; }

        public System.Nullable<bool> RestrictDownPayment { get; set; }

        public System.Nullable<bool> BillProjectAfterClosed { get; set; }

        public System.Nullable<bool> BillUnapprovedTimeAndExpense { get; set; }

        public System.Nullable<int> ProjectTemplateId { get; set; }
        /// <summary>
        /// Null until assigned; its hours are non-nullable decimals while its dates are nullable.
        /// </summary>
        public ProjectSummaryInfo ProjectSummaryInfo { get; set; }
    }
}
