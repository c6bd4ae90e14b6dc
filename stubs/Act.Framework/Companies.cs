// Stand-in for the Act! CRM framework (Act.Framework): companies and their manager, over the
// stand-in database's "company" records. A company holds its contacts under its "contacts" link;
// a division names its parent company in PARENTCOMPANYID.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using Act.Shared.Collections;

namespace Act.Framework.Companies
{
    public partial class Company : MutableEntity, ISupportDataExchangeEntity
    {
        internal Company(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string Name { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
        public Guid RecordManagerID { get { return Get<Guid>("RECORDMANAGERID"); } }
        public Guid ParentID { get { return Get<Guid>("PARENTCOMPANYID"); } }
        public bool HasSubCompanies { get { return Database.Records("company").Any(r => ID.Equals(r["TBL_COMPANY.PARENTCOMPANYID"])); } }

        public void SetRecordManager(User user)
        {
            Set("RECORDMANAGERID", user == null ? (object)null : user.ID);
        }

        public void ClearParent()
        {
            Set("PARENTCOMPANYID", null);
        }

        /// <summary>Makes this company a division of the parent.</summary>
        public void SetParent(Company parent)
        {
            Set("PARENTCOMPANYID", parent == null ? (object)null : parent.ID);
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return Own<ContactList, Contact>("contacts", "contact").Sorted(sortCriteria);
        }

        public ContactList GetStaticContacts(SortCriteria[] sortCriteria)
        {
            return GetContacts(sortCriteria);
        }

        public void SetStaticContacts(ContactList contacts)
        {
            SetOwn("contacts", contacts);
        }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria)
        {
            return Holders<OpportunityList, Opportunity>("opportunity", "companies").Sorted(sortCriteria);
        }

        public OpportunityList GetStaticOpportunities(SortCriteria[] sortCriteria)
        {
            return GetOpportunities(sortCriteria);
        }

        /// <summary>Makes the company a company of exactly these opportunities.</summary>
        public void UpdateOpportunities(Guid[] opportunityIds, object options)
        {
            SetHolders("opportunity", "companies", opportunityIds, true);
        }
    }

    public partial class CompanyList : EntityList<Company>
    {
    }

    public partial class CompanyManager : EntityManager<Company, CompanyList>
    {
        internal CompanyManager(ActFramework framework) : base(framework, "company") { }

        public Company CreateCompany() { return Create(); }

        public void DeleteCompany(Company company) { Delete(company); }

        public CompanyList GetCompanies(SortCriteria[] sortCriteria) { return GetAll(sortCriteria); }

        public CompanyList GetCompaniesByID(SortCriteria[] sortCriteria, Guid[] ids) { return GetByID(sortCriteria, ids); }

        /// <summary>The companies that hold the contact.</summary>
        public CompanyList GetCompaniesByStaticContact(Contact contact, SortCriteria[] sortCriteria, object filter = null)
        {
            return ListOf(Framework.Database.Records(Kind).Where(r => r.Links.ContainsKey("contacts") && r.Links["contacts"].Contains(contact.ID))).Sorted(sortCriteria);
        }

        /// <summary>The divisions of a company.</summary>
        public CompanyList GetSubCompanies(Company company, SortCriteria[] sortCriteria)
        {
            return ListOf(Framework.Database.Records(Kind).Where(r => company.ID.Equals(r["TBL_COMPANY.PARENTCOMPANYID"]))).Sorted(sortCriteria);
        }

        /// <summary>A company can be the parent of another unless it is that company or one of its divisions.</summary>
        public bool IsValidParent(Company parent, Company child)
        {
            Guid id = parent.ID;
            for (int depth = 0; id != Guid.Empty && depth < 100; depth++)
            {
                if (id == child.ID) return false;
                ActRecord record = Framework.Database.Find(Kind, id);
                object parentId = record == null ? null : record["TBL_COMPANY.PARENTCOMPANYID"];
                id = parentId is Guid ? (Guid)parentId : Guid.Empty;
            }
            return true;
        }
    }
}
