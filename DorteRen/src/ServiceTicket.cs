using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties belonging to a Ticket.
    /// </summary>
    public class ServiceTicket : TicketBase
    {
        /// <summary>
        /// Unique identifier of the company.
        /// </summary>
        public string CompanyIdentifier { get; set; }

        /// <summary>
        /// Unique identifier of the ticket in the database.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Timestamp of when the ticket was required.
        /// DateReq is always set to local time of the Unified server.
        /// Should be consumed via DateReqUtc field.
        /// </summary>
        [Obsolete("Use DateReqUtc member going forward. Final date of this member will be 2017-12-31.", false)]
        public DateTime DateReq { get; set; }

        /// <summary>
        /// Timestamp of when the ticket was required.
        /// All time data will be in UTC time zone.
        /// </summary>
        public DateTime DateReqUtc { get; set; }

        /// <summary>
        /// Sub billing amount of the ticket.
        /// </summary>
        public decimal SubBillingAmount { get; set; }

        /// <summary>
        /// Timestamp of when the subcontractor accepted the ticket.
        /// SubDateAccepted is set to local time of the Unified server.
        /// Should be consumed via SubDateAcceptedUtc field.
        /// </summary>
        [Obsolete("Use SubDateAcceptedUtc member going forward. Final date of this member will be 2017-12-31.", false)]
        public DateTime SubDateAccepted { get; set; }

        /// <summary>
        /// Timestamp of when the subcontractor accepted the ticket.
        /// All time data will be in UTC time zone.
        /// </summary>
        public DateTime SubDateAcceptedUtc { get; set; }

        /// <summary>
        /// Indicates whether the customer has updated the ticket from the portal.
        /// TRUE - If the customer has updated the ticket.
        /// FALSE - Otherwise.
        /// </summary>
        public bool CustomerUpdatedFlag { get; set; }

        /// <summary>
        /// The complete phone number of the contact.
        /// </summary>
        public string ContactPhoneNumber { get; set; }

        /// <summary>
        /// The extention associated with the contact's phone number.
        /// </summary>
        public string ContactPhoneExtension { get; set; }

        /// <summary>
        /// The email address associated with the service ticket's contact.
        /// </summary>
        public string ContactEmailAddress { get; set; }

        /// <summary>
        /// An identifier pointing to an opportunity that may be associated with the 
        /// service ticket.
        /// </summary>        
        public int? OpportunityId { get; set; }

        /// <summary>
        /// An identifier pointing to an agreement that may be associated with the 
        /// service ticket.
        /// </summary>  
        public int? AgreementId { get; set; }

        /// <summary>
        /// An identifier pointing to a service team that may be associated with the 
        /// service ticket. 
        /// </summary>  
        public int? ServiceTeamId { get; set; }

        /// <summary>
        /// The severity associated with the service ticket.
        /// </summary>  
        public string Severity { get; set; }

        /// <summary>
        /// The impact associated with the service ticket.
        /// </summary>  
        public string Impact { get; set; }

        /// <summary>
        /// The timestamp of when the ticket was resolved.
        /// </summary>
        public DateTime? DateResolvedUTC { get; set; }

        /// <summary>
        /// The timestamp of when the ticket is expected to be resolved, based upon its priority and SLA. 
        /// </summary>
        public DateTime? DateResplanUTC { get; set; }      

        /// <summary>
        /// The timestamp of when the ticket was first responded to, according to the SLA. 
        /// </summary>
        public DateTime? DateRespondedUTC { get; set; }

        /// <summary>
        /// Indicates the amount of time in minutes after a ticket is entered by which the ticket needs to
        /// be resolved to meet the stated SLA.
        /// </summary>
        public int? ResolveMinutes { get; set; }

        /// <summary>
        /// Represents the ResolutionPlan field as a numeric count of minutes based upon values in the BoardID 
        /// object. 
        /// </summary>
        public int? ResPlanMinutes { get; set; }       

        /// <summary>
        /// Indicates the amount of time in minutes after a ticket is entered by which the ticket needs to be 
        /// initially responded to (either by entering a new time entry or detail note) to meet the stated SLA.
        /// </summary>
        public int? RespondMinutes { get; set; }

        /// <summary>
        /// Used when the webservice is being used to create a new ticket to attempt to automatically associate the new ticket to 
        /// a known contact within the system by the passed in email address.
        /// </summary>
        public string NewTicketContactEmailLookup { get; set; }

        /// <summary>
        /// An optional field that would be populated with an identifier coming from an external system (ERP or other) 
        /// that is placed on the ticket record.
        /// </summary>
        public string ExternalXRef { get; set; }

        /// <summary>
        /// The billing method the subcontractor is expected to follow after he completes the ticket.
        /// </summary>
        public SrBillingMethod SubBillingMethod { get; set; }
        
        /// <summary>
        /// Indicates whether the notification processing system shall process notifications for this ticket or not.
        /// </summary>
        public bool ProcessNotifications { get; set; }

        /// <summary>
        /// List of configured devices affiliated with this ticket.
        /// </summary>
        public List<TicketConfiguration> Configurations { get; set; }

        /// <summary>
        /// List of detail notes for this ticket.
        /// </summary>
        public List<TicketNote> DetailNotes { get; set; }
        
        /// <summary>
        /// List of internal analysis notes for this ticket.
        /// </summary>
        public List<TicketNote> InternalAnalysisNotes { get; set; }
        
        /// <summary>
        /// List of resolutions for this ticket.
        /// </summary>
        public List<TicketNote> ResolutionNotes { get; set; }
        
        /// <summary>
        /// List of tasks for this ticket.
        /// </summary>
        public List<TicketTask> TaskItems { get; set; }
        
        /// <summary>
        /// List of documents linked to this ticket.
        /// </summary>
        public List<DocumentInfo> Documents { get; set; }
        
        /// <summary>
        /// Set this flag to false to process the autoresponder of the board this ticket. Otherwise, set this flag to true.
        /// After every change an email notification is sent to the contact associated with this ticket.
        /// </summary>
        public bool SkipCallback { get; set; }
        
        /// <summary>
        /// The portal type through which the ticket was entered. Values can be set to 1, 2 and 3.
        /// </summary>        
        public int PortalTypeId { get; set; }      

        /// <summary>
        /// Number of the PO that this ticket refers to. Default value is 0. 
        /// This member will be read-only from 2016 onwards as a part of EOL.
        /// </summary>
        public string PoNumber { get; set; }

        /// <summary>
        /// Indiactes whether the service ticket is in SLA or not.
        /// TRUE - If the ticket is Within SLA.
        /// FALSE - If the ticket has breached the Agreed SLA.
        /// </summary>
        public bool? IsInSla { get; set; }

        /// <summary>
        /// The ticket number displayed in the spreadsheet view in the Unified Dashboard.
        /// This identifier is unique for each ticket in the system; however, it is the 
        /// same number you will find in the UI. Therefore, the id and TicketId fields 
        /// will not match for a given service ticket.
        /// </summary>
        public int? TicketId { get; set; }
       
        /// <summary>
        /// Name of the company.
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Name of the contact.
        /// </summary>
        [Obsolete("Use ContactId and Contact.FullName fields going forward. Final date of this member will be 2017-12-31.", false)]
        public string ContactName { get; set; }    

        /// <summary>
        /// First line of the street address.
        /// </summary>
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Second line of the street address.
        /// </summary>
        public string AddressLine2 { get; set; }

        /// <summary>
        /// City.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// State.
        /// </summary>
        public string StateIdentifier { get; set; }

        /// <summary>
        /// ZIP/Postal code.
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// Country.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// The name of the board to which this ticket is assigned.
        /// </summary>
        public string Board { get; set; }

        /// <summary>
        /// The status of this ticket.
        /// </summary>
        public string TicketStatus { get; set; }

        /// <summary>
        /// The status of this ticket.
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        /// TRUE - Indicates the ticket is closed.
        /// FALSE - Indicates the ticket is not closed.
        /// </summary>
        public bool ClosedFlag { get; set; }

        /// <summary>
        /// The type of this ticket.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The service type of this ticket.
        /// </summary>
        public string ServiceType { get; set; }

        /// <summary>
        /// The service sub-type of this ticket.
        /// </summary>
        public string ServiceSubType { get; set; }

        /// <summary>
        /// The service item of this ticket.
        /// </summary>
        public string ServiceItem { get; set; }

        /// <summary>
        /// The priority of this ticket.
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// The location of this ticket.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// The source of this ticket.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Summary of the issues involved in the ticket.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// Detailed description of this ticket.
        /// </summary>
        public string DetailDescription { get; set; }

        /// <summary>
        /// The names of users who ought to be aware of this service ticket.
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Description of the resolution.
        /// </summary>
        public string ResolutionDescription { get; set; }

        /// <summary>
        /// Date this ticket was entered.
        /// </summary>
        public DateTime? EnteredDate { get; set; }

        /// <summary>
        /// Date of the last update of this ticket.
        /// </summary>
        public DateTime? LastUpdated { get; set; }

        /// <summary>
        /// Date when the service ticket is required to be resolved.
        /// </summary>
        public DateTime? RequiredDate { get; set; }

        /// <summary>
        /// Date when the service ticket is closed.
        /// </summary>
        public DateTime? ClosedDate { get; set; }

        /// <summary>
        /// Name of the site associated with the contact who is facing the problem.
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// Number of hours allotted to complte the service ticket.
        /// </summary>
        public decimal? BudgetHours { get; set; }

        /// <summary>
        /// Actual number of hours used to complete the service ticket.
        /// </summary>
        public decimal? ActualHours { get; set; }

        /// <summary>
        /// Indiactes whether the customer approves the ticket for billing or not.
        /// </summary>
        public bool Approved { get; set; }

        /// <summary>
        /// Identifier of the board to which the ticket is assigned.
        /// </summary>
        public int? BoardId { get; set; }

        /// <summary>
        /// Name of the conatct who closed the ticket.
        /// </summary>
        public string ClosedBy { get; set; }

        /// <summary>
        /// Identifier of the company.
        /// </summary>
        public int? CompanyId { get; set; }

        /// <summary>
        /// Identifier of the contact.
        /// </summary>
        public int? ContactId { get; set; }

        /// <summary>
        /// Name of the conatct who last updated the ticket.
        /// </summary>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// TRUE - Indicates the ticket to be an emergency.
        /// FALSE - Otherwise.
        /// </summary>
        public bool EmergencyFlag { get; set; }

        /// <summary>
        /// The name of the conatct who entered the ticket.
        /// </summary>
        public string EnteredBy { get; set; }

        /// <summary>
        /// Type of this record as stored in the service ticket table. Possible values are ServiceTicket and ProjectTicket.
        /// </summary>
        public string RecordType { get; set; }
    }
}
