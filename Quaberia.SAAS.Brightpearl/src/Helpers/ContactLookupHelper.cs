namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Contact ids with a search by primaryEmail.
    /// </summary>
    public class ContactLookupHelper : BaseSearchLookupHelper<Contact>
    {
        private ContactTypeEnum _contactType;

        public ContactLookupHelper(BrightpearlApiClient client, ContactTypeEnum contactType) : base(client)
        {
            _contactType = contactType;
        }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.contact;
        }

        protected override string GetResource()
        {
            return "contact";
        }

        protected override string GetIdField()
        {
            return "contactId";
        }

        protected override List<SearchParameter> GetSearchParameters(Contact record)
        {
            var parameters = new List<SearchParameter>();

            if (record.communication?.emails?.PRI?.email != null)
            {
                parameters.Add(new SearchParameter("primaryEmail", record.communication?.emails?.PRI?.email));
            }

            // The contact type narrows the search, so a customer and a supplier may share an email.
            if (parameters.Count > 0 && _contactType == ContactTypeEnum.Customers)
            {
                parameters.Add(new SearchParameter("isCustomer", "true"));
            }
            else if (parameters.Count > 0 && _contactType == ContactTypeEnum.Suppliers)
            {
                parameters.Add(new SearchParameter("isSupplier", "true"));
            }
            else if (parameters.Count > 0 && _contactType == ContactTypeEnum.Staff)
            {
                parameters.Add(new SearchParameter("isStaff", "true"));
            }

            return parameters;
        }
    }
}
