using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    /// <summary>
    /// An order of the "orders" resource with its addresses, currency and rows filled in on read.
    /// </summary>
    [XmlType(TypeName = "order")]
    public class Order : BaseObject
    {
        public Order()
        {
            this.associations = new AssociationsOrder();
        }

        public Nullable<long> id_address_delivery { get; set; }
        public Nullable<long> id_address_invoice { get; set; }
        public Nullable<long> id_cart { get; set; }
        public Nullable<long> id_currency { get; set; }
        public Nullable<long> id_lang { get; set; }
        public Nullable<long> id_customer { get; set; }
        public Nullable<long> id_carrier { get; set; }
        public Nullable<long> current_state { get; set; }
        public string current_state_name { get; set; }
        public string module { get; set; }
        public string payment { get; set; }
        public string reference { get; set; }
        public Nullable<decimal> total_paid { get; set; }
        public Nullable<decimal> total_products { get; set; }
        public Nullable<decimal> total_shipping { get; set; }
        public Address delivery_address { get; set; }
        public Address invoice_address { get; set; }
        public AssociationsOrder associations { get; set; }
    }

    /// <summary>
    /// One order row; the full order detail is read by its id.
    /// </summary>
    [XmlType(TypeName = "order_row")]
    public class Item
    {
        public Nullable<long> id { get; set; }
        public Nullable<long> product_id { get; set; }
        public Nullable<long> product_attribute_id { get; set; }
        public Nullable<double> product_quantity { get; set; }
        public string product_name { get; set; }
        public string product_reference { get; set; }
        public Nullable<decimal> unit_price_tax_incl { get; set; }
        public OrderDetail order_detail { get; set; }
    }
}
