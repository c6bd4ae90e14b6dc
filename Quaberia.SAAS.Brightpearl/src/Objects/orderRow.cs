/*
 * An order line holding its product, quantity, item cost, tax and row totals, product options and
 * bundle links. productId and productSku expose parts of the nested product for JSON, while XML
 * carries the product object itself.
 */
namespace Quaberia.SAAS.Brightpearl.Objects
{
    using System;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using Quaberia.Core.Objects;

    public class orderRow : BaseRecord
    {
        public int? orderRowSequence { get; set; }

        /// <summary>
        /// These setters keep an existing product and change only one field, creating Product and
        /// Identity on demand. Setting productId and then productSku therefore yields one product
        /// with both values.
        /// </summary>
        [XmlIgnore]
        public int? productId { get { return product?.id; } set { if (product == null) product = new Product(); product.id = value; } }

        [XmlIgnore]
        public string productSku { get { return product?.identity?.sku; } set { if (product == null) product = new Product(); if (product.identity == null) product.identity = new Identity(); product.identity.sku = value; } }

        [JsonIgnore]
        public Product product { get; set; }

        public string productName { get; set; }

        public Magnitude quantity { get; set; }

        public CurrencyValue itemCost { get; set; }

        public RowValue rowValue { get; set; }

        public SerializableDictionary<string, string> productOptions { get; set; }

        public int? nominalCode { get; set; }

        public Composition composition { get; set; }
    }

    public class RowValue
    {
        public Double? taxRate { get; set; }

        public string taxCode { get; set; }

        public CurrencyValue rowNet { get; set; }

        public CurrencyValue rowTax { get; set; }
    }

    public class CurrencyValue
    {
        public string currencyCode { get; set; }

        public Double? value { get; set; }
    }

    public class Composition
    {
        public bool? bundleParent { get; set; }

        public bool? bundleChild { get; set; }

        public int? parentOrderRowId { get; set; }
    }
}
