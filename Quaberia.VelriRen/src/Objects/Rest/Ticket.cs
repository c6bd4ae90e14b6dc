namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region Ticket

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.Ticket.
    /// Object which represents VelriRen REST /service/tickets/ API endpoint.
    /// </summary>
    [RestApiResource("service/tickets")]
    public class Ticket : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
    {
        #region Properties

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public string summary { get; set; }

        /// <summary>
        /// Gets or sets the recordType.
        /// </summary>
        /// <value>The recordType.</value>
        public TicketRecordTypeEnum? recordType { get; set; }

        /// <summary>
        /// Gets or sets the board.
        /// </summary>
        /// <value>The board.</value>
        public BaseReference board { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public BaseReference status { get; set; }

        /// <summary>
        /// Gets or sets the workRole.
        /// </summary>
        /// <value>The workRole.</value>
        public WorkRoleReference workRole { get; set; }

        /// <summary>
        /// Gets or sets the workType.
        /// </summary>
        /// <value>The workType.</value>
        public WorkTypeReference workType { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public CompanyReference company { get; set; }

        /// <summary>
        /// Gets or sets the site.
        /// </summary>
        /// <value>The site.</value>
        public SiteReference site { get; set; }

        /// <summary>
        /// Gets or sets the siteName.
        /// </summary>
        /// <value>The siteName.</value>
        public string siteName { get; set; }

        /// <summary>
        /// Gets or sets the addressLine1.
        /// </summary>
        /// <value>The addressLine1.</value>
        public string addressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the addressLine2.
        /// </summary>
        /// <value>The addressLine2.</value>
        public string addressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string city { get; set; }

        /// <summary>
        /// Gets or sets the stateIdentifier.
        /// </summary>
        /// <value>The stateIdentifier.</value>
        public string stateIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>The zip.</value>
        public string zip { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public CountryReference country { get; set; }

        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public ContactReference contact { get; set; }

        /// <summary>
        /// Gets or sets the contactName.
        /// </summary>
        /// <value>The contactName.</value>
        public string contactName { get; set; }

        /// <summary>
        /// Gets or sets the contactPhoneNumber.
        /// </summary>
        /// <value>The contactPhoneNumber.</value>
        public string contactPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the contactPhoneExtension.
        /// </summary>
        /// <value>The contactPhoneExtension.</value>
        public string contactPhoneExtension { get; set; }

        /// <summary>
        /// Gets or sets the contactEmailAddress.
        /// </summary>
        /// <value>The contactEmailAddress.</value>
        public string contactEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public BaseReference type { get; set; }

        /// <summary>
        /// Gets or sets the subType.
        /// </summary>
        /// <value>The subType.</value>
        public BaseReference subType { get; set; }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>The item.</value>
        public BaseReference item { get; set; }

        /// <summary>
        /// Gets or sets the team.
        /// </summary>
        /// <value>The team.</value>
        public BaseReference team { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public MemberReference owner { get; set; }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public BaseReference priority { get; set; }

        /// <summary>
        /// Gets or sets the serviceLocation.
        /// </summary>
        /// <value>The serviceLocation.</value>
        public ServiceLocationReference serviceLocation { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public BaseReference source { get; set; }

        /// <summary>
        /// Gets or sets the requiredDate.
        /// </summary>
        /// <value>The requiredDate.</value>
        public DateTime? requiredDate { get; set; }

        /// <summary>
        /// Gets or sets the budgetHours.
        /// </summary>
        /// <value>The budgetHours.</value>
        public double? budgetHours { get; set; }

        /// <summary>
        /// Gets or sets the opportunity.
        /// </summary>
        /// <value>The opportunity.</value>
        public OpportunityReference opportunity { get; set; }

        /// <summary>
        /// Gets or sets the agreement.
        /// </summary>
        /// <value>The agreement.</value>
        public AgreementReference agreement { get; set; }

        /// <summary>
        /// Gets or sets the severity.
        /// </summary>
        /// <value>The severity.</value>
        public SeverityEnum? severity { get; set; }

        /// <summary>
        /// Gets or sets the impact.
        /// </summary>
        /// <value>The impact.</value>
        public SeverityEnum? impact { get; set; }

        /// <summary>
        /// Gets or sets the externalXRef.
        /// </summary>
        /// <value>The externalXRef.</value>
        public string externalXRef { get; set; }

        /// <summary>
        /// Gets or sets the poNumber.
        /// </summary>
        /// <value>The poNumber.</value>
        public string poNumber { get; set; }

        /// <summary>
        /// Gets or sets the knowledgeBaseCategoryId.
        /// </summary>
        /// <value>The knowledgeBaseCategoryId.</value>
        public int? knowledgeBaseCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the knowledgeBaseSubCategoryId.
        /// </summary>
        /// <value>The knowledgeBaseSubCategoryId.</value>
        public int? knowledgeBaseSubCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the allowAllClientsPortalView.
        /// </summary>
        /// <value>The allowAllClientsPortalView.</value>
        public bool? allowAllClientsPortalView { get; set; }

        /// <summary>
        /// Gets or sets the customerUpdatedFlag.
        /// </summary>
        /// <value>The customerUpdatedFlag.</value>
        public bool? customerUpdatedFlag { get; set; }

        /// <summary>
        /// Gets or sets the automaticEmailContactFlag.
        /// </summary>
        /// <value>The automaticEmailContactFlag.</value>
        public bool? automaticEmailContactFlag { get; set; }

        /// <summary>
        /// Gets or sets the automaticEmailResourceFlag.
        /// </summary>
        /// <value>The automaticEmailResourceFlag.</value>
        public bool? automaticEmailResourceFlag { get; set; }

        /// <summary>
        /// Gets or sets the automaticEmailCcFlag.
        /// </summary>
        /// <value>The automaticEmailCcFlag.</value>
        public bool? automaticEmailCcFlag { get; set; }

        /// <summary>
        /// Gets or sets the automaticEmailCc.
        /// </summary>
        /// <value>The automaticEmailCc.</value>
        public string automaticEmailCc { get; set; }

        /// <summary>
        /// Gets or sets the initialDescription.
        /// </summary>
        /// <value>The initialDescription.</value>
        public string initialDescription { get; set; }

        /// <summary>
        /// Gets or sets the initialInternalAnalysis.
        /// </summary>
        /// <value>The initialInternalAnalysis.</value>
        public string initialInternalAnalysis { get; set; }

        /// <summary>
        /// Gets or sets the initialResolution.
        /// </summary>
        /// <value>The initialResolution.</value>
        public string initialResolution { get; set; }

        /// <summary>
        /// Gets or sets the initialDescriptionFrom.
        /// </summary>
        /// <value>The initialDescriptionFrom.</value>
        public string initialDescriptionFrom { get; set; }

        /// <summary>
        /// Gets or sets the contactEmailLookup.
        /// </summary>
        /// <value>The contactEmailLookup.</value>
        public string contactEmailLookup { get; set; }

        /// <summary>
        /// Gets or sets the processNotifications.
        /// </summary>
        /// <value>The processNotifications.</value>
        public bool? processNotifications { get; set; }

        /// <summary>
        /// Gets or sets the automaticEmailCskipCallbackontactFlag.
        /// </summary>
        /// <value>The automaticEmailCskipCallbackontactFlag.</value>
        public bool? automaticEmailCskipCallbackontactFlag { get; set; }

        /// <summary>
        /// Gets or sets the closedDate.
        /// </summary>
        /// <value>The closedDate.</value>
        public string closedDate { get; set; }

        /// <summary>
        /// Gets or sets the closedBy.
        /// </summary>
        /// <value>The closedBy.</value>
        public string closedBy { get; set; }

        /// <summary>
        /// Gets or sets the closedFlag.
        /// </summary>
        /// <value>The closedFlag.</value>
        public bool? closedFlag { get; set; }

        /// <summary>
        /// Gets or sets the actualHours.
        /// </summary>
        /// <value>The actualHours.</value>
        public double? actualHours { get; set; }

        /// <summary>
        /// Gets or sets the approved.
        /// </summary>
        /// <value>The approved.</value>
        public bool? approved { get; set; }

        /// <summary>
        /// Gets or sets the estimatedExpenseCost.
        /// </summary>
        /// <value>The estimatedExpenseCost.</value>
        public double? estimatedExpenseCost { get; set; }

        /// <summary>
        /// Gets or sets the estimatedExpenseRevenue.
        /// </summary>
        /// <value>The estimatedExpenseRevenue.</value>
        public double? estimatedExpenseRevenue { get; set; }

        /// <summary>
        /// Gets or sets the estimatedProductCost.
        /// </summary>
        /// <value>The estimatedProductCost.</value>
        public double? estimatedProductCost { get; set; }

        /// <summary>
        /// Gets or sets the estimatedProductRevenue.
        /// </summary>
        /// <value>The estimatedProductRevenue.</value>
        public double? estimatedProductRevenue { get; set; }

        /// <summary>
        /// Gets or sets the estimatedTimeCost.
        /// </summary>
        /// <value>The estimatedTimeCost.</value>
        public double? estimatedTimeCost { get; set; }

        /// <summary>
        /// Gets or sets the estimatedTimeRevenue.
        /// </summary>
        /// <value>The estimatedTimeRevenue.</value>
        public double? estimatedTimeRevenue { get; set; }

        /// <summary>
        /// Gets or sets the billingMethod.
        /// </summary>
        /// <value>The billingMethod.</value>
        public BillingMethodEnum? billingMethod { get; set; }

        /// <summary>
        /// Gets or sets the billingAmount.
        /// </summary>
        /// <value>The billingAmount.</value>
        public double? billingAmount { get; set; }

        /// <summary>
        /// Gets or sets the hourlyRate.
        /// </summary>
        /// <value>The hourlyRate.</value>
        public double? hourlyRate { get; set; }

        /// <summary>
        /// Gets or sets the subBillingMethod.
        /// </summary>
        /// <value>The subBillingMethod.</value>
        public BillingMethodEnum? subBillingMethod { get; set; }

        /// <summary>
        /// Gets or sets the subBillingAmount.
        /// </summary>
        /// <value>The subBillingAmount.</value>
        public double? subBillingAmount { get; set; }

        /// <summary>
        /// Gets or sets the subDateAccepted.
        /// </summary>
        /// <value>The subDateAccepted.</value>
        public string subDateAccepted { get; set; }

        /// <summary>
        /// Gets or sets the dateResolved.
        /// </summary>
        /// <value>The dateResolved.</value>
        public string dateResolved { get; set; }

        /// <summary>
        /// Gets or sets the dateResplan.
        /// </summary>
        /// <value>The dateResplan.</value>
        public string dateResplan { get; set; }

        /// <summary>
        /// Gets or sets the dateResponded.
        /// </summary>
        /// <value>The dateResponded.</value>
        public string dateResponded { get; set; }

        /// <summary>
        /// Gets or sets the resolveMinutes.
        /// </summary>
        /// <value>The resolveMinutes.</value>
        public int? resolveMinutes { get; set; }

        /// <summary>
        /// Gets or sets the resPlanMinutes.
        /// </summary>
        /// <value>The resPlanMinutes.</value>
        public int? resPlanMinutes { get; set; }

        /// <summary>
        /// Gets or sets the respondMinutes.
        /// </summary>
        /// <value>The respondMinutes.</value>
        public int? respondMinutes { get; set; }

        /// <summary>
        /// Gets or sets the isInSla.
        /// </summary>
        /// <value>The isInSla.</value>
        public bool? isInSla { get; set; }

        /// <summary>
        /// Gets or sets the knowledgeBaseLinkId.
        /// </summary>
        /// <value>The knowledgeBaseLinkId.</value>
        public int? knowledgeBaseLinkId { get; set; }

        /// <summary>
        /// Gets or sets the resources.
        /// </summary>
        /// <value>The resources.</value>
        public string resources { get; set; }

        /// <summary>
        /// Gets or sets the parentTicketId.
        /// </summary>
        /// <value>The parentTicketId.</value>
        public int? parentTicketId { get; set; }

        /// <summary>
        /// Gets or sets the hasChildTicket.
        /// </summary>
        /// <value>The hasChildTicket.</value>
        public bool? hasChildTicket { get; set; }

        /// <summary>
        /// Gets or sets the hasMergedChildTicketFlag.
        /// </summary>
        /// <value>The hasMergedChildTicketFlag.</value>
        public bool? hasMergedChildTicketFlag { get; set; }

        /// <summary>
        /// Gets or sets the knowledgeBaseLinkType.
        /// </summary>
        /// <value>The knowledgeBaseLinkType.</value>
        public KnowledgeBaseLinkTypeEnum? knowledgeBaseLinkType { get; set; }

        /// <summary>
        /// Gets or sets the billTime.
        /// </summary>
        /// <value>The billTime.</value>
        public BillingTypeEnum? billTime { get; set; }

        /// <summary>
        /// Gets or sets the billExpenses.
        /// </summary>
        /// <value>The billExpenses.</value>
        public BillingTypeEnum? billExpenses { get; set; }

        /// <summary>
        /// Gets or sets the billProducts.
        /// </summary>
        /// <value>The billProducts.</value>
        public BillingTypeEnum? billProducts { get; set; }

        /// <summary>
        /// Gets or sets the predecessorType.
        /// </summary>
        /// <value>The predecessorType.</value>
        public PredecessorTypeEnum? predecessorType { get; set; }

        /// <summary>
        /// Gets or sets the predecessorId.
        /// </summary>
        /// <value>The predecessorId.</value>
        public int? predecessorId { get; set; }

        /// <summary>
        /// Gets or sets the predecessorClosedFlag.
        /// </summary>
        /// <value>The predecessorClosedFlag.</value>
        public bool? predecessorClosedFlag { get; set; }

        /// <summary>
        /// Gets or sets the lagDays.
        /// </summary>
        /// <value>The lagDays.</value>
        public int? lagDays { get; set; }

        /// <summary>
        /// Gets or sets the lagNonworkingDaysFlag.
        /// </summary>
        /// <value>The lagNonworkingDaysFlag.</value>
        public bool? lagNonworkingDaysFlag { get; set; }

        /// <summary>
        /// Gets or sets the estimatedStartDate.
        /// </summary>
        /// <value>The estimatedStartDate.</value>
        public DateTime? estimatedStartDate { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public int? duration { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public SystemLocationReference location { get; set; }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public SystemDepartmentReference department { get; set; }

        /// <summary>
        /// Gets or sets the mobileGuid.
        /// </summary>
        /// <value>The mobileGuid.</value>
        public string mobileGuid { get; set; }

        /// <summary>
        /// Gets or sets the sla.
        /// </summary>
        /// <value>The sla.</value>
        public SlaReference sla { get; set; }

        /// <summary>
        /// Gets or sets the slaStatus.
        /// </summary>
        /// <value>The slaStatus.</value>
        public string slaStatus { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public CurrencyReference currency { get; set; }

        /// <summary>
        /// Gets or sets the mergedParentTicket.
        /// </summary>
        /// <value>The mergedParentTicket.</value>
        public TicketReference mergedParentTicket { get; set; }

        /// <summary>
        /// Gets or sets the integratorTags.
        /// </summary>
        /// <value>The integratorTags.</value>
        [XmlArrayItem("integratorTag")]
        public string[] integratorTags { get; set; }

        /// <summary>
        /// Gets or sets the customFields.
        /// </summary>
        /// <value>The customFields.</value>
        [XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }

        #endregion
    }
    #endregion
}
