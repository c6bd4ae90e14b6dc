/*
 * Models a customer and its addresses for both comma-delimited files and XML. The credit and
 * wholesaler values are nullable, and each has a ShouldSerialize method, so XmlSerializer leaves
 * them out when they are unset instead of writing a default. The addresses are left out of the
 * flat record and go through PeoplevoxListConverter. The constructor starts them as an empty list,
 * so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using FileHelpers;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [System.Xml.Serialization.XmlType("Customers")]
    public class Customers : List<Customer>
    {
        // For Serialization
    }

    [Serializable]
    public class Customer : BaseObject
    {
        [FieldQuoted]
        public string CustomerType;

        [FieldQuoted]
        public string Name;

        [FieldQuoted]
        public string Reference;

        [FieldQuoted]
        public string FirstName;

        [FieldQuoted]
        public string LastName;

        [FieldQuoted]
        public string Phone;

        [FieldQuoted]
        public string Mobile;

        [FieldQuoted]
        public string Email;

        [FieldQuoted]
        public decimal? CreditLimit;

        [FieldQuoted]
        public bool? CreditStatus;

        [FieldQuoted]
        public bool? Wholesaler;

        /// <summary>
        /// FieldHidden keeps the nested list out of the delimited columns; it is still written to
        /// XML when it holds at least one address.
        /// </summary>
        [FieldHidden]
        [FieldConverter(typeof(PeoplevoxListConverter))]
        public List<CustomerAddress> CustomerAddresses;

        /// <summary>
        /// Returns false for null, so an unset limit writes no element at all rather than an empty
        /// or zero one.
        /// </summary>
        public bool ShouldSerializeCreditLimit()
        { return CreditLimit != null; }
        public bool ShouldSerializeCreditStatus()
        { return CreditStatus != null; }
        public bool ShouldSerializeWholesaler()
        { return Wholesaler != null; }
        public bool ShouldSerializeCustomerAddresses()
        { return CustomerAddresses != null && CustomerAddresses.Count > 0; }

        public Customer()
        {
            CustomerAddresses = new List<CustomerAddress>();
        }
    }

    [Serializable]
    public class CustomerAddress : BaseObject
    {
        [FieldQuoted]
        public string CustomerReference;

        [FieldQuoted]
        public string AddressLine1;

        [FieldQuoted]
        public string AddressLine2;

        [FieldQuoted]
        public string AddressCity;

        [FieldQuoted]
        public string AddressRegion;

        [FieldQuoted]
        public string AddressPostcode;

        [FieldQuoted]
        public string AddressCountry;

        [FieldQuoted]
        public string AddressReference; // Allow the provision of an external unique identifier e.g. NetSuite Address Internal ID
    };
}
