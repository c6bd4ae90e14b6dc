// Stand-in for the Act! CRM framework (Act.Framework): the company lists without sort criteria that
// the WeltaFen Act! parts ask for.
using Act.Framework.Contacts;

namespace Act.Framework.Companies
{
    public partial class Company
    {
        public ContactList GetContacts() { return GetContacts(null); }
    }

    public partial class CompanyManager
    {
        public CompanyList GetCompanies() { return GetCompanies(null); }
    }
}
