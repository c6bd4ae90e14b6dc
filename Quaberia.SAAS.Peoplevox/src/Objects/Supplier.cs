/*
 * Supplier and supplier-address records mapped to quoted CSV columns by FileHelpers, with a
 * Suppliers list type for XML. The address list is hidden from the supplier's CSV row.
 * PeoplevoxCustomerSupplierHelper sends addresses as a separate CSV under the "Supplier addresses"
 * template, and only after the supplier itself saves. In XML output, the ShouldSerialize methods
 * omit CreditLimit when it is null and the address list when it is null or empty.
 */
using FileHelpers;
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    [System.Xml.Serialization.XmlType("Suppliers")]
    public class Suppliers : System.Collections.Generic.List<Supplier>
    {
        public Suppliers() { }
    }

    [Serializable()]
    public class Supplier : BaseObject
    {
        [FieldQuoted()]
        public string Name;

        /// <summary>
        /// Overwritten with the hyphen-joined match-field key before a supplier is created.
        /// </summary>
        [FieldQuoted()]
        public string Reference;

        [FieldQuoted()]
        public string FirstName;

        [FieldQuoted()]
        public string LastName;

        [FieldQuoted()]
        public string Phone;

        [FieldQuoted()]
        public string Mobile;

        [FieldQuoted()]
        public string Email;

        [FieldQuoted()]
        public string Notes;

        [FieldQuoted()]
        public decimal? CreditLimit;

        /// <summary>
        /// Hidden so the addresses never become a column of the supplier row. They are serialized
        /// on their own instead.
        /// </summary>
        [FieldHidden()]
        [FieldConverter(typeof(PeoplevoxListConverter))]
        public List<SupplierAddress> SupplierAddresses;

        public Supplier()
        {
            // Starts empty rather than null, so the helper's address check is false until entries
            // are added.
            SupplierAddresses = new List<SupplierAddress>();
        }

        /// <summary>
        /// Follows the XmlSerializer ShouldSerialize naming pattern, so a null limit produces no
        /// element.
        /// </summary>
        public bool ShouldSerializeCreditLimit()
        {
            return CreditLimit != null;
        }

        /// <summary>
        /// Omits the address list from XML when it is null or has no entries.
        /// </summary>
        public bool ShouldSerializeSupplierAddresses()
        {
            return SupplierAddresses != null && SupplierAddresses.Count > 0;
        }
    }

    [Serializable()]
    public class SupplierAddress : BaseObject
    {
        [FieldQuoted()]
        public string SupplierReference;

        [FieldQuoted()]
        public string AddressLine1;

        [FieldQuoted()]
        public string AddressLine2;

        [FieldQuoted()]
        public string AddressCity;

        [FieldQuoted()]
        public string AddressRegion;

        [FieldQuoted()]
        public string AddressPostcode;

        [FieldQuoted()]
        public string AddressCountry;

        [FieldQuoted()]
        public string AddressReference;
    }
}
