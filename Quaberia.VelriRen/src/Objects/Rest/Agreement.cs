using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// This is the agreement DTO for use with REST API calls.
	/// </summary>
	[RestApiResource("/finance/agreements")]
	public class Agreement : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
	{
		/// <summary>
		/// Name of the agreement.
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Type of agreement.
		/// </summary>
		public AgreementTypeReference type { get; set; }
		/// <summary>
		/// Client company.
		/// </summary>
		public CompanyReference company { get; set; }
		/// <summary>
		/// Contact within the client company. You cannot link the agreement to a contact associated with a separate company.
		/// </summary>
		public ContactReference contact { get; set; }
		/// <summary>
		/// Site with the client company. You cannot link the agreement to a site associated with a separate company.
		/// </summary>
		public SiteReference site { get; set; }
		/// <summary>
		/// If this agreement is supporting another, you can identify here the subcontracting company.
		/// This is different from the prime contactor of work within the parent company; each company in VelriRen Cloud has its own prime contractor listed in its Company record.
		/// </summary>
		public CompanyReference subContractCompany { get; set; }
		/// <summary>
		/// If this agreement is supporting another, you can identify here the subcontracting company’s contact with whom to interface.
		/// </summary>
		public ContactReference subContractContact { get; set; }
		/// <summary>
		/// Parent agreement if this agreement is for a subcontractor.
		/// </summary>
		public AgreementReference parentAgreement { get; set; }
		/// <summary>
		/// Purchase order number of the client’s.
		/// </summary>
		public string customerPO { get; set; }
		/// <summary>
		/// Internal location of the client on which this agreement focuses.
		/// </summary>
		public SystemLocationReference location { get; set; }
		/// <summary>
		/// Internal department of the client on which this agreement focuses.
		/// </summary>
		public SystemDepartmentReference department { get; set; }
		/// <summary>
		/// Whether time entered against other locations within the client company are eligible to be used against this agreement.
		/// </summary>
		public bool? restrictLocationFlag { get; set; }
		/// <summary>
		/// Whether time entered against other departmenst within the client company are eligible to be used against this agreement.
		/// </summary>
		public bool? restrictDepartmentFlag { get; set; }
		/// <summary>
		/// Date on which the agreement goes into effect.
		/// </summary>
		public DateTime? startDate { get; set; }
		/// <summary>
		/// Date on which the agreement ends.
		/// </summary>
		public DateTime? endDate { get; set; }
		/// <summary>
		/// Whether the agreement is enduring and has no ending date.
		/// </summary>
		public bool? noEndingDateFlag { get; set; }
		/// <summary>
		/// Opportunity in Sales to which this agreement is tied.
		/// </summary>
		public OpportunityReference opportunity { get; set; }
		/// <summary>
		/// Whether the agreement has been cancelled.
		/// </summary>
		public bool? cancelledFlag { get; set; }
		/// <summary>
		/// Date on which the agreement was cancelled.
		/// </summary>
		public DateTime? dateCancelled { get; set; }
		/// <summary>
		/// Why the agreement was cancelled
		/// </summary>
		public string reasonCancelled { get; set; }
		/// <summary>
		/// Service-level terms that define the time to resolve a service ticket associated with this agreement.
		/// </summary>
		public SlaReference sla { get; set; }
		/// <summary>
		/// Work order number associated with the agreement.
		/// </summary>
		public string workOrder { get; set; }
		/// <summary>
		/// Notes about the agreement that are not visible to the client.
		/// </summary>
		public string internalNotes { get; set; }
		/// <summary>
		/// Application limit units
		/// </summary>
		public ApplicationUnitsEnum? applicationUnits { get; set; }
		/// <summary>
		/// Limit of the application unit to apply against the appl8ication cycle
		/// </summary>
		public decimal? applicationLimit { get; set; }
		/// <summary>
		/// Frequency within which to apply the application limit
		/// </summary>
		public ApplicationCycleEnum? applicationCycle { get; set; }
		/// <summary>
		/// Whether the application limit is unlimited
		/// </summary>
		public bool? applicationUnlimitedFlag { get; set; }
		/// <summary>
		/// Whether the agreement will expire when the application limit is reached
		/// </summary>
		public bool? oneTimeFlag { get; set; }
		/// <summary>
		/// Whether the time utilized for the client company will be applied against this agreement
		/// </summary>
		public bool? coverAgreementTime { get; set; }
		/// <summary>
		/// Whether the product utilized for the client company will be applied against this agreement
		/// </summary>
		public bool? coverAgreementProduct { get; set; }
		/// <summary>
		/// Whether the expenses utilized for the client company will be applied against this agreement
		/// </summary>
		public bool? coverAgreementExpense { get; set; }
		/// <summary>
		/// Whether the Sales Tax for the client company will be applied against this agreement/
		/// </summary>
		public bool? coverSalesTax { get; set; }
		/// <summary>
		/// Whether to carry over unused time to the next month
		/// </summary>
		public bool? carryOverUnused { get; set; }
		/// <summary>
		/// Whether the department or location will be limited to the alotted time
		/// </summary>
		public bool? allowOverruns { get; set; }
		/// <summary>
		/// After how many days the agreement will expire
		/// </summary>
		public int? expiredDays { get; set; }
		/// <summary>
		/// Added to allotted hours to determine the maximum number of hours  consumed from this agreement before the business unit receives overrun charges
		/// </summary>
		public int? limit { get; set; }
		/// <summary>
		/// Whether the agreement will expire when the application limit reaches 0
		/// </summary>
		public bool? expireWhenZero { get; set; }
		/// <summary>
		/// Whether charged time will deduct from allotted hours as straight time instead of overtime or premium time
		/// </summary>
		public bool? chargeToFirm { get; set; }
		/// <summary>
		/// The conditions an employee must meet to receive this compensation
		/// </summary>
		public EmployeeCompRateEnum? employeeCompRate { get; set; }
		/// <summary>
		/// The maximum amount of money beyond which Resource Name’s compensation cannot exceed
		/// </summary>
		public EmployeeCompNotExceedEnum? employeeCompNotExceed { get; set; }
		/// <summary>
		/// Employee will receive at least this hourly rate
		/// </summary>
		public decimal? compHourlyRate { get; set; }
		/// <summary>
		/// Employee will receive at least this dollar amount
		/// </summary>
		public decimal? compLimitAmount { get; set; }
		/// <summary>
		/// Frequency at which to bill the client company
		/// </summary>
		public BillingCycleReference billingCycle { get; set; }
		/// <summary>
		/// Whether a one-time invoice will be sent at the start of the agreement.
		/// </summary>
		public bool? billOneTimeFlag { get; set; }
		/// <summary>
		/// Terms this agreement should use
		/// </summary>
		public BillingTermsReference billingTerms { get; set; }
		/// <summary>
		/// How frequently to invoice the client company agains this agreement
		/// </summary>
		public InvoicingCycleEnum? invoicingCycle { get; set; }
		/// <summary>
		/// Client company that VelriRen Cloud should invoice
		/// </summary>
		public CompanyReference billToCompany { get; set; }
		/// <summary>
		/// Contact at the Client company that VelriRen Cloud should invoice.
		/// </summary>
		public ContactReference billToContact { get; set; }
		/// <summary>
		/// Site associated with the client company that VelriRen Cloud should invoice.
		/// </summary>
		public SiteReference billToSite { get; set; }
		/// <summary>
		/// Amount to bill on the cycle, if it differs from the agreement’s derived value.
		/// </summary>
		public decimal? billAmount { get; set; }
		/// <summary>
		/// Whether the agreement amount is subject to sales tax.
		/// </summary>
		public bool? taxable { get; set; }
		/// <summary>
		/// Percentage of the final invoice to take as a down payment for the initial invoice.
		/// </summary>
		public decimal? prorateFirstBill { get; set; }
		/// <summary>
		/// Date that you want entered as the first billing date.
		/// </summary>
		public DateTime? billStartDate { get; set; }
		/// <summary>
		/// Tax codes governing the agreement.
		/// </summary>
		public TaxCodeReference taxCode { get; set; }
		/// <summary>
		/// Whether invoicing can be restricted to the down payment amount for the first invoice.
		/// </summary>
		public bool? restrictDownPayment { get; set; }
		/// <summary>
		/// Whether to consider the invoice as a pre-pay agreement. 
		/// You do not have to record pre-payments against opportunities, which means all associated cost will be applied as each invoice is processed.
		/// </summary>
		public bool? prorateFlag { get; set; }
		/// <summary>
		/// Description you want printed on invoices for this agreement.
		/// </summary>
		public string invoiceDescription { get; set; }
		/// <summary>
		/// Whether to include a legend of time entries against the agreement on the invoice.
		/// </summary>
		public bool? topComment { get; set; }
		/// <summary>
		/// Whether to include a legend of time entries against the agreement on the invoice.
		/// </summary>
		public bool? bottomComment { get; set; }
		/// <summary>
		/// Billing rate at which time should be billed.
		/// </summary>
		public WorkRoleReference workRole { get; set; }
		/// <summary>
		/// Billing rate at which time should be billed. 
		/// This rate will override the time entry’s billing rate that’s defined on the member’s record.
		/// </summary>
		public WorkTypeReference workType { get; set; }
		/// <summary>
		/// This defines Billing Code and Invoice Mapping per Project Type
		/// </summary>
		public ProjectTypeReference projectType { get; set; }
		/// <summary>
		/// Invoice template you want to print for the client company.
		/// </summary>
		public InvoiceTemplateReference invoiceTemplate { get; set; }
		/// <summary>
		/// Whether to bill time associated with this agreement
		/// </summary>
		public BillTimeEnum? billTime { get; set; }
		/// <summary>
		/// Whether to bill expenses associated with this agreement
		/// </summary>
		public BillExpensesEnum? billExpenses { get; set; }
		/// <summary>
		/// Whether to bill products associated with this agreement
		/// </summary>
		public BillProductsEnum? billProducts { get; set; }
		/// <summary>
		/// Whether to invoice all billable time associated with this agreement
		/// </summary>
		public bool? billableTimeInvoice { get; set; }
		/// <summary>
		/// Whether to invoice all billable expenses associated with this agreement
		/// </summary>
		public bool? billableExpenseInvoice { get; set; }
		/// <summary>
		/// Whether to invoice all billable products associated with this agreement
		/// </summary>
		public bool? billableProductInvoice { get; set; }
		/// <summary>
		/// Currency in use
		/// </summary>
		public CurrencyReference currency { get; set; }
		/// <summary>
		/// The frequency within which the application limit can be utilized
		/// </summary>
		public PeriodTypeEnum? periodType { get; set; }
		/// <summary>
		/// Whether to create the invoice as a new batch as soon as an adjustment or addition is facilitated
		/// </summary>
		public bool? autoInvoiceFlag { get; set; }
		/// <summary>
		/// Custom field values; null when the response omits them.
		/// </summary>
		public List<CustomFieldValue> customFields { get; set; }
		/// <summary>
		/// The agreement additions tied to this agreement
		/// </summary>
		[Newtonsoft.Json.JsonIgnoreAttribute()]
		[System.Xml.Serialization.XmlArray("agreementAdditions")]
		[System.Xml.Serialization.XmlArrayItem("agreementAddition")]
		public List<AgreementAddition> AgreementAdditions { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization. AgreementAdditions is never sent as JSON,
		/// so additions go through their own resource, and it appears only in XML as
		/// agreementAddition elements inside agreementAdditions. All reference and value fields are
		/// nullable so a partial object leaves unset fields empty rather than sending defaults.
		/// </summary>
		public Agreement() { }
	}
}
