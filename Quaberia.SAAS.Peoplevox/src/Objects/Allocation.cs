/*
 * Describes one allocation row for a sales order line, with every quantity and stock total held as
 * a string. A list type lets a whole set be XML-serialized as one collection. Each field is quoted
 * when FileHelpers writes the record as comma-delimited text, and the XmlElement attributes set
 * the XML element names.
 */
using System;
using System.Collections.Generic;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// Inherits List&lt;Allocation&gt; so XmlSerializer writes the collection under the type name
    /// "Allocations"; it adds no members.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType("Allocations")]
    public class Allocations : List<Allocation>
    {
        // For Serialization
    }

    public class Allocation : BaseObject
    {
        /// <summary>
        /// FileHelpers takes its columns in the order the fields are declared, so moving a field
        /// here moves its column in the delimited output.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SalesOrderNumber")]
        [FieldQuoted]
        public string Sales_order_number;
        [System.Xml.Serialization.XmlElement("ItemCode")]
        [FieldQuoted]
        public string Item_code;
        /// <summary>
        /// Name and Status have no XmlElement attribute, so XmlSerializer uses the field names as
        /// they stand.
        /// </summary>
        [FieldQuoted]
        public string Name;
        [System.Xml.Serialization.XmlElement("QuantityOrdered")]
        [FieldQuoted]
        public string Quantity_ordered;
        [System.Xml.Serialization.XmlElement("QuantityAllocated")]
        [FieldQuoted]
        public string Quantity_allocated;
        [System.Xml.Serialization.XmlElement("QuantityPicked")]
        [FieldQuoted]
        public string Quantity_picked;
        [System.Xml.Serialization.XmlElement("QuantityDespatched")]
        [FieldQuoted]
        public string Quantity_despatched;
        [FieldQuoted]
        public string Status;
        [System.Xml.Serialization.XmlElement("TotalOnHand")]
        [FieldQuoted]
        public string Total_on_hand;
        [System.Xml.Serialization.XmlElement("TotalAllocated")]
        [FieldQuoted]
        public string Total_allocated;
        [System.Xml.Serialization.XmlElement("TotalAvailable")]
        [FieldQuoted]
        public string Total_available;
        [System.Xml.Serialization.XmlElement("SiteReference")]
        [FieldQuoted]
        public string Site_reference;
    }
}
