using System.Collections.Generic;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Plain data record for XmlSerializer; Customers and Suppliers are null after the
    /// parameterless constructor.
    /// </summary>
    [System.Serializable]
    public class Department : BaseObject
    {
        public int? Reference { get; set; }

        public string Name { get; set; }

        public int? Number { get; set; }

        [XmlArrayItem("AccountReference")]
        public List<string> Customers { get; set; }

        [XmlArrayItem("AccountReference")]
        public List<string> Suppliers { get; set; }


        public Department()
        {
            // Required by XML Serialization
        }

        public Department(int number, string name, int reference)
        {
            Number = number;
            Name = name;
            Reference = reference;
            Customers = new List<string>();
            Suppliers = new List<string>();
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeX by naming convention; an empty list is left out of
        /// the XML, as is a null list.
        /// </summary>
        public bool ShouldSerializeCustomers()
        {
            return Customers != null && Customers.Count > 0;
        }

        public bool ShouldSerializeSuppliers()
        {
            return Suppliers != null && Suppliers.Count > 0;
        }
    }
}
