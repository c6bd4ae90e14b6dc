/*
 * A product record and its nested parts: identity codes, stock, tax, sales channels, composition,
 * variations and per-warehouse settings. Brand, product type and seasons are stored as objects but
 * also exposed as plain ids. The JsonIgnore and XmlIgnore pairs make JSON use the id form and XML
 * the object form.
 */
namespace Quaberia.SAAS.Brightpearl.Objects
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using Quaberia.Core.Objects;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;

    public class Product : BaseRecord, IHasId, IHasCustomFields
    {
        public int? id { get; set; }

        /// <summary>
        /// Setting brandId replaces brand with a new Brand holding only that id, even when the
        /// value is null. productTypeId below works the same way.
        /// </summary>
        [XmlIgnore]
        public int? brandId { get { return brand?.id; } set { brand = new Brand { id = value }; } }

        [JsonIgnore]
        public Brand brand { get; set; }

        [XmlIgnore]
        public int? productTypeId { get { return productType?.id; } set { productType = new ProductType { id = value }; } }

        [JsonIgnore]
        public ProductType productType { get; set; }

        /// <summary>
        /// Reading drops seasons without an id and returns null when seasons is null, so seasons
        /// with ids 3, null and 8 read as [3, 8]. Setting builds a fresh list of id-only seasons
        /// and throws NullReferenceException on a null list, because ForEach is called on it.
        /// </summary>
        [XmlIgnore]
        public List<int> seasonIds { get { return seasons?.Where(s => s.id.HasValue).ToList().ConvertAll(s => s.id.Value); } set { seasons = new List<Season>(); value.ForEach(id => seasons.Add(new Season { id = id })); } }

        [JsonIgnore]
        public List<Season> seasons { get; set; }

        public int? productGroupId { get; set; }

        public string nominalCodeStock { get; set; }

        public Identity identity { get; set; }

        public Stock stock { get; set; }

        public ProductFinancialDetails financialDetails { get; set; }

        public List<salesChannel> salesChannels { get; set; }

        public ProductComposition composition { get; set; }

        public List<variation> variations { get; set; }

        public SerializableDictionary<int, warehouse> warehouses { get; set; }

        /// <summary>
        /// Left out of JSON, so custom fields travel only in XML, where each element is named
        /// customField.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("customField")]
        public List<PatchOperation> customFields { get; set; }
    }

    public class Identity
    {
        public string sku { get; set; }

        public string isbn { get; set; }

        public string ean { get; set; }

        public string upc { get; set; }

        public string barcode { get; set; }
    }

    public class Stock
    {
        public bool? stockTracked { get; set; }

        public Magnitude weight { get; set; }
    }

    public class ProductFinancialDetails
    {
        public bool? taxable { get; set; }

        public TaxCode taxCode { get; set; }
    }

    public class salesChannel
    {
        public int? id { get; set; }

        public string salesChannelName { get; set; }

        public string productName { get; set; }

        public string productCondition { get; set; }

        public List<Category> categories { get; set; }

        public Text description { get; set; }

        public Text shortDescription { get; set; }

        public bool? availableToSellOnChannel { get; set; }

        public bool? sellwhenNoStock { get; set; }
    }

    public class Category
    {
        public string categoryCode { get; set; }
    }

    public class ProductComposition
    {
        public bool? bundle { get; set; }
    }

    /// <summary>
    /// The option and value ids are non-nullable, so they read as 0 when never set.
    /// </summary>
    public class variation
    {
        public int optionId { get; set; }

        public string optionName { get; set; }

        public int optionValueId { get; set; }

        public string optionValue { get; set; }
    }

    public class warehouse
    {
        public int? defaultLocationId { get; set; }

        public int? reorderLevel { get; set; }

        public int? reorderQuantity { get; set; }
    }
}
