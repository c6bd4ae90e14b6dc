/*
 * Flat data holder for one order line as the API reports it, named order_detail in XML through
 * XmlType. It carries the product identity and codes, quantities, per-unit and total prices with
 * and without tax, reductions, ecotax, download data and supplier prices. The empty constructor
 * leaves every field here null, while the inherited id still starts at 0.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    [XmlType(TypeName = "order_detail")]
    public class OrderDetail : BaseObject
    {
        public OrderDetail()
        {
         
        }

        public Nullable<long> id_order { get; set; }
        public Nullable<long> product_id { get; set; }
        public Nullable<long> product_attribute_id { get; set;  }
        /// <summary>
        /// Quantities here are nullable doubles while prices are nullable decimals. C# will not mix
        /// the two implicitly, so combining them needs a cast.
        /// </summary>
        public Nullable<double> product_quantity_reinjected { get; set;  }        
        public Nullable<double> group_reduction { get; set;  }
        public Nullable<int> discount_quantity_applied { get; set;  }
        public string download_hash { get; set; }
        /// <summary>
        /// download_deadline is the only DateTime here; the inherited date_add and date_upd are
        /// strings.
        /// </summary>
        public Nullable<System.DateTime> download_deadline { get; set; }
        public Nullable<long> id_order_invoice { get; set; }
        public Nullable<long> id_warehouse { get; set;  }
        public Nullable<long> id_shop { get; set;  }
        public Nullable<long> id_customization { get; set;  }

        public string product_name { get; set; }
        public Nullable<double> product_quantity { get; set;  }
        public Nullable<double> product_quantity_in_stock { get; set;  }
        public Nullable<double> product_quantity_return { get; set;  }
        public Nullable<double> product_quantity_refunded { get; set;  }  
        public Nullable<decimal> product_price { get; set; }
        public Nullable<decimal> reduction_percent { get; set; }
        public Nullable<decimal> reduction_amount { get; set; }
        /// <summary>
        /// Reductions come as a percentage plus amounts with and without tax, and each may be null
        /// independently.
        /// </summary>
        public Nullable<decimal> reduction_amount_tax_incl { get; set; }
        public Nullable<decimal> reduction_amount_tax_excl { get; set; }
        public Nullable<decimal> product_quantity_discount { get; set; }
        public string product_ean13 { get; set; }
        public string product_isbn { get; set; }
        public string product_upc { get; set; }
        public string product_mpn { get; set; }
        public string product_reference { get; set; }
        public string product_supplier_reference { get; set; }
        public Nullable<decimal> product_weight { get; set; }

        public Nullable<long> tax_computation_method { get; set;  }       
        public Nullable<long> id_tax_rules_group { get; set;  }

        public Nullable<decimal> ecotax { get; set; }
        public Nullable<decimal> ecotax_tax_rate { get; set; }

        public Nullable<int> download_nb { get; set; }

        /// <summary>
        /// Unit and total prices are held as tax-included and tax-excluded pairs. Each value is
        /// stored separately, so none is derived from another here.
        /// </summary>
        public Nullable<decimal> unit_price_tax_incl { get; set; }
        public Nullable<decimal> unit_price_tax_excl { get; set; }
        public Nullable<decimal> total_price_tax_incl { get; set; }
        public Nullable<decimal> total_price_tax_excl { get; set; }
        public Nullable<decimal> total_shipping_price_tax_excl { get; set; }
        public Nullable<decimal> total_shipping_price_tax_incl { get; set; }

        public Nullable<decimal> purchase_supplier_price { get; set; }
        public Nullable<decimal> original_product_price { get; set; }
        public Nullable<decimal> original_wholesale_price { get; set; }

        public Nullable<long> id_cart_product { get; set; }
        /// <summary>
        /// Unlike product_quantity above, the fractional quantity is a decimal.
        /// </summary>
        public Nullable<decimal> product_quantity_fractional { get; set; }
        public Nullable<decimal> total_refunded_tax_excl { get; set; }
        public Nullable<decimal> smartprice_tax_incl { get; set; }
        public Nullable<decimal> smartprice_tax_excl { get; set; }
    }
}
