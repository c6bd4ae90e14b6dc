/*
 * Exports contacts, optionally adding each one's addresses and the contact persons linked to those
 * addresses. GetParameters adds a contact type filter when a subclass returns one from
 * GetContactType. ProcessRecord runs on each downloaded record after the base processing.
 * Addresses are fetched before contact persons so the full address list can feed the set of
 * address ids queried for persons.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;

using WeltaFen.SageOne.Api;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne
{
    public abstract class SageOneBaseContactExport: SageOneBaseFilterableExport<Contact>
    {
        #region Contact Settings
        #region Export Addresses
        [DisplayName("Export Addresses")]
        [Description("Export all addresses for each customer/supplier.")]
        [Category("Contact Settings")]
        public bool ExportAddresses {get;set;}
        #endregion

        #region Export Contacts
        [DisplayName("Export Contacts")]
        [Description("Export all contacts associated with each address.")]
        [Category("Contact Settings")]
        public bool ExportContactPersons {get;set;}
        #endregion
        #endregion

        public SageOneBaseContactExport(string resource): base(resource)
        {
            this.ExportAddresses = false;
            this.ExportContactPersons = false;
        }

        #region Virtual Methods
        protected virtual ContactTypeIdEnum? GetContactType(){return null;}
        #endregion

        #region Base Override Methods
        protected override NameValueCollection GetParameters()
        {
            var contactType = GetContactType();
            var param = base.GetParameters();
            // A null from GetContactType leaves the query unfiltered by contact type.
            if(contactType.HasValue) param.Add("contact_type_id", contactType.ToString());
            return param;
        }

        protected override string GetResource()
        {
            return "contacts";
        }

        protected override void ProcessRecord(Api.Objects.Contact.Contact record)
        {
            base.ProcessRecord(record);

            // This costs one extra request per contact and replaces whatever addresses came with
            // the downloaded record.
            if(ExportAddresses)
            {
                var param = new NameValueCollection();
                param.Add("attributes", "all");
                param.Add("contact_id", record.id);
                record.addresses = Client.GetAll<Api.Objects.Contact.Address>("addresses", param);
            }

            if(ExportContactPersons)
            {
                // A set, so an address that is both main and delivery and also in the list is
                // queried once. For example, main and delivery sharing id A plus a list of [A, B]
                // gives two requests.
                var addressIds = new HashSet<string>();
                // Starts empty even when no address ids are found, so the output carries an empty
                // list rather than null.
                record.contact_persons = new List<Api.Objects.Contact.ContactPerson>();

                if(record.main_address != null)
                    addressIds.Add(record.main_address.id);

                if(record.delivery_address != null)
                    addressIds.Add(record.delivery_address.id);

                // The full address list is present only if ExportAddresses filled it above or the
                // downloaded record already carried it. Otherwise only the main and delivery
                // addresses are covered.
                if(record.addresses != null)
                    foreach(var address in record.addresses)
                        addressIds.Add(address.id);

                foreach(var addressId in addressIds)
                {
                    var param = new NameValueCollection();
                    param.Add("attributes", "all");
                    param.Add("address_id", addressId);
                    var addressContactPersons = Client.GetAll<Api.Objects.Contact.ContactPerson>("contact_persons", param);
                    record.contact_persons.AddRange(addressContactPersons);
                }
            }
        }
        #endregion
    }
}
