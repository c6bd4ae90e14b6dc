/*
 * Holds item stock rows as text and lets XmlSerializer write them as a list named Items, with one
 * element per Item. Each field declared on Item is a quoted string, from code and barcode through
 * quantities, prices, dimensions and fifteen attribute slots, so no number or date is parsed in
 * this class.
 */
using System.Collections.Generic;
using FileHelpers;
using System;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// Serialises the list under the element name Items, with one Item per row.
    /// </summary>
    [Serializable]
    [XmlType("Items")]
    public class ItemAvailability : List<Item>
    {

    }

    /// <summary>
    /// This has no DelimitedRecord attribute, and no XmlElement names. Fields appear in the XML
    /// exactly as they are named, underscores included.
    /// </summary>
    public class Item:BaseObject
    {
        /// <summary>
        /// XmlSerializer writes fields in declaration order, so moving a field here also moves its
        /// element within each Item.
        /// </summary>
        [FieldQuoted]
        public string Item_code;
        [FieldQuoted]
        public string Name;
        [FieldQuoted]
        public string Barcode;
        /// <summary>
        /// Quantity_on_hand and On_hand are two separate columns. Both are kept as text, and
        /// neither one is derived from the other here.
        /// </summary>
        [FieldQuoted]
        public string Quantity_on_hand;
        [FieldQuoted]
        public string On_hand;
        [FieldQuoted]
        public string Activity;
        [FieldQuoted]
        public string Reason;
        [FieldQuoted]
        public string User;
        /// <summary>
        /// Date_time is kept as raw text, and no date parsing or time zone handling happens in this
        /// class.
        /// </summary>
        [FieldQuoted]
        public string Date_time;
        [FieldQuoted]
        public string Default_economic_order_quantity;
        [FieldQuoted]
        public string Default_lead_time;
        [FieldQuoted]
        public string Default_suppliers_part_number;
        [FieldQuoted]
        public string Has_serial_number;
        [FieldQuoted]
        public string Use_manufacturers_serial_number;
        [FieldQuoted]
        public string Reorder_point;
        [FieldQuoted]
        public string Shelf_life;
        [FieldQuoted]
        public string Default_number_of_items_per_container;
        [FieldQuoted]
        public string Default_number_of_items_per_outercase;
        /// <summary>
        /// Prices stay as strings, so any formatting in the source text, such as decimal
        /// separators, passes into the XML unchanged.
        /// </summary>
        [FieldQuoted]
        public string Buy_price;
        [FieldQuoted]
        public string Wholesale_price;
        [FieldQuoted]
        public string Retail_price;
        [FieldQuoted]
        public string Weight;
        [FieldQuoted]
        public string Height;
        [FieldQuoted]
        public string Width;
        [FieldQuoted]
        public string Depth;
        [FieldQuoted]
        public string Item_type_group;
        [FieldQuoted]
        public string Tags;
        /// <summary>
        /// Allocated, Available and On_order are separate stored values, and Available is not
        /// worked out here from On_hand minus Allocated.
        /// </summary>
        [FieldQuoted]
        public string Allocated;
        [FieldQuoted]
        public string Available;
        [FieldQuoted]
        public string On_order;
        /// <summary>
        /// The fifteen attribute slots are written as elements named Attribute1 to Attribute15, and
        /// XmlSerializer leaves out any slot whose string is null.
        /// </summary>
        [FieldQuoted]
        public string Attribute1;
        [FieldQuoted]
        public string Attribute2;
        [FieldQuoted]
        public string Attribute3;
        [FieldQuoted]
        public string Attribute4;
        [FieldQuoted]
        public string Attribute5;
        [FieldQuoted]
        public string Attribute6;
        [FieldQuoted]
        public string Attribute7;
        [FieldQuoted]
        public string Attribute8;
        [FieldQuoted]
        public string Attribute9;
        [FieldQuoted]
        public string Attribute10;
        [FieldQuoted]
        public string Attribute11;
        [FieldQuoted]
        public string Attribute12;
        [FieldQuoted]
        public string Attribute13;
        [FieldQuoted]
        public string Attribute14;
        [FieldQuoted]
        public string Attribute15;
        /// <summary>
        /// Site_reference is declared last, so it is the last element written in each Item.
        /// </summary>
        [FieldQuoted]
        public string Site_reference;

    }
}
