/*
 * Describes one stock movement row, and a list type that collects such rows under the XML type
 * name ItemMovementHistory. Every ItemMovement column is a string marked FieldQuoted, so
 * FileHelpers encloses each value in quotes. No conversion of dates, quantities or prices happens
 * here, and callers that need numbers or dates must parse the text themselves.
 */
using System;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// Subclassing List&lt;ItemMovement&gt; gives the collection its own XML type name instead of
    /// the generic list naming that XmlSerializer would otherwise use.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType("ItemMovementHistory")]
    public class ItemMovementHistory : System.Collections.Generic.List<ItemMovement> { }

    /// <summary>
    /// FileHelpers maps delimited columns to fields by declaration order, so inserting, removing or
    /// reordering a field shifts every later column.
    /// </summary>
    [Serializable]
    public class ItemMovement : BaseObject
    {
        [FieldQuoted]
        public string Item_code;
        [FieldQuoted]
        public string Item_name;
        [FieldQuoted]
        public string Item_barcode;
        /// <summary>
        /// The timestamp is kept as raw text, so its format is whatever the incoming data supplies.
        /// </summary>
        [FieldQuoted]
        public string Date_timestamp;
        [FieldQuoted]
        public string User;
        [FieldQuoted]
        public string From;
        [FieldQuoted]
        public string To;
        /// <summary>
        /// Quantity is text too, so a value such as 5 stays the string "5" until a caller parses
        /// it.
        /// </summary>
        [FieldQuoted]
        public string Quantity;
        [FieldQuoted]
        public string Comments;
        [FieldQuoted]
        public string Sales_order_number;
        [FieldQuoted]
        public string From_Container;
        [FieldQuoted]
        public string To_Container;
        [FieldQuoted]
        public string History_Id;
        [FieldQuoted]
        public string Site_reference;
        [FieldQuoted]
        public string Buy_Price;
        [FieldQuoted]
        public string Location_type_from;
        [FieldQuoted]
        public string Location_type_to;
        [FieldQuoted]
        public string Manufacturer_item_no;
        [FieldQuoted]
        public string Item_group_name;
        [FieldQuoted]
        public string Attribute_1;
        [FieldQuoted]
        public string Attribute_2;
        [FieldQuoted]
        public string Attribute_3;
        [FieldQuoted]
        public string Attribute_4;
        [FieldQuoted]
        public string Attribute_5;
        [FieldQuoted]
        public string Attribute_6;
        [FieldQuoted]
        public string Attribute_7;
        [FieldQuoted]
        public string Attribute_8;
        [FieldQuoted]
        public string Attribute_9;
        [FieldQuoted]
        public string Attribute_10;
        [FieldQuoted]
        public string Attribute_11;
        [FieldQuoted]
        public string Attribute_12;
        [FieldQuoted]
        public string Attribute_13;
        [FieldQuoted]
        public string Attribute_14;
        [FieldQuoted]
        public string Attribute_15;
        [FieldQuoted]
        public string Register_Reason;
    }
}
