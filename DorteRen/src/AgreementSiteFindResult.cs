/*
 * Gives the stored and search-result forms of an agreement site, which have identical members, so
 * either maps onto the other field for field.
 */
using System;

namespace DorteRen
{
    public class AgreementSite
    {
        public Int32           Id {get;set;}
        public Int32?           AgreementId { get; set;}
        public Int32?           CompanyId {get;set;}
        public Int32?           AddressId {get;set;}
        /// <summary>
        /// LastUpdate is non-nullable and reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime       LastUpdate {get;set;}
        public String      UpdatedBy{get;set;}
    }

    public class AgreementSiteFindResult
    {
        public Int32            Id {get;set;}
        public Int32?            AgreementId { get; set;}
        public Int32?            CompanyId  {get;set;}
        public Int32?            AddressId {get;set;}
        public DateTime        LastUpdate { get; set;}
        public String       UpdatedBy{get;set;}
    }
}
