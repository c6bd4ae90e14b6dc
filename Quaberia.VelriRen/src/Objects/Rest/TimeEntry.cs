namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region TimeEntry

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.TimeEntry.
    /// Object which represents VelriRen REST /time/entries/ API endpoint.
    /// </summary>
    [RestApiResource("time/entries")]
    public class TimeEntry : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
    {
        #region Properties

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public CompanyReference company { get; set; }

        /// <summary>
        /// Gets or sets the chargeToId.
        /// </summary>
        /// <value>The chargeToId.</value>
        public int? chargeToId { get; set; }

        /// <summary>
        /// Gets or sets the chargeToType.
        /// </summary>
        /// <value>The chargeToType.</value>
        public ChargeToTypeEnum? chargeToType { get; set; }

        /// <summary>
        /// Gets or sets the member.
        /// </summary>
        /// <value>The member.</value>
        public MemberReference member { get; set; }

        /// <summary>
        /// Gets or sets the locationId.
        /// </summary>
        /// <value>The locationId.</value>
        public int? locationId { get; set; }

        /// <summary>
        /// Gets or sets the businessUnitId.
        /// </summary>
        /// <value>The businessUnitId.</value>
        public int? businessUnitId { get; set; }

        /// <summary>
        /// Gets or sets the workType.
        /// </summary>
        /// <value>The workType.</value>
        public WorkTypeReference workType { get; set; }

        /// <summary>
        /// Gets or sets the workRole.
        /// </summary>
        /// <value>The workRole.</value>
        public WorkRoleReference workRole { get; set; }

        /// <summary>
        /// Gets or sets the agreement.
        /// </summary>
        /// <value>The agreement.</value>
        public AgreementReference agreement { get; set; }

        /// <summary>
        /// Gets or sets the timeStart.
        /// </summary>
        /// <value>The timeStart.</value>
        public DateTime? timeStart { get; set; }

        /// <summary>
        /// Gets or sets the timeEnd.
        /// </summary>
        /// <value>The timeEnd.</value>
        public DateTime? timeEnd { get; set; }

        /// <summary>
        /// Gets or sets the hoursDeduct.
        /// </summary>
        /// <value>The hoursDeduct.</value>
        public double? hoursDeduct { get; set; }

        /// <summary>
        /// Gets or sets the actualHours.
        /// </summary>
        /// <value>The actualHours.</value>
        public double? actualHours { get; set; }

        /// <summary>
        /// Gets or sets the billableOption.
        /// </summary>
        /// <value>The billableOption.</value>
        public BillableOptionEnum? billableOption { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>The notes.</value>
        public string notes { get; set; }

        /// <summary>
        /// Gets or sets the internalNotes.
        /// </summary>
        /// <value>The internalNotes.</value>
        public string internalNotes { get; set; }

        /// <summary>
        /// Gets or sets the addToDetailDescriptionFlag.
        /// </summary>
        /// <value>The addToDetailDescriptionFlag.</value>
        public bool? addToDetailDescriptionFlag { get; set; }

        /// <summary>
        /// Gets or sets the addToInternalAnalysisFlag.
        /// </summary>
        /// <value>The addToInternalAnalysisFlag.</value>
        public bool? addToInternalAnalysisFlag { get; set; }

        /// <summary>
        /// Gets or sets the addToResolutionFlag.
        /// </summary>
        /// <value>The addToResolutionFlag.</value>
        public bool? addToResolutionFlag { get; set; }

        /// <summary>
        /// Gets or sets the emailResourceFlag.
        /// </summary>
        /// <value>The emailResourceFlag.</value>
        public bool? emailResourceFlag { get; set; }

        /// <summary>
        /// Gets or sets the emailContactFlag.
        /// </summary>
        /// <value>The emailContactFlag.</value>
        public bool? emailContactFlag { get; set; }

        /// <summary>
        /// Gets or sets the emailCcFlag.
        /// </summary>
        /// <value>The emailCcFlag.</value>
        public bool? emailCcFlag { get; set; }

        /// <summary>
        /// Gets or sets the emailCc.
        /// </summary>
        /// <value>The emailCc.</value>
        public string emailCc { get; set; }

        /// <summary>
        /// Gets or sets the hoursBilled.
        /// </summary>
        /// <value>The hoursBilled.</value>
        public double? hoursBilled { get; set; }

        /// <summary>
        /// Gets or sets the invoiceHours.
        /// </summary>
        /// <value>The invoiceHours.</value>
        public double? invoiceHours { get; set; }

        /// <summary>
        /// Gets or sets the enteredBy.
        /// </summary>
        /// <value>The enteredBy.</value>
        public string enteredBy { get; set; }

        /// <summary>
        /// Gets or sets the dateEntered.
        /// </summary>
        /// <value>The dateEntered.</value>
        public DateTime? dateEntered { get; set; }

        /// <summary>
        /// Gets or sets the invoice.
        /// </summary>
        /// <value>The invoice.</value>
        public InvoiceReference invoice { get; set; }

        /// <summary>
        /// Gets or sets the mobileGuid.
        /// </summary>
        /// <value>The mobileGuid.</value>
        public Guid? mobileGuid { get; set; }

        /// <summary>
        /// Gets or sets the hourlyRate.
        /// </summary>
        /// <value>The hourlyRate.</value>
        public double? hourlyRate { get; set; }

        /// <summary>
        /// Gets or sets the overageRate.
        /// </summary>
        /// <value>The overageRate.</value>
        public double? overageRate { get; set; }

        /// <summary>
        /// Gets or sets the agreementHours.
        /// </summary>
        /// <value>The agreementHours.</value>
        public double? agreementHours { get; set; }

        /// <summary>
        /// Gets or sets the agreementAmount.
        /// </summary>
        /// <value>The agreementAmount.</value>
        public double? agreementAmount { get; set; }

        /// <summary>
        /// Gets or sets the timesheet.
        /// </summary>
        /// <value>The timesheet.</value>
        public TimeSheetReference timesheet { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public TimeEntryStatusEnum? status { get; set; }

        /// <summary>
        /// Gets or sets the ticket.
        /// </summary>
        /// <value>The ticket.</value>
        public TicketReference ticket { get; set; }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>The project.</value>
        public ProjectReference project { get; set; }

        /// <summary>
        /// Gets or sets the phase.
        /// </summary>
        /// <value>The phase.</value>
        public ProjectPhaseReference phase { get; set; }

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
