/*
 * Reads, creates and updates shop customers through the generic REST factory, using the
 * "customers" resource with email as the lookup reference. Add creates the customer with its
 * addresses removed, then uploads each address through AddressFactory once the customer id is
 * known. Get expands each group into a full CustomerGroup and reloads the customer's addresses.
 * GetByFilter can replace each summary with a full Get, and Update merges selected fields, uploads
 * addresses, sends the change and then reloads addresses from the server.
 */
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class CustomerFactory: RestSharpFactory<Customer>
    {
        public CustomerFactory(Site site): base(site) { }

        protected override Customer Add(Customer record)
        {
            // hasAdr is true whenever associations exists, even if its lists are empty; the same
            // flag decides below whether addresses are removed before the request and uploaded
            // after it.
            bool hasAdr = record.associations != null;
            var address = new List<Address>();
            var addressFact = new AddressFactory(Site);
            if (hasAdr)
            {
                if (record.associations.addresses.Count > 0)
                {
                    // Addresses are accepted only when the customer has a positive id or an email,
                    // since the id may later have to be found by email through GetByReference;
                    // otherwise it throws before any request is sent.
                    if ((record.id ?? 0) > 0 || !string.IsNullOrEmpty(record.email)){
                        address = record.associations.addresses;
                    }else {
                        throw new Exception("Unable to add addresses to customer without a valid id or email address");
                    }
                }
                //Get the default group
                if (record.associations.groups.Count > 0)
                {
                    // The loop has no break, so if several groups are marked default the last one
                    // wins: groups 3 and 5 both default give id_default_group 5.
                    foreach (var group in record.associations.groups)
                    {
                        if (group.is_default)
                        {
                            record.id_default_group = group.id;
                        }
                    }
                }
            }
            // Addresses are removed from the record so the customer is created without them; they
            // were saved in the local list above and are uploaded separately once the id is known.
            if (hasAdr)
                record.associations.addresses = null;
            var presta = base.Add(record);
            // The id returned by the server replaces whatever id the record carried.
            record.id = presta.id;
            if (hasAdr)
            {
                var upAddresses = new List<Address>();
                // A null id fails this lifted comparison, so the email lookup runs only for a zero
                // or negative id; a null id also fails the check below, which leaves addresses
                // null and unsent.
                if (record.id <= 0)
                { //Get the id
                    record.id = GetByReference(record.email).id;
                }
                if ((record.id ?? 0) > 0)
                { //double check
                    //Update/Create the addresses
                    foreach (Address a in address)
                    {
                        a.id_customer = record.id;
                        // Each address is tied to the new customer id, and the uploaded result
                        // replaces the original in the returned associations.
                        upAddresses.Add(addressFact.Upload(a, string.Empty, a.postcode));
                    }
                    record.associations.addresses = upAddresses;
                }
            }
            return record;
        }

        /// <summary>
        /// Issues one extra request per group, replacing each group stub by its full record with
        /// english_name taken from its language list, and then replaces addresses with those found
        /// for the customer id.
        /// </summary>
        public override Customer Get(long? id)
        {
            Customer Customer = base.Get(id);
            if (Customer.associations != null)
            {
                var groupFactory = new CustomerGroupFactory(Site);
                if (Customer.associations.groups != null)
                {
                    for (int i = 0; i < Customer.associations.groups.Count; i++)
                    {
                        var group = groupFactory.Get(Customer.associations.groups[i].id);
                        group.english_name = PrestashopHelper.GetEnglishValueFromLanguages(group.name);
                        Customer.associations.groups[i] = group;
                    }
                }
                var address = new AddressFactory(Site);
                Customer.associations.addresses = PrestashopHelper.GetAddressesForCustomer(address, Customer.id);            
            }
            return Customer;
        }

        public override List<Customer> GetAll()
        {
            // Not detailed, so customers come back without expanded groups or addresses.
            return this.GetByFilter(null, false);
        }

        /// <summary>
        /// With detailed set, each item is refetched through Get, and progress is integer
        /// i*100/count after each one: for 4 customers it reports 0, 25, 50, 75 and never 100.
        /// </summary>
        public override List<Customer> GetByFilter(Dictionary<string, string> filter, bool date, bool detailed = false, Quaberia.Core.Interfaces.IProgress progress = null)
        {
            List<Customer> Customers = base.GetByFilter(filter, date);
            if (detailed && Customers != null)
            {
                var count = Customers.Count;
                if (count > 0) {
                    for (int i = 0; i < count; i++) {
                        Customers[i] = Get(Customers[i].id);
                        if (progress != null)
                            progress.Update(Convert.ToInt32(i*100)/count);                
                   }
                }
            }
            return Customers;
        }

        public override string Reference()
        {
            // Email is the field GetByReference matches on, which Add relies on to recover a
            // missing id.
            return "email";
        }

        public override string Resource()
        {
            return "customers";
        }

        /// <summary>
        /// Copies the listed scalar fields through UpdateField, uploads each incoming address under
        /// presta.id, sets groups and the default group, sends the update and returns presta with
        /// addresses reloaded from the server.
        /// </summary>
        protected override Customer Update(Customer record, Customer presta)
        {
            var upAddresses = new List<Address>();
            var addressFact = new AddressFactory(Site);
            presta.active = (int)PrestashopHelper.UpdateField(presta.active, record.active);
            presta.company = (string)PrestashopHelper.UpdateField(presta.company, record.company);
            presta.email = (string)PrestashopHelper.UpdateField(presta.email, record.email);
            presta.firstname = (string)PrestashopHelper.UpdateField(presta.firstname, record.firstname);
            presta.lastname = (string)PrestashopHelper.UpdateField(presta.lastname, record.lastname);
            presta.note = (string)PrestashopHelper.UpdateField(presta.note, record.note);
            presta.website = (string)PrestashopHelper.UpdateField(presta.website, record.website);
            presta.id_shop = (long?)PrestashopHelper.UpdateField(presta.id_shop, record.id_shop);
            if (record.associations != null)
            {
                if (record.associations.addresses.Count > 0)
                {
                    //Update/Create the addresses
                    for (int i = 0; i < record.associations.addresses.Count; i++)
                    {
                        Address a = record.associations.addresses[i];
                        a.id_customer = presta.id;
                        upAddresses.Add(addressFact.Upload(a, string.Empty, a.postcode));
                    }
                    // Existing addresses are dropped from the update body because they were just
                    // uploaded one by one through AddressFactory.
                    presta.associations.addresses = null;
                }
                if (record.associations.groups.Count > 0)
                {
                    presta.associations.groups = (List<CustomerGroup>)PrestashopHelper.UpdateField(presta.associations.groups, record.associations.groups);
                    // Unlike Add, this stops at the first default group, so with groups 3 and 5
                    // both default id_default_group becomes 3.
                    foreach (var group in record.associations.groups)
                    {
                        if (group.is_default)
                        {
                            presta.id_default_group = group.id;
                            break;
                        }
                    }
                   
                }
            }
            RequestUpdate(presta);

            // The value returned by RequestUpdate is not used; presta is returned after its
            // addresses are reloaded, so it holds the uploaded addresses as the server now lists
            // them.
            presta.associations.addresses = PrestashopHelper.GetAddressesForCustomer(addressFact, presta.id);
            return presta;
        }
    }
}
