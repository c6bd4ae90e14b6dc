using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// Agreement type at this REST path. Unlike Agreement, several enums here are not nullable
	/// (prefixSuffixOption, employeeCompRate, invoicingCycle, billTime, billExpenses,
	/// billProducts), so a serialized object always carries a value for each, the default member
	/// when unset. Billing cycle, terms, project type and invoice template are held as plain ids
	/// rather than references, and sla appears both as slaId and as a reference.
	/// </summary>
	[RestApiResource("/finance/agreements/types")]
	public class AgreementType : BaseVelriRenRestObject
	{
		/// <summary>
		/// Name of the agreement type
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Whether a prefix or suffix should be used with agreements of this type
		/// </summary>
		public PrefixSuffixOptionEnum prefixSuffixOption { get; set; }
		/// <summary>
		/// Whether this type should be selected by default when defining a new agreement
		/// </summary>
		public bool? defaultFlag { get; set; }
		/// <summary>
		/// Whether this type is inactive
		/// </summary>
		public bool? inactiveFlag { get; set; }
		/// <summary>
		/// Whether this type of agreement will not be invoiced on the cycle that the work was performed for the client, but instead will be invoiced in advance
		/// </summary>
		public bool? prePaymentFlag { get; set; }
		/// <summary>
		/// Whether the prefix or suffix is used before (i.e., B-1000) or after (i.e., 1000-B) the invoice number
		/// </summary>
		public bool? invoicePreSuffix { get; set; }
		/// <summary>
		/// Location where work is performed
		/// </summary>
		public int? locationId { get; set; }
		/// <summary>
		/// Business Unit where work is performed
		/// </summary>
		public int? businessUnitId { get; set; }
		/// <summary>
		/// Whether billing will be restricted by the above Location
		/// </summary>
		public bool? restrictLocationFlag { get; set; }
		/// <summary>
		/// Whether billing will be restricted by the above Business Unit
		/// </summary>
		public bool? restrictDepartmentFlag { get; set; }
		/// <summary>
		/// Service Level Agreement for this agreement type
		/// </summary>
		public int? slaId { get; set; }
		/// <summary>
		/// Service Level Agreement reference for this agreement type
		/// </summary>
		public SlaReference sla { get; set; }
		/// <summary>
		/// Whether the application is measured in hours, dollars, quantity, or percentage.
		/// </summary>
		public ApplicationUnitsEnum? applicationUnits { get; set; }
		/// <summary>
		/// Application Limit
		/// </summary>
		public decimal? applicationLimit { get; set; }
		/// <summary>
		/// The period of time over which billing can run against this agreement (i.e, monthly, yearly).
		/// </summary>
		public ApplicationCycleEnum? applicationCycle { get; set; }
		/// <summary>
		/// When billing will occur against this agreement
		/// </summary>
		public bool? applicationUnlimitedFlag { get; set; }
		/// <summary>
		/// When billing will occur against this agreement
		/// </summary>
		public bool? oneTimeFlag { get; set; }
		/// <summary>
		/// Whether to cover the agreement time
		/// </summary>
		public bool? coverAgreementTimeFlag { get; set; }
		/// <summary>
		/// Whether to cover the agreement product
		/// </summary>
		public bool? coverAgreementProductFlag { get; set; }
		/// <summary>
		/// Whether to cover agreement expenses
		/// </summary>
		public bool? coverAgreementExpenseFlag { get; set; }
		/// <summary>
		/// Whether to cover sales tax for this agreement
		/// </summary>
		public bool? coverSalesTaxFlag { get; set; }
		/// <summary>
		/// Whether to carry over unused hours to the next month
		/// </summary>
		public bool? carryOverUnusedFlag { get; set; }
		/// <summary>
		/// Whether to allow overages when application cycles are reached
		/// </summary>
		public bool? allowOverrunsFlag { get; set; }
		/// <summary>
		/// After how many days an agreement will expire from the start date
		/// </summary>
		public int? expiredDays { get; set; }
		/// <summary>
		/// How many hours this agreement will expire after
		/// </summary>
		public int? limit { get; set; }
		/// <summary>
		/// Whether to expire the agreement if it hits 0 for application
		/// </summary>
		public bool? expireWhenZero { get; set; }
		/// <summary>
		/// Whether to charge the firm for the time instead of the client
		/// </summary>
		public bool? chargeToFirmFlag { get; set; }
		/// <summary>
		/// The rate by which an employee’s compensation will be calculated per hour over a given period if it exceeds the Not-to-Exceed limit which has yet been determined.
		/// </summary>
		public EmployeeCompRateEnum employeeCompRate { get; set; }
		/// <summary>
		/// The hourly rate if Set Hourly Rate is selected for the employee compensation rate.
		/// </summary>
		public decimal? compHourlyRate { get; set; }
		/// <summary>
		/// The dollar amount if Set Dollar Amount is selected for the employee compensation rate.
		/// </summary>
		public decimal? compLimitAmount { get; set; }
		/// <summary>
		/// The type of billing cycle which will invoice against this agreement.
		/// </summary>
		public int? billCycleId { get; set; }
		/// <summary>
		/// Whether to bill for overages at the end of a firm cycle
		/// </summary>
		public bool? billOneTimeFlag { get; set; }
		/// <summary>
		/// The billing terms against this agreement
		/// </summary>
		public int? billTermsId { get; set; }
		/// <summary>
		/// The frequency at which invoices should be calculated and produced for this agreement.
		/// </summary>
		public InvoicingCycleEnum invoicingCycle { get; set; }
		/// <summary>
		/// The amount to bill against the agreement during each Invoicing Cycle.
		/// </summary>
		public decimal? billAmount { get; set; }
		/// <summary>
		/// Whether the agreement amount is taxable
		/// </summary>
		public bool? taxableFlag { get; set; }
		/// <summary>
		/// Whether to restrict invoicing for this agreeement to the down payment amount specified on the opportunity for the first invoice.
		/// </summary>
		public bool? restrictDownPaymentFlag { get; set; }
		/// <summary>
		/// Description to have on invoices processed against this agreement, typically cited in lieu of the original agreement name.
		/// </summary>
		public string invoiceDescription { get; set; }
		/// <summary>
		/// Whether to include a legend of time entries against the agreement on the invoice
		/// </summary>
		public bool? topCommentFlag { get; set; }
		/// <summary>
		/// Whether the notes should appear at the bottom of a legend of time entries against the agreement on the invoice
		/// </summary>
		public bool? bottomCommentFlag { get; set; }
		/// <summary>
		/// Whether the billing rate can be selected manually within a ticket
		/// </summary>
		public WorkRoleReference workRole { get; set; }
		/// <summary>
		/// The billing rate to apply.
		/// </summary>
		public WorkTypeReference workType { get; set; }
		/// <summary>
		/// This defines Billing Code and Invoice Mapping per Project Type
		/// </summary>
		public int? projectTypeId { get; set; }
		/// <summary>
		/// The invoice template to print for the client company
		/// </summary>
		public int? invoiceTemplateSetupId { get; set; }
		/// <summary>
		/// Whether the time should be billed according to the values specified (e.g., T+A(R+$)
		/// </summary>
		public BillTimeEnum billTime { get; set; }
		/// <summary>
		/// Whether the expenses should be billed according to the values specified (e.g., E+A(R+$)
		/// </summary>
		public BillExpensesEnum billExpenses { get; set; }
		/// <summary>
		/// Whether the product should be billed according to the values specified (e.g., P or P+A(R+$)
		/// </summary>
		public BillProductsEnum billProducts { get; set; }
		/// <summary>
		/// Whether to invoice all billable time on this agreement
		/// </summary>
		public bool? billableTimeInvoiceFlag { get; set; }
		/// <summary>
		/// Whether to invoice all billable expenses on this agreement
		/// </summary>
		public bool? billableExpenseInvoiceFlag { get; set; }
		/// <summary>
		/// Whether to invoice all billable products on this agreement
		/// </summary>
		public bool? billableProductInvoiceFlag { get; set; }
		/// <summary>
		/// Whether to copy the agreement type billing rates to work roles when a new agreement is added with a matching business unit.
		/// </summary>
		public bool? copyWorkRolesFlag { get; set; }
		/// <summary>
		/// Whether to copy the agreement type billing rates to work types when a new agreement is added with a matching business unit.
		/// </summary>
		public bool? copyWorkTypesFlag { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization; with no converter attribute here, enums
		/// are written in Json.NET's default numeric form unless settings elsewhere change it.
		/// </summary>
		public AgreementType() { }
	}
}
