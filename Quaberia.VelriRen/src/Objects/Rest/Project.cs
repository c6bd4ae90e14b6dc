using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;


namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to the project/projects endpoint. Money and hour fields use double here, while Product and
/// PurchaseOrder use decimal, so amounts copied between these types need an explicit conversion. In
/// XML, customFields is written as an array of customField elements. In JSON it keeps the property
/// name, because no JsonProperty attribute is given. The scheduled and actual start and end dates
/// are kept only so existing payloads still deserialise. budgetHours is honoured only when the
/// project is created.
/// </summary>
[RestApiResource("project/projects")]
public class Project : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
{
    /// <summary>
    /// [ optional, default: null ] NOTE: This field is no longer used. Please use the Scheduling API endpoints to schedule a project.
    /// The date time this projects actually ends.
    /// </summary>
    public DateTime? actualEnd { get; set; }

    /// <summary>
    /// [ optional, default: null ] The total actual hours the member spent on a project (includes travel hours and regular hours).
    /// </summary>
    public double? actualHours { get; set; }

    /// <summary>
    /// [ optional, default: null ] The date time this project actually started.
    /// </summary>
    public DateTime? actualStart { get; set; }

    /// <summary>
    /// [ optional, default: null ] The agreement for a project used to track time and expense entries against. The type of agreement is limited to 
    /// Time & Materials, Fixed Price and Retainer.
    /// </summary>
    public AgreementReference agreement { get; set; }

    /// <summary>
    /// [ optional, default: null ] The setting that defines if project expenses should be billed on the T & E screens.
    /// </summary>
    public string billExpenses { get; set; }

    /// <summary>
    /// [ optional, default: null ] The billing amount associated with the project, if project is Fixed Price or Not to Exceed billing method.
    /// </summary>
    public double? billingAmount { get; set; }

    /// <summary>
    /// [ optional, default: null ] Only used for fixed price projects, with billing type of Milestone %, or Manual Invoice Entry.
    /// The value will auto populate to the Billing Contact unless a different value is desired.
    /// </summary>
    public string billingAttention { get; set; }

    /// <summary>
    /// [ optional, default: null ] The billing method used when the project was created.
    /// </summary>
    public string billingMethod { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The billing rate used when the project was created. This field is not editable and 
    /// is provided for informational purposes.
    /// </summary>
    public string billingRateType { get; set; }

    /// <summary>
    ///[ optional, default: null ] The billing terms used when the project was created.
    /// </summary>
    public BillingTermsReference billingTerms { get; set; }

    /// <summary>
    /// [ optional, default: null ] Defines how products are billed on the project (Actuals, Forecasted Products before Time, Forecasted Products after Time).
    /// </summary>
    public string billProducts { get; set; }

    /// <summary>
    /// [ optional, default: null ] The flag indicating whether to bill this project after it is has been closed.
    /// </summary>
    public bool? billProjectAfterClosedFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] Defines how to bill time for this project when it is closed (Actuals, No Charge, Remaining Hours).
    /// </summary>
    public string billTime { get; set; }

    /// <summary>
    /// [ optional, default: null ] The company to bill project's invoices to.
    /// </summary>
    public CompanyReference billToCompany { get; set; }

    /// <summary>
    /// [ optional, default: null ] The contact person that bills should be sent to from the customer side.
    /// </summary>
    public ContactReference billToContact { get; set; }

    /// <summary>
    /// [ optional, default: null ] The specific location of the bill-to company. Defaults to the company's default billing location. 
    /// If the invoice should be associated with another address, then use this field to specify.
    /// </summary>
    public SiteReference billToSite { get; set; }

    /// <summary>
    /// [ optional, default: null ] The flag indicating whether or not to bill any unapproved time and expenses.
    /// </summary>
    public bool? billUnapprovedTimeAndExpense { get; set; }

    /// <summary>
    /// [ optional, default: null ] The service board where the project originated, if any.
    /// </summary>
    public BaseReference board { get; set; }

