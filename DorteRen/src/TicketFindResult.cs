using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Result of a ticket search.
    /// </summary>
    public class TicketFindResult
    {
        /// <summary>
        /// Defines the id of the ticket
        /// </summary>
        public Int32            Id {get;set;}
        /// <summary>
        /// Defines the company name of the ticket
        /// </summary>
        public String       CompanyName  {get;set;}
        /// <summary>
        /// Defines the company of the ticket
        /// </summary>
        public Int32?           CompanyId {get;set;}
        /// <summary>
        /// Defines the contact of the ticket
        /// </summary>
        public Int32?           ContactId {get;set;}
        /// <summary>
        /// Defines the name of the contact of the ticket
        /// </summary>
        public String       ContactName {get;set;}
        /// <summary>
        /// Defines the first line of the site address
        /// </summary>
        public String       AddressLine1  {get;set;}
        /// <summary>
        /// Defines the second line of the site address
        /// </summary>
        public String       AddressLine2  {get;set;}
        /// <summary>
        /// Defines the city of the site address
        /// </summary>
        public String       City {get;set;}
        /// <summary>
        /// Defines the state identifier of the site address
        /// </summary>
        public String       StateIdentifier {get;set;}
        /// <summary>
        /// Defines the zip of the site address
        /// </summary>
        public String       Zip     {get;set;}
        /// <summary>
        /// Defines the country of the site address
        /// </summary>
        public String       Country {get;set;}
        /// <summary>
        /// Defines the boardname of the ticket
        /// </summary>
        public String       BoardName  {get;set;}
        /// <summary>
        /// Defines the boardid of the ticket
        /// </summary>
        public Int32?           BoardId {get;set;}
        /// <summary>
        /// Defines the status of the ticket
        /// </summary>
        public String       TicketStatus  {get;set;}
        /// <summary>
        /// Defines the status name of the ticket
        /// </summary>
        public String       StatusName {get;set;}
        /// <summary>
        /// Defines whether or not the ticket is closed
        /// </summary>
        public Boolean?          ClosedFlag {get;set;}
        /// <summary>
        /// Defines the type of the ticket
        /// </summary>
        public String       Type     {get;set;}
        /// <summary>
        /// Defines the SubType of the ticket.
        /// </summary>
        public String       SubType  {get;set;}
        /// <summary>
        /// Defines the SubTypeItem of the ticket.
        /// </summary>
        public String       SubTypeItem  {get;set;}
        /// <summary>
        /// Defines the Priority of the ticket.
        /// </summary>
        public String       Priority  {get;set;}
        /// <summary>
        /// Defines the Location of the ticket.
        /// </summary>
        public String       Location  {get;set;}
        /// <summary>
        /// Defines the Source of the ticket.
        /// </summary>
        public String       Source  {get;set;}
        /// <summary>
        /// Defines the Summary of the ticket.
        /// </summary>
        public String       Summary  {get;set;}
        /// <summary>
        /// Defines the EnteredDate of the ticket.
        /// </summary>
        public DateTime?    EnteredDateUTC {get;set;}
        /// <summary>
        /// Defines the LastUpdatedDate of the ticket.
        /// </summary>
        public DateTime?    LastUpdatedUTC {get;set;}
        /// <summary>
        /// Defines the Resources of the ticket.
        /// </summary>
        public String       Resources   {get;set;}
        /// <summary>
        /// Defines the RequiredDate of the ticket.
        /// </summary>
        public DateTime?    RequiredDateUTC {get;set;}
        /// <summary>
        /// Defines the ClosedDate of the ticket.
        /// </summary>
        public DateTime?    ClosedDateUTC {get;set;}
        /// <summary>
        /// Defines the SiteName of the ticket.
        /// </summary>
        public String       SiteName   {get;set;}
        /// <summary>
        /// Defines the BudgetHours of the ticket.
        /// </summary>
        public Decimal?          BudgetHours {get;set;}
        /// <summary>
        /// Defines the ActualHours of the ticket.
        /// </summary>
        public Decimal?          ActualHours {get;set;}
        /// <summary>
        /// Defines the Approved status of the ticket.
        /// </summary>
        public Boolean?          Approved {get;set;}
        /// <summary>
        /// Defines the person the ticket was closed by.
        /// </summary>
        public String       ClosedBy   {get;set;}
        /// <summary>
        /// Defines the ResolveMins of the ticket.
        /// </summary>
        public Int32?           ResolveMins {get;set;}
        /// <summary>
        /// Defines the ResPlanMins of the ticket.
        /// </summary>
        public Int32?           ResPlanMins {get;set;}
        /// <summary>
        /// Defines the RespondMins of the ticket.
        /// </summary>
        public Int32?           RespondMins {get;set;}
        /// <summary>
        /// Defines the person the ticket was updated by.
        /// </summary>
        public String       UpdatedBy  {get;set;}
        /// <summary>
        /// Defines the RecordType of the ticket.
        /// </summary>
        public String       RecordType   {get;set;}
        /// <summary>
        /// Defines the TeamId of the ticket.
        /// </summary>
        public Int32?           TeamId {get;set;}
        /// <summary>
        /// Defines the agreementid of the ticket.
        /// </summary>
        public Int32?           AgreementId {get;set;}
        /// <summary>
        /// Defines the severity of the ticket.
        /// </summary>
        public String       Severity   {get;set;}
        /// <summary>
        /// Defines the impact of the ticket.
        /// </summary>
        public String       Impact   {get;set;}
        /// <summary>
        /// Defines the resolution date of the ticket.
        /// </summary>
        public DateTime?    DateResolvedUTC {get;set;}
        /// <summary>
        /// Defines the resplan date of the ticket.
        /// </summary>
        public DateTime?    DateResplanUTC {get;set;}
        /// <summary>
        /// Defines the responded date of the ticket.
        /// </summary>
        public DateTime?    DateRespondedUTC {get;set;}
        /// <summary>
        /// Defines the email address of the contact of the ticket.
        /// </summary>
        public String       ContactEmailAddress   {get;set;}
        /// <summary>
        /// Defines the phone number of the contact of the ticket.
        /// </summary>
        public String       ContactPhoneNumber   {get;set;}
        /// <summary>
        /// Defines whether or not the ticket is in SLA.
        /// </summary>
        public Boolean?          IsInSla {get;set;}
        /// <summary>
        /// Defines the StatusId of the ticket.
        /// </summary>
        public Int32?           StatusId {get;set;}
    }

    /// <summary>
    /// Object Knowledge base from velriren.
    /// </summary>
    public class KnowledgeBaseResult : TicketBase
    {
        /// <summary>
        /// Defines the id of the ticket.
        /// </summary>
        public Int32?           TicketId {get;set;}
        /// <summary>
        /// Defines the company name of the ticket.
        /// </summary>
        public String       CompanyName  {get;set;}
        /// <summary>
        /// Defines the contact name of the ticket.
        /// </summary>
        public String       ContactName  {get;set;}
        /// <summary>
        /// Defines the first line of the site address.
        /// </summary>
        public String       AddressLine1  {get;set;}
        /// <summary>
        /// Defines the second line of the site address.
        /// </summary>
        public String       AddressLine2  {get;set;}
        /// <summary>
        /// Defines the city of the site address.
        /// </summary>
        public String       City {get;set;}
        /// <summary>
        /// Defines the state identifier of the site address.
        /// </summary>
        public String       StateIdentifier {get;set;}
        /// <summary>
        /// Defines the zip of the site address.
        /// </summary>
        public String       Zip {get;set;}
        /// <summary>
        /// Defines the country of the site address.
        /// </summary>
        public String       Country {get;set;}
        /// <summary>
        /// Defines the name of the board.
        /// </summary>
        public String       Board   {get;set;}
        /// <summary>
        ///  Defines the status of the ticket.
        /// </summary>
        public String       TicketStatus  {get;set;}
        /// <summary>
        /// Defines the status name of the ticket.
        /// </summary>
        public String       StatusName {get;set;}
        /// <summary>
        /// Defines the closed flag of the ticket.
        /// </summary>
        public Boolean       ClosedFlag {get;set;}
        /// <summary>
        /// Defines the type of the ticket.
        /// </summary>
        public String       Type {get;set;}
        /// <summary>
        /// Defines the service type of the ticket.
        /// </summary>
        public String       ServiceType {get;set;}
        /// <summary>
        /// Defines the service subtype of the ticket.
        /// </summary>
        public String       ServiceSubType {get;set;}
        /// <summary>
        /// Defines the service subtype item of the ticket.
        /// </summary>
        public String       ServiceItem {get;set;}
        /// <summary>
        /// Defines the priority of the ticket.
        /// </summary>
        public String       Priority {get;set;}
        /// <summary>
        /// Defines the location of the ticket.
        /// </summary>
        public String       Location {get;set;}
        /// <summary>
        /// Defines the source of the ticket.
        /// </summary>
        public String       Source {get;set;}
        /// <summary>
        /// Defines the summary of the ticket.
        /// </summary>
        public String       Summary {get;set;}
        /// <summary>
        /// Defines the detail description of the ticket.
        /// </summary>
        public String       DetailDescription {get;set;}
        /// <summary>
        /// Defines the internal description of the ticket.
        /// </summary>
        public String       InternalDescription {get;set;}
        /// <summary>
        /// Defines the resolution description of the ticket.
        /// </summary>
        public String       ResolutionDescription {get;set;}
        /// <summary>
        /// Defines the time the ticket was entered.
        /// </summary>
        public DateTime?     EnteredDate {get;set;}
        /// <summary>
        /// Defines the last time the ticket was updated.
        /// </summary>
        public DateTime?     LastUpdated {get;set;}
        /// <summary>
        /// Defines the date the ticket is required.
        /// </summary>
        public DateTime?     RequiredDate {get;set;}
        /// <summary>
        /// Defines the date the ticket was closed.
        /// </summary>
        public DateTime?     ClosedDate {get;set;}
        /// <summary>
        /// Defines the site name of the ticket.
        /// </summary>
        public String       SiteName  {get;set;}
        /// <summary>
        /// Defines the budget hours of the ticket.
        /// </summary>
        public Decimal?     BudgetHours {get;set;}
        /// <summary>
        /// Defines the acutal hours spent on the ticekt.
        /// </summary>
        public Decimal?     ActualHours {get;set;}
        /// <summary>
        /// Defines weather the ticket is approved or not.
        /// </summary>
        public Boolean       Approved {get;set;}
        /// <summary>
        /// Defines the id of the board the ticket is on.
        /// </summary>
        public Int32?           BoardId {get;set;}
        /// <summary>
        /// Defines the person who closed the ticket.
        /// </summary>
        public String       ClosedBy  {get;set;}
        /// <summary>
        /// Defines the id of the company the ticket is associated with.s
        /// </summary>
        public Int32?           CompanyId {get;set;}
        /// <summary>
        /// Defines the id of the contact the ticket is associated with.
        /// </summary>
        public Int32?           ContactId {get;set;}
        /// <summary>
        /// Defines the person who last updated the ticket.
        /// </summary>
        public String       UpdatedBy  {get;set;}
        /// <summary>
        /// Defines whether or not the ticket is an emergency ticket.
        /// </summary>
        public Boolean       EmergencyFlag {get;set;}
        /// <summary>
        /// Defines the user who entered the ticket.
        /// </summary>
        public String       EnteredBy  {get;set;}
        /// <summary>
        /// Defines the record type of the ticket.
        /// </summary>
        public String       RecordType   {get;set;}

    }

    /// <summary>
    /// Product item on a ticket.
    /// </summary>
	public class TicketProduct

        : ProductItem

        
	{
        /// <summary>
        /// Defines the Id of the product item.
        /// </summary>
        public Int32                      Id {get;set;}

        /// <summary>
        /// Defines if the item is a dropship order.
        /// </summary>
        public Boolean?                   Dropship {get;set;}

        /// <summary>
        /// Defines if the item is a special order.
        /// </summary>
        public Boolean?                   SpecialOrder {get;set;}

        /// <summary>
        /// Defines the forecast product of the item.
        /// </summary>
        public Int32?                    ForecastDetailId {get;set;}

        /// <summary>
        /// Defines the ticket the item is on.
        /// </summary>
        public Int32?                    TicketId {get;set;}

        /// <summary>
        /// Defines the project the item is on.
        /// </summary>
        public Int32?                    ProjectId {get;set;}

        /// <summary>
        /// Defines the invoice the item is on.
        /// </summary>
        public Int32?                    InvoiceId {get;set;}

        /// <summary>
        /// Defines the sales order the item is on.
        /// </summary>
        public Int32?                    SalesOrderId {get;set;}

        /// <summary>
        /// Defines the if the item has been invoiced or not.
        /// </summary>
        public Boolean?                  Invoice {get;set;}

        /// <summary>
        /// Defines if the item is taxable or not.
        /// </summary>
        public Boolean?                  Taxable {get;set;}

        /// <summary>
        /// Defines if the item is billable or not.
        /// </summary>
        public Boolean?                  Billable {get;set;}

        /// <summary>
        /// Defines the price of an uninvoiced item.
        /// </summary>
        public Decimal?                  Price {get;set;}

        /// <summary>
        /// Defines the cost of an uninvoiced item.
        /// </summary>
        public Decimal?                  Cost {get;set;}

        /// <summary>
        /// Defines the quantity of an uninvoiced item.
        /// </summary>
        public Decimal?                  Quantity {get;set;}
        
        /// <summary>
        /// Defines the quantity cancelled of an uninvoiced item.
        /// </summary>
        public Decimal                   QuantityCancelled {get;set;}

        /// <summary>
        /// Defines the id of the catalog item.
        /// </summary>
        public Int32?                    ItemId {get;set;}

        /// <summary>
        /// Defines the description of the catalog item.
        /// </summary>
        public String                Description {get;set;}

        /// <summary>
        /// Defines the shortened descriptin of the catalog item.
        /// </summary>
        public String                ShortDescription {get;set;}

        /// <summary>
        /// Defines the opportunity the item is on.
        /// </summary>
        public Int32?                    OpportunityId {get;set;}

        /// <summary>
        /// Defines the warehouse of the item.
        /// </summary>
        public String                  Warehouse {get;set;}

        /// <summary>
        /// Defines the bin the item is contained in.
        /// </summary>
        public String                  Bin { get; set; }

        /// <summary>
        /// Defines the quote number of the item.
        /// </summary>
        public String                  QuoteNumber { get; set; }

        /// <summary>
        /// Defines the name of the quote.
        /// </summary>
        public String                  QuoteName { get; set; }

        /// <summary>
        /// Defines the location id.
        /// </summary>
        public Int32?                  LocationId { get; set; }

        /// <summary>
        /// Defines the Business Id.
        /// </summary>
        public Int32?                  BusinessUnitId { get; set; }

        /// <summary>
        /// Defines whether the item is a phase product.
        /// </summary>
        public Boolean?                IsPhaseProduct { get; set; }

        /// <summary>
        /// Defines the sequence number.
        /// </summary>
        public Decimal?                SequenceNumber { get; set; }

        /// <summary>
        /// If the item is a Bundle, these are the Components
        /// </summary>
        public List<Component> BundleComponents { get; set; }
	}
}
