namespace Quaberia.VelriRen.Objects.Rest.Time {
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// A day of time for one member, with scheduled and actual hours held separately.
    /// </summary>
    [RestApiResource("/time/entries")]
    public class DayEntry : BaseVelriRenRestObject {

        /// <summary>
        /// memberId
        /// </summary>
        /// <remarks>The member this time sheet belongs to.</remarks>
        [XmlElement("memberId")]
        public int? memberId { get; set; }

        /// <summary>
        /// date
        /// </summary>
        /// <remarks>The date on the timesheet.</remarks>
        [XmlElement("date")]
        public string date { get; set; }

        /// <summary>
        /// status
        /// </summary>
        /// <remarks>The status of the timeEntry. New/posted</remarks>
        [XmlElement("status")] 
        public string status { get; set; }

        /// <summary>
        /// scheduledHours
        /// </summary>
        /// <remarks>The number of hours scheduled for this time entry.</remarks>
        [XmlElement("scheduledHours")]
        public decimal? scheduledHours { get; set; }

        /// <summary>
        /// scheduledOvertime
        /// </summary>
        /// <remarks>The number of overtime hours scheduled for this time entry.</remarks>
        [XmlElement("scheduledOvertime")]
        public decimal? scheduledOvertime { get; set; }

        /// <summary>
        /// actualHours
        /// </summary>
        /// <remarks>The number of actual hours for this time entry.</remarks>
        [XmlElement("actualHours")]
        public decimal? actualHours { get; set; }

        /// <summary>
        /// actualOvertime
        /// </summary>
        /// <remarks>The number of actual overtime hours for this time entry.</remarks>
        [XmlElement("actualOvertime")]
        public decimal? actualOvertime { get; set; }

        /// <summary>
        /// company
        /// </summary>
        /// <remarks>The company tied to the timesheet.</remarks>
        [XmlElement("company")] 
        public CompanyReference company { get; set; }

        /// <summary>
        /// workType
        /// </summary>
        /// <remarks>The work type tied to the timesheet.</remarks>
        [XmlElement("workType")]
        public WorkModel workType { get; set; }

        /// <summary>
        /// workRole
        /// </summary>
        /// <remarks>The work role tied to the timesheet.</remarks>
        [XmlElement("workRole")]
        public WorkRole workRole { get; set; }

        /// <summary>
        /// notes
        /// </summary>
        /// <remarks>Notes on the time entry.</remarks>
        [XmlElement("notes")]
        public string notes { get; set; }

        /// <summary>
        /// internalNotes
        /// </summary>
        /// <remarks>Internal Notes on the time entry.</remarks>
        [XmlElement("internalNotes")]
        public string internalNotes { get; set; }

        /// <summary>
        /// locationId
        /// </summary>
        /// <remarks>The id of the location this time entry belongs to.</remarks>
        [XmlElement("locationId")]
        public int? locationId { get; set; }

        /// <summary>
        /// businessUnitId
        /// </summary>
        /// <remarks>The id of the business unit this time entry belongs to.</remarks>
        [XmlElement("businessUnitId")]
        public int? businessUnitId { get; set; }

        /// <summary>
        /// product
        /// </summary>
        /// <remarks>The product tied to the timesheet.</remarks>
        [XmlElement("product")]
        public CatalogItemReference product { get; set; }

        /// <summary>
        /// PO
        /// </summary>
        /// <remarks>The purchase order tied to the timesheet.</remarks>
        [XmlElement("po")]
        public PurchaseOrderReference purchaseOrder { get; set; }

        /// <summary>
        /// overrideTicket
        /// </summary>
        /// <remarks>In case a PSA user needs to override the ticket number, new property should be added in the service schema for POST Time Entry
        /// - Description: Override Ticket Number
        /// - Validate Null / Empty
        /// - Allowed Char Length: 150 Characters
        /// - Allowed a-z/A-Z and Special Characters
        /// - This value will be logged in the audit property should be added in the service schema for POST Time Entry
        /// with 'ticket' to 'override ticket' description</remarks>
        [XmlElement("overrideTicket")]
        public string overrideTicket { get; set; }

    }
}
