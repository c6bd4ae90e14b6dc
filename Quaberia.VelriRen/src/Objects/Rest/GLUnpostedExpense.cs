using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Read from this API path. The JSON and XML names are pinned by attributes, so renaming a
    /// property does not change the wire format.
    /// </summary>
    [RestApiResource("/finance/accounting/unpostedexpenses")]
    public class GLUnpostedExpense : BaseVelriRenRestObject
    {
        /// <summary>
        /// The division or location where the expense was charged
        /// </summary>
		[JsonProperty("locationId")]
		[XmlElement("locationId")]
        public int? LocationId { get; set; }

        /// <summary>
        /// The department that generated the expense
        /// </summary>
		[JsonProperty("departmentId")]
		[XmlElement("departmentId")]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// The customer company the expense pertains to
        /// </summary>
		[JsonProperty("company")]
		[XmlElement("company")]
        public CompanyReference Company { get; set; }

        /// <summary>
        /// This is the company’s account number that usually returns a unique company record by API calls
        /// </summary>
		[JsonProperty("companyAccountNumber")]
		[XmlElement("companyAccountNumber")]
        public string CompanyAccountNumber { get; set; }

        /// <summary>
        /// The credit account of this expense
        /// </summary>
		[JsonProperty("creditAccount")]
		[XmlElement("creditAccount")]
        public string CreditAccount { get; set; }

        /// <summary>
        /// The detail Id of the associated expense
        /// </summary>
		[JsonProperty("expenseDetailId")]
		[XmlElement("expenseDetailId")]
        public int? ExpenseDetailId { get; set; }

        /// <summary>
        /// The expense type record associated with the expense
        /// </summary>
		[JsonProperty("expenseType")]
		[XmlElement("expenseType")]
        public BaseReference ExpenseType { get; set; }

        /// <summary>
        /// The GL classification of the associated account
        /// <para>Below is the GL Classification List</para>
        /// <para>A -Asset</para>
        /// <para>E -Expense</para>
        /// <para>R -Revenue</para>
        /// <para>L -Liability</para>
        /// <para>Q -Equity</para>
        /// <para></para>
        /// <para>G -Memo postings</para>
        /// </summary>
		[JsonProperty("classification")]
		[XmlElement("classification")]
        public string Classification { get; set; }

        /// <summary>
        /// The GL type ID associated with the expense
        /// <para>[OE, RI, RM, RR, CI, CM, CR, DP, INV, DO, AJ, BWC, FG,N/A]</para>
        /// <para></para>
        /// <para>If the reference’s glType is null, Operations or VelriRen Go® mobile app were used to enter this expense and the record was not yet transferred out; therefore, the record would not have these values.</para>
        /// <para></para>
        /// <para>All unbilled expense records not yet transferred out have the following values: reference.glType = “OE”, classification = “Expense”, and creditAccount = N/A.</para>
        /// </summary>
		[JsonProperty("glType")]
		[XmlElement("glType")]
        public string GLType { get; set; }

        /// <summary>
        /// The member who incurred the expense
        /// </summary>
		[JsonProperty("member")]
		[XmlElement("member")]
        public MemberReference Member { get; set; }

        /// <summary>
        /// The date of the expense
        /// </summary>
		[JsonProperty("dateExpense")]
		[XmlElement("dateExpense")]
        public DateTime? DateExpense { get; set; }

        /// <summary>
        /// The charge code reference of the expense
        /// </summary>
		[JsonProperty("chargeCode")]
		[XmlElement("chargeCode")]
        public BaseReference ChargeCode { get; set; }

        /// <summary>
        /// The charge code reference description.
        /// </summary>
		[JsonProperty("chargeDescription")]
		[XmlElement("chargeDescription")]
        public string ChargeDescription { get; set; }

        /// <summary>
        /// Indicates if the expense was in policy.
        /// </summary>
		[JsonProperty("inPolicy")]
		[XmlElement("inPolicy")]
        public bool? InPolicy { get; set; }

        /// <summary>
        /// The payment method reference. 
        /// </summary>
		[JsonProperty("paymentMethod")]
		[XmlElement("paymentMethod")]
        public BaseReference PaymentMethod { get; set; }

        /// <summary>
        /// The currency the expense was incurred in.
        /// </summary>
		[JsonProperty("currency")]
		[XmlElement("currency")]
        public CurrencyReference Currency { get; set; }

        /// <summary>
        /// The total amount of the expense.
        /// </summary>
		[JsonProperty("total")]
		[XmlElement("total")]
        public double? Total { get; set; }

        /// <summary>
        /// The billable amount of the expense.
        /// </summary>
		[JsonProperty("billableAmount")]
		[XmlElement("billableAmount")]
        public double? BillableAmount { get; set; }

        /// <summary>
        /// The non-billable amount of the expense.
        /// </summary>
		[JsonProperty("nonBillableAmount")]
		[XmlElement("nonBillableAmount")]
        public double? NonBillableAmount { get; set; }

        /// <summary>
        /// The agreement reference associated with the expense.
        /// </summary>
		[JsonProperty("agreement")]
		[XmlElement("agreement")]
        public AgreementReference Agreement { get; set; }

        /// <summary>
        /// The portion of the expense covered by the agreement.
        /// </summary>
		[JsonProperty("agreementAmountCovered")]
		[XmlElement("agreementAmountCovered")]
        public double? AgreementAmountCovered { get; set; }

        /// <summary>
        /// The ticket reference of the expense.
        /// </summary>
		[JsonProperty("ticket")]
		[XmlElement("ticket")]
        public TicketReference Ticket { get; set; }

        /// <summary>
        /// The project reference of the expense.
        /// </summary>
		[JsonProperty("project")]
		[XmlElement("project")]
        public ProjectReference Project { get; set; }

        /// <summary>
        /// The project phase reference of the expense.
        /// </summary>
		[JsonProperty("projectPhase")]
		[XmlElement("projectPhase")]
        public BaseReference ProjectPhase { get; set; }

        /// <summary>
        /// The tax code associated with the expense.
        /// </summary>
		[JsonProperty("taxCode")]
		[XmlElement("taxCode")]
        public TaxCodeReference TaxCode { get; set; }

        /// <summary>
        /// This is a calculated flag that indicates if the expense was taxed using avalara.
        /// </summary>
		[JsonProperty("avalaraTaxFlag")]
		[XmlElement("avalaraTaxFlag")]
        public bool? AvalaraTaxFlag { get; set; }

        /// <summary>
        /// Indicates if the expense item reference is taxable or not.
        /// </summary>
		[JsonProperty("itemTaxableFlag")]
		[XmlElement("itemTaxableFlag")]
        public bool? ItemTaxableFlag { get; set; }

        /// <summary>
        /// The amount of the expense attributable to sales tax.
        /// </summary>
		[JsonProperty("salesTaxAmount")]
		[XmlElement("salesTaxAmount")]
        public double? SalesTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the state tax.
        /// </summary>
		[JsonProperty("stateTaxFlag")]
		[XmlElement("stateTaxFlag")]
        public bool? StateTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("stateTaxXref")]
		[XmlElement("stateTaxXref")]
        public string StateTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to state tax.
        /// </summary>
		[JsonProperty("stateTaxAmount")]
		[XmlElement("stateTaxAmount")]
        public double? StateTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the county tax.
        /// </summary>
		[JsonProperty("countyTaxFlag")]
		[XmlElement("countyTaxFlag")]
        public bool? CountyTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("countyTaxXref")]
		[XmlElement("countyTaxXref")]
        public string CountyTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to county tax.
        /// </summary>
		[JsonProperty("countyTaxAmount")]
		[XmlElement("countyTaxAmount")]
        public double? CountyTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the city tax.
        /// </summary>
		[JsonProperty("cityTaxFlag")]
		[XmlElement("cityTaxFlag")]
        public bool? CityTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("cityTaxXref")]
		[XmlElement("cityTaxXref")]
        public string CityTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to city tax.
        /// </summary>
		[JsonProperty("cityTaxAmount")]
		[XmlElement("cityTaxAmount")]
        public double? CityTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the country tax.
        /// </summary>
		[JsonProperty("countryTaxFlag")]
		[XmlElement("countryTaxFlag")]
        public bool? CountryTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("countryTaxXref")]
		[XmlElement("countryTaxXref")]
        public string CountryTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to country tax.
        /// </summary>
		[JsonProperty("countryTaxAmount")]
		[XmlElement("countryTaxAmount")]
        public double? CountryTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the composite tax.
        /// </summary>
		[JsonProperty("compositeTaxFlag")]
		[XmlElement("compositeTaxFlag")]
        public bool? CompositeTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("compositeTaxXref")]
		[XmlElement("compositeTaxXref")]
        public string CompositeTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to composite tax.
        /// </summary>
		[JsonProperty("compositeTaxAmount")]
		[XmlElement("compositeTaxAmount")]
        public double? CompositeTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the expense is eligible for the level six tax.
        /// </summary>
		[JsonProperty("levelSixTaxFlag")]
		[XmlElement("levelSixTaxFlag")]
        public bool? LevelSixTaxFlag { get; set; }

        /// <summary>
        /// The general ledger X reference of the tax code.
        /// </summary>
		[JsonProperty("levelSixTaxXref")]
		[XmlElement("levelSixTaxXref")]
        public string LevelSixTaxXref { get; set; }

        /// <summary>
        /// The amount of the expense attributable to level six tax.
        /// </summary>
		[JsonProperty("levelSixTaxAmount")]
		[XmlElement("levelSixTaxAmount")]
        public double? LevelSixTaxAmount { get; set; }

        /// <summary>
        /// The date when an expense was closed. For use in determining status of action to determine if agreement should create sku.
        /// </summary>
		[JsonProperty("dateClosed")]
		[XmlElement("dateClosed")]
        public DateTime? DateClosed { get; set; }


    }
}
