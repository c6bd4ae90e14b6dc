/*
 * Holds one document search hit with its file details and a set of nullable ids linking it to
 * other records; no logic is present.
 */
using System;

namespace DorteRen
{
    public class DocumentFindResult
    {
        public Int32        Id {get;set;}
        public Int32?       DocumentRelationshipId  {get;set;}
        public String       Title{get;set;}
        public String       FileName {get;set;}
        public String       ServerFileName {get;set;}
        public String       Path{get;set;}
        /// <summary>
        /// The three Boolean flags are non-nullable, so an unset flag reads false and cannot be
        /// told apart from an explicit false.
        /// </summary>
        public Boolean      IsPublic {get;set;}
        public Boolean      IsLink {get;set;}
        public Boolean      IsTemplate {get;set;}
        public DateTime     LastUpdated{get;set;}
        public String       UpdatedBy {get;set;}
        /// <summary>
        /// Every linked-record id from here down is nullable, and nothing here limits how many of
        /// them may be set at once.
        /// </summary>
        public Int32?        AgreementId {get;set;}
        public Int32?        CompanyId {get;set;}
        public Int32?        ContactId {get;set;}
        public Int32?        ConfigurationId {get;set;}
        public Int32?        ProjectId {get;set;}
        public Int32?        OpportunityId { get; set; }
        public Int32?        TicketId { get; set; }
        public Int32?        ServiceTemplateId { get; set; }
        public Int32?        ExpenseEntryId { get; set; }
        public Int32?       PurchaseOrderId { get; set; }
        public Int32?       SalesOrderId { get; set; }
        public Int32?       RmaId { get; set; }
    }
}
