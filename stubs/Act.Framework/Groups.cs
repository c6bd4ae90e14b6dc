// Stand-in for the Act! CRM framework (Act.Framework): groups and their manager, over the
// stand-in database's "group" records. A group holds its contacts under its "contacts" link and
// companies under "companies"; a subgroup names its parent in PARENTGROUPID.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using Act.Shared.Collections;

namespace Act.Framework.Groups
{
    public partial class Group : MutableEntity, ISupportDataExchangeEntity
    {
        internal Group(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string Name { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
        public Guid RecordManagerID { get { return Get<Guid>("RECORDMANAGERID"); } }
        public Guid ParentID { get { return Get<Guid>("PARENTGROUPID"); } }
        public bool HasSubGroups { get { return Database.Records("group").Any(r => ID.Equals(r["TBL_GROUP.PARENTGROUPID"])); } }

        public void SetRecordManager(User user)
        {
            Set("RECORDMANAGERID", user == null ? (object)null : user.ID);
        }

        public void SetParent(Group parent)
        {
            Set("PARENTGROUPID", parent == null ? (object)null : parent.ID);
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

        public CompanyList GetCompanies(SortCriteria[] sortCriteria)
        {
            return Own<CompanyList, Company>("companies", "company").Sorted(sortCriteria);
        }

        public void SetCompanies(CompanyList companies)
        {
            SetOwn("companies", companies);
        }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria)
        {
            return Holders<OpportunityList, Opportunity>("opportunity", "groups").Sorted(sortCriteria);
        }

        public OpportunityList GetStaticOpportunities(SortCriteria[] sortCriteria)
        {
            return GetOpportunities(sortCriteria);
        }

        public void UpdateOpportunities(Guid[] opportunityIds, object options)
        {
            SetHolders("opportunity", "groups", opportunityIds, true);
        }
    }

    public partial class GroupList : EntityList<Group>
    {
    }

    public partial class GroupManager : EntityManager<Group, GroupList>
    {
        internal GroupManager(ActFramework framework) : base(framework, "group") { }

        public Group CreateGroup() { return Create(); }

        public void DeleteGroup(Group group) { Delete(group); }

        public GroupList GetGroups(SortCriteria[] sortCriteria) { return GetAll(sortCriteria); }

        public GroupList GetGroupsByID(SortCriteria[] sortCriteria, Guid[] ids) { return GetByID(sortCriteria, ids); }

        public GroupList GetGroupsByStaticContact(Contact contact, SortCriteria[] sortCriteria)
        {
            return ListOf(Framework.Database.Records(Kind).Where(r => r.Links.ContainsKey("contacts") && r.Links["contacts"].Contains(contact.ID))).Sorted(sortCriteria);
        }

        public GroupList GetSubGroups(Group group, SortCriteria[] sortCriteria)
        {
            return ListOf(Framework.Database.Records(Kind).Where(r => group.ID.Equals(r["TBL_GROUP.PARENTGROUPID"]))).Sorted(sortCriteria);
        }
    }
}
