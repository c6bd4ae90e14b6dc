/*
 * Describes one despatch row that FileHelpers reads from or writes to a comma-separated file, and
 * that can also be written as XML. Each public string field becomes one quoted CSV column, in the
 * order the fields are declared, so the field order is the file's column layout. A related
 * SalesOrder is carried with the row but kept out of the CSV. It appears in XML only once it has a
 * sales order number.
 */
using System;
using System.Xml.Serialization;
using FileHelpers;

// Peoplevox Namespace
namespace Quaberia.SAAS.Peoplevox.Objects
{
    /// <summary>
    /// DelimitedRecord makes FileHelpers split and join records on commas. FieldQuoted on each
    /// field lets a value that contains a comma sit inside quotes without breaking the columns.
    /// </summary>
    [Serializable()]
    [DelimitedRecord(",")]
    public class Despatch : BaseObject
    {
        /// <summary>
        /// Starting with an empty SalesOrder lets callers set its members without a null check.
        /// ShouldSerializeSalesOrder keeps this empty placeholder out of the XML.
        /// </summary>
        public Despatch()
        {
            this.SalesOrder = new SalesOrder();
        }

        //================================== EXISTING METHODS AND PROPERTIES ======================================
        [FieldQuoted]
        public string Salesorder_number;
        [FieldQuoted]
        public string Requested_delivery_date;
        [FieldQuoted]
        public string Despatch_number;
        [FieldQuoted]
        public string Carrier;
        [FieldQuoted]
        public string Service;
        [FieldQuoted]
        public string Despatch_date;
        [FieldQuoted]
        public string Tracking_number;
        [FieldQuoted]
        public string Item_name;
        [FieldQuoted]
        public string No_of_items;
        [FieldQuoted]
        public string Destination_country;
        [FieldQuoted]
        public string Site_reference;
        [FieldQuoted]
        public string Parent;
        [FieldQuoted]
        public string Item_code;
        [FieldQuoted]
        public string Username;
        [FieldQuoted]
        public string Carrier_reference;
        [FieldQuoted]
        public string Service_type_code;
        [FieldQuoted]
        public string Customer_order_reference;
        [FieldQuoted]
        public string Shipping_cost;
        [FieldQuoted]
        public string Email;
        [FieldQuoted]
        public string Contact_name;
        [FieldQuoted]
        public string Total_sale;
        [FieldQuoted]
        public string Discount;

        /// <summary>
        /// Adding or removing a field anywhere in this list shifts every later column. A new column
        /// therefore has to go where the file itself places it.
        /// </summary>
        [FieldQuoted]
        public string Tax_paid;
        [FieldQuoted]
        public string Channel_name;


        [FieldQuoted]
        public string Sales_order_attribute_1;
        [FieldQuoted]
        public string Sales_order_attribute_2;
        [FieldQuoted]
        public string Sales_order_attribute_3;
        [FieldQuoted]
        public string Sales_order_attribute_4;
        [FieldQuoted]
        public string Sales_order_attribute_5;

        [FieldQuoted]
        public string Item_barcode;
        [FieldQuoted]
        public string Item_description;

        [FieldQuoted]
        public string Default_suppliers_part_number;
        [FieldQuoted]
        public string Item_buy_price;
        [FieldQuoted]
        public string Item_wholesale_price;
        [FieldQuoted]
        public string Item_retail_price;
        [FieldQuoted]
        public string Item_weight;
        [FieldQuoted]
        public string Item_height;
        [FieldQuoted]
        public string Item_width;
        [FieldQuoted]
        public string Item_depth;

        [FieldQuoted]
        public string Item_tags;

        [FieldQuoted]
        public string Item_attribute_1;
        [FieldQuoted]
        public string Item_attribute_2;
        [FieldQuoted]
        public string Item_attribute_3;
        [FieldQuoted]
        public string Item_attribute_4;
        [FieldQuoted]
        public string Item_attribute_5;
        [FieldQuoted]
        public string Item_attribute_6;
        [FieldQuoted]
        public string Item_attribute_7;
        [FieldQuoted]
        public string Item_attribute_8;
        [FieldQuoted]
        public string Item_attribute_9;
        [FieldQuoted]
        public string Item_attribute_10;
        [FieldQuoted]
        public string Item_attribute_11;
        [FieldQuoted]
        public string Item_attribute_12;
        [FieldQuoted]
        public string Item_attribute_13;
        [FieldQuoted]
        public string Item_attribute_14;
        [FieldQuoted]
        public string Item_attribute_15;

        [FieldQuoted]
        public string Line;

        [FieldQuoted]
        public string No_of_parent_items_despatched;


        /// <summary>
        /// FieldHidden leaves SalesOrder out of the CSV layout, so FileHelpers neither reads nor
        /// writes it as a column.
        /// </summary>
        [FieldHidden]
        public SalesOrder SalesOrder { get; set; }
        public bool ShouldSerializeSalesOrder()
        {
            // XmlSerializer calls this through its ShouldSerialize naming pattern before writing
            // SalesOrder. It returns false for a null order or one with an empty number, so the
            // blank order from the constructor is omitted, while an order numbered "SO1" is
            // written.
            return SalesOrder != null && !string.IsNullOrEmpty(SalesOrder.SalesOrderNumber);
        }
    }
}
