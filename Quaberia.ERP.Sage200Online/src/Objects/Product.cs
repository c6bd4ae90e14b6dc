/*
 * Holds a stock item with its code, name, description, barcode and a sales-order flag. The tax
 * code and product group appear both as ids and as nested objects, and the product's warehouse
 * holdings sit in a list. The constructor gives that list an empty start, and GetInternalId
 * identifies the product by code instead of id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Product : BaseSage200Object, IHasId, IHasDateTimeUpdated
    {
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public string barcode
        {
            get;
            set;
        }

        public bool? allow_sales_order
        {
            get;
            set;
        }

        public int? product_group_id
        {
            get;
            set;
        }

        public int? tax_code_id
        {
            get;
            set;
        }

        public TaxCode tax_code
        {
            get;
            set;
        }

        public ProductGroup product_group
        {
            get;
            set;
        }

        /// <summary>
        /// Each element serializes as a warehouse_holding element.
        /// </summary>
        [XmlArrayItem("warehouse_holding")]
        public List<WarehouseHolding> warehouse_holdings
        {
            get;
            set;
        }

        public Product()
        {
            // Starting from an empty list means warehouse_holdings is never null on a new
            // instance, so callers can add holdings directly.
            warehouse_holdings = new List<WarehouseHolding>();
        }

        /// <summary>
        /// This identifies the product by its code string rather than the numeric id, and returns
        /// null when code is unset.
        /// </summary>
        public override string GetInternalId()
        {
            return code;
        }
    }
}
