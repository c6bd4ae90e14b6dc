/*
 * Extends Company with the two Contact objects that the company's contact ids point to, plus the
 * ExternalId, Messages and MatchConditions members used for searching and matching. The Company
 * property links the two shapes: reading it returns this same instance, and writing it copies a
 * plain Company in field by field, which the second constructor uses. The ShouldSerialize methods
 * leave a null contact out of the XML.
 */
using DorteRen;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Interfaces;

namespace Quaberia.VelriRen.Objects
{
    /// <summary>
    /// Detailed Company Info
    /// </summary>
    [Serializable]
    public class CompanyDetail : Company, IVelriRenTruthObject, IVelriRenSearchableObject
    {
        //Only try to include child objects that have IDs associated with them (i.e. objects that require an extra call to fetch data)
        public Contact DefaultBillingContact { get; set; }
        public Contact DefaultContact { get; set; }

        /// <summary>
        /// XmlSerializer finds these methods by name, and a false result drops that element, so a
        /// null contact produces no element at all.
        /// </summary>
        public virtual bool ShouldSerializeDefaultBillingContact() { return DefaultBillingContact != null; }
        public virtual bool ShouldSerializeDefaultContact() { return DefaultContact != null; }

        //We need to explicitly implement Id because of the duplicate declaration from CompanyBase
        int IVelriRenTruthObject.Id
        {
            // Both accessors go to the Id inherited from Company, so the interface Id and the
            // class Id are always the same value.
            get
            {
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }

        [XmlIgnore]
        public Company Company
        {
            get
            {
                // Returns this instance, not a copy, so changes made through it change this
                // object.
                return this;
            }
            set
            {
                // Copies each listed member from value in turn; a null value throws at this first
                // read.
                this.AccountNumber = value.AccountNumber;
                this.Addresses = value.Addresses;
                this.CompanyIdentifier = value.CompanyIdentifier;
                this.CompanyName = value.CompanyName;
                this.DefaultAddress = value.DefaultAddress;
                this.DefaultBillingContactId = value.DefaultBillingContactId;
                this.DefaultContactId = value.DefaultContactId;
                this.FaxNumber = value.FaxNumber;
                this.Id = value.Id;
                this.LastUpdated = value.LastUpdated;
                this.Market = value.Market;
                this.PhoneNumber = value.PhoneNumber;
                this.Status = value.Status;
                this.Territory = value.Territory;
                this.Type = value.Type;
                this.WebSite = value.WebSite;
            }
        }

        public CompanyDetail()
        {
        }

        /// <summary>
        /// The Company setter fills the inherited fields, while both contacts, ExternalId, Messages
        /// and MatchConditions stay null.
        /// </summary>
        public CompanyDetail(Company cwCompany) : this()
        {
            this.Company = cwCompany;
        }

        public string ExternalId { get; set; }
        public List<string> Messages { get; set; }
        public MatchConditions MatchConditions { get; set; }
    }
}
