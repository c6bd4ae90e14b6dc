/*
 * Models one row of a returns report as comma-delimited text, with a list type named
 * ReturnsSummary for XML. DelimitedRecord(",") makes FileHelpers split each line on commas, and
 * every field is FieldQuoted, so values that contain commas stay intact inside quotes. All
 * columns, including dates, counts and prices, are strings, which leaves parsing to callers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [XmlType("ReturnsSummary")]
    public class ReturnsSummary : List<Return>
    {
    }

    /// <summary>
    /// FileHelpers maps columns by declaration order, so each line must supply these 49 columns in
    /// exactly this order; by default a line with a different column count is an error.
    /// </summary>
    [Serializable]
    [DelimitedRecord(",")]
    public class Return : BaseObject
    {
        [FieldQuoted]
        public string Return_code;
        [FieldQuoted]
        public string Return_date;
        [FieldQuoted]
        public string Quantity;
        [FieldQuoted]
        public string Item_name;
        [FieldQuoted]
        public string Sales_order_number;
        [FieldQuoted]
        public string Despatch_date;
        [FieldQuoted]
        public string Return_reason;
        [FieldQuoted]
        public string Return_condition;
        [FieldQuoted]
        public string Return_comments;
        /// <summary>
        /// Days since despatch arrives as text, e.g. "12", not as a number.
        /// </summary>
        [FieldQuoted]
        public string Days_since_despatch;
        [FieldQuoted]
        public string Delivery_address_line_1;
        [FieldQuoted]
        public string Delivery_address_line_2;
        [FieldQuoted]
        public string Delivery_address_region;
        [FieldQuoted]
        public string Delivery_address_post_code;
        [FieldQuoted]
        public string Delivery_address_country;
        [FieldQuoted]
        public string Delivery_address_reference;
        [FieldQuoted]
        public string Billing_address_line_1;
        [FieldQuoted]
        public string Billing_address_line_2;
        [FieldQuoted]
        public string Billing_address_region;
        [FieldQuoted]
        public string Billing_address_post_code;
        [FieldQuoted]
        public string Billing_address_country;
        [FieldQuoted]
        public string Billing_address_reference;
        [FieldQuoted]
        public string Item_barcode;
        [FieldQuoted]
        public string Sales_order_contact_name;
        [FieldQuoted]
        public string Customer_phone_number;
        /// <summary>
        /// Sale price is held as text, so its decimal separator and any currency formatting are
        /// kept exactly as they appear in the file.
        /// </summary>
        [FieldQuoted]
        public string Item_sale_price;
        [FieldQuoted]
        public string Sales_order_email;
        [FieldQuoted]
        public string Customer_purchase_order_reference_number;
        [FieldQuoted]
        public string Channel_name;
        [FieldQuoted]
        public string Payment_type;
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
        [FieldQuoted]
        public string Site_reference;
        [FieldQuoted]
        public string Is_Reusable;
        [FieldQuoted]
        public string Username;
        [FieldQuoted]
        public string Item_code;
    }
}