    /// <summary>
    /// [ optional, default: null ] A description of the comparison of actual versus estimated hours, udpated whenever a project change request is done.
    /// </summary>
    public string budgetAnalysis { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] A flag indicating if the project has significantly exceeded either budgeted hours or billing amount.
    /// </summary>
    public bool? budgetFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] Can only be set at creation time. The hours for this project.
    /// </summary>
    public double? budgetHours { get; set; }

    /// <summary>
    /// [ optional, default: null ] Assigned on create based on the default department, or the member that ends up getting assigned.
    /// </summary>
    public int? businessUnitId { get; set; }

    /// <summary>
    /// [ optional, default: null ] The company sponsoring the project.
    /// </summary>
    public CompanyReference company { get; set; }

    /// <summary>
    /// [ optional, default: null ] The site's default contact at the company.
    /// </summary>
    public ContactReference contact { get; set; }

    /// <summary>
    /// [ optional, default: null ] The purchase order (PO) number specified by the customer and sent to the company.
    /// </summary>
    public string customerPO { get; set; }

    /// <summary>
    /// [ optional, default: null ] The text description of the project.
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The currency setting for the project.
    /// </summary>
    public CurrencyReference currency { get; set; }

    /// <summary>
    /// [ optional, default: null ] When the Fixed Price Project, and Invoices with Downpayment checkbox are checked, and the Use Locations To Calculate Invoices is unchecked, the project downpayment amount is 
    /// applied to the first invoice. If the downpayment amount is greater than the first invoice amount, the remainder of the downpayment is applied to subsequent invoice(s). 
    /// To update / create Invoice Downpayment Lines, use the API endpoint finance/invoices/downpayments.
    /// </summary>
    public double? downpayment { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated end date of the project.
    /// </summary>
    public DateTime? estimatedEnd { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] Indicates what percent of the project is complete.
    /// </summary>
    public double? percentComplete { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated revenue for expenses for this project.
    /// </summary>
    public double? estimatedExpenseRevenue { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated number of hours for this project.
    /// </summary>
    public double? estimatedHours { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated revenue for products for this project.
    /// </summary>
    public double? estimatedProductRevenue { get; set; }

    /// <summary>
    /// [ optional, default: null ] Estimated start time for the project.
    /// </summary>
    public DateTime? estimatedStart { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated revenue for hours for this project.
    /// </summary>
    public double? estimatedTimeRevenue { get; set; }

    /// <summary>
    /// [ optional, default: null ] The member who is responsible for approving expenses.
    /// </summary>
    public MemberReference expenseApprover { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates whether or not the dependencies are being incorporated.
    /// </summary>
    public bool? includeDependenciesFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates whether or not estimates are included.
    /// </summary>
    public bool? includeEstimatesFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The location where the project originated.
    /// </summary>
    public int? locationId { get; set; }

    /// <summary>
    /// [ optional, default: null ] The project manager for the project. This value defaults to the member currently logged in when the project is created. This can be changed.
    /// </summary>
    public MemberReference manager { get; set; }

    /// <summary>
    /// [ optional, default: null ] The name of this project typically used for internal reference.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// [ optional, default: null ] The opportunity that generated the project.
    /// </summary>
    public OpportunityReference opportunity { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The project template that was used to create this project.
    /// </summary>
    public int? projectTemplateId { get; set; }

    /// <summary>
    /// [ optional, default: false ] Indicates whether the downpayment is restricted.
    /// </summary>
    public bool? restrictDownPaymentFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] NOTE: This field is no longer used. Please use the Scheduling API endpoints to schedule a project. 
    /// The scheduled end date of the project.
    /// </summary>
    public DateTime? scheduledEnd { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates the total scheduled hours to this project.
    /// </summary>
    public double? scheduledHours { get; set; }

    /// <summary>
    /// [ optional, default: null ] NOTE: This field is no longer used. Please use the Scheduling API endpoints to schedule a project. 
    /// The scheduled start time for the project.
    /// </summary>
    public DateTime? scheduledStart { get; set; }

    /// <summary>
    /// [ optional, default: null ] The company to which products ordered are sent.
    /// </summary>
    public CompanyReference shipToCompany { get; set; }

    /// <summary>
    /// [ optional, default: null ] The contact person at the site that invoices and product orders should be sent to, if different than the site contact.
    /// </summary>
    public ContactReference shipToContact { get; set; }

    /// <summary>
    /// [ optional, default: null ] The specific location of the company to which products ordered are sent.
    /// </summary>
    public SiteReference shipToSite { get; set; }

    /// <summary>
    /// [ optional, default: null ] The project's assigned site.
    /// </summary>
    public SiteReference site { get; set; }

    /// <summary>
    /// [ optional, default: null ] The status of this project.
    /// </summary>
    public ProjectStatusReference status { get; set; }

    /// <summary>
    /// [ optional, default: null ] This value will default to the project creator, but can be changed. The member the select should be in charge of time and expense approval.
    /// </summary>
    public MemberReference timeApprover { get; set; }

    /// <summary>
    /// [ optional, default: null ] The type of this project.
    /// </summary>
    public ProjectTypeReference type { get; set; }

    /// <summary>
    /// [ optional, default: null ] The flag indicating to not display the project in portal. 
    /// </summary>
    public bool? doNotDisplayInPortalFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The start date for billing.
    /// </summary>
    public DateTime? billingStartDate { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated cost for time for this project.
    /// </summary>
    public double? estimatedTimeCost { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated cost for expenses for this project.
    /// </summary>
    public double? estimatedExpenseCost { get; set; }

    /// <summary>
    /// [ optional, default: null ] The estimated cost for products for this project.
    /// </summary>
    public double? estimatedProductCost { get; set; }

    /// <summary>
    /// [ optional, default: null ] The tax code used for expenses, products, and recurring products transactions in company currency.
    /// </summary>
    public TaxCodeReference taxCode { get; set; }

    /// <summary>
    /// [ optional, default: null ] The value of custom field.
    /// </summary>
    [XmlArrayItem("customField")]
    public List<CustomFieldValue> customFields { get; set; }
}
