// Stand-in for the Act! CRM framework (Act.Framework): contacts and their manager, over the
// stand-in database's "contact" records. A contact's primary company is its COMPANYID field; the
// companies, groups and opportunities it belongs to hold its id under their "contacts" link.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using Act.Shared.Collections;

namespace Act.Framework.Contacts
{
    public partial class Contact : MutableEntity, ISupportDataExchangeEntity
    {
        internal Contact(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string FullName { get { return Get<string>("FULLNAME"); } set { Set("FULLNAME", value); } }
        public string Company { get { return Get<string>("COMPANYNAME"); } set { Set("COMPANYNAME", value); } }
        public Guid CompanyID { get { return Get<Guid>("COMPANYID"); } }
        public Guid RecordManagerID { get { return Get<Guid>("RECORDMANAGERID"); } }

        public void SetRecordManager(User user)
        {
            Set("RECORDMANAGERID", user == null ? (object)null : user.ID);
        }

        public bool CanChangeCompanyLink { get { return true; } }

        /// <summary>Links the contact to its company: the company id and name are kept on the contact.</summary>
        public void SetCompanyLink(Company company)
        {
            Set("COMPANYID", company.ID);
            Set("COMPANYNAME", company.Name);
        }

        public void ClearCompanyLink()
        {
            Set("COMPANYID", null);
        }

        /// <summary>Stores the contact; Act! splits the full name into its first, middle and last names.</summary>
        public override void Update()
        {
            string[] names = (FullName ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length > 0)
            {
                Set("FIRSTNAME", names[0]);
                Set("MIDDLENAME", names.Length > 2 ? string.Join(" ", names.Skip(1).Take(names.Length - 2)) : null);
                Set("LASTNAME", names.Length > 1 ? names[names.Length - 1] : null);
            }
            base.Update();
        }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria, object filter)
        {
            return Holders<OpportunityList, Opportunity>("opportunity", "contacts").Sorted(sortCriteria);
        }

        /// <summary>Makes the contact a contact of exactly these opportunities.</summary>
        public void UpdateOpportunities(Guid[] opportunityIds, object options)
        {
            SetHolders("opportunity", "contacts", opportunityIds, true);
        }

        public CompanyList GetCompanies(SortCriteria[] sortCriteria)
        {
            return Framework.Companies.GetCompaniesByStaticContact(this, sortCriteria, null);
        }

        public GroupList GetGroups(SortCriteria[] sortCriteria)
        {
            return Framework.Groups.GetGroupsByStaticContact(this, sortCriteria);
        }
    }

    public partial class ContactList : EntityList<Contact>
    {
    }

    public partial class ContactManager : EntityManager<Contact, ContactList>
    {
        internal ContactManager(ActFramework framework) : base(framework, "contact") { }

        public Contact CreateContact() { return Create(); }

        public void DeleteContact(Contact contact) { Delete(contact); }

        public ContactList GetContacts(SortCriteria[] sortCriteria) { return GetAll(sortCriteria); }

        public ContactList GetContactsByID(SortCriteria[] sortCriteria, Guid[] ids) { return GetByID(sortCriteria, ids); }
    }
}
