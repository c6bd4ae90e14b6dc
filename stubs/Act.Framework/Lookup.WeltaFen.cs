// Stand-in for the Act! CRM framework (Act.Framework): the lookup results in the forms that the
// WeltaFen Act! parts use (without sort criteria, and as company and group lookups).
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public partial class Lookup
    {
        public ContactList GetContacts() { return GetContacts(null); }
        public CompanyList GetCompanies() { return GetCompanies(null); }
        public GroupList GetGroups() { return GetGroups(null); }
        public OpportunityList GetOpportunities() { return GetOpportunities(null); }
    }

    /// <summary>The companies a lookup found.</summary>
    public partial class CompanyLookup
    {
        private readonly Lookup _lookup;

        private CompanyLookup(Lookup lookup) { _lookup = lookup; }

        public static implicit operator CompanyLookup(Lookup lookup) { return new CompanyLookup(lookup); }

        public CompanyList GetCompanies() { return _lookup.GetCompanies(null); }
        public CompanyList GetCompanies(SortCriteria[] sortCriteria) { return _lookup.GetCompanies(sortCriteria); }
    }

    /// <summary>The groups a lookup found.</summary>
    public partial class GroupLookup
    {
        private readonly Lookup _lookup;

        private GroupLookup(Lookup lookup) { _lookup = lookup; }

        public static implicit operator GroupLookup(Lookup lookup) { return new GroupLookup(lookup); }

        public GroupList GetGroups(SortCriteria[] sortCriteria) { return _lookup.GetGroups(sortCriteria); }
    }
}
