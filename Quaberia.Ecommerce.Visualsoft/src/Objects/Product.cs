using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    /// <summary>
    /// Visualsoft representation of a Product
    /// </summary>
    [XmlType("PRODUCT")]
    public class Product : BaseVisualsoftObject
    {
        /// <summary>
        /// The id of the sub-product that will be used as the parent in Visualsoft
        /// </summary>
        public int? PARENT_PRODUCT_ID { get; set; }

        // Mandatory fields

        /// <summary>
        /// A unique reference for each product which must be a string up to 50 characters long. This field is case-sensitive.
        /// </summary>
        public string REFERENCE { get; set; }

        /// <summary>
        /// Main Product Title
        /// </summary>
        public string TITLE { get; set; }

        // optional fields

        /// <summary>
        /// The product brand.
        /// </summary>
        public string BRAND { get; set; }

        // Manufacturer Origin - for sending back information like Made in Italy.
        public string MANUFACTURER_ORIGIN { get; set; }

        /// <summary>
        /// A number used on customs declaration forms to classify and price commodities being sent between countries.
        /// </summary>
        public string COMMODITY_CODE { get; set; }

        /// <summary>
        /// Description of the main product.
        /// </summary>
        public string SUBTITLE { get; set; }

        /// <summary>
        /// A short description of the main product. 255 Characters.
        /// </summary>
        public string SUMMARY { get; set; }

        /// <summary>
        /// A full description of the main product.
        /// </summary>
        public string DESCRIPTION { get; set; }

        /// <summary>
        /// An optional SEO Title which should be a brief description of the contents of a web page.
        /// </summary>
        public string SEO_TITLE { get; set; }

        /// <summary>
        /// An optional SEO Description which should be a brief but comprehensive description of the main product and its sub-prodcuts.
        /// </summary>
        public string SEO_DESCRIPTION { get; set; }

        /// <summary>
        /// An optional SEO Keywords which should include a list, separated by commas, of the words that most closely describe the product
        /// </summary>
        public string SEO_KEYWORDS { get; set; }

        /// <summary>
        /// An optional SEO Name which should be a descriptive name of the product used to create the safe URL used when searching for the product or visiting the website, such as 'ear-pods-magic-mouse-2'.
        /// </summary>
        public string SEO_NAME { get; set; }

        /// <summary>
        /// Kept as a string, so the value is written exactly as supplied and not converted to a
        /// bool.
        /// </summary>
        public string ACTIVE { get; set; }

        // A last date made active field so external services (i.e. search engines) can determine which records are most relevant based on date
        public VisualsoftDateTime LAST_DATE_MADE_ACTIVE { get; set; }

        /// <summary>
        /// Kept as a string like ACTIVE; its value is passed through unchanged.
        /// </summary>
        public string DELETE { get; set; }

        /// <summary>
        /// A list of optional departments the product belongs to.
        /// </summary>
        public List<Department> DEPARTMENTS { get; set; }

        /// <summary>
        /// Optional tags for filtering and grouping products on a shop
        /// </summary>
        public List<TagGroup> TAGS { get; set; }

        /// <summary>
        /// A list of optional image URLs, each being 50 characters long
        /// </summary>
        [XmlArrayItem("IMAGE")]
        public List<string> IMAGES { get; set; }

        /// <summary>
        /// Reserved for future versions benefiting for options added for Quaberia Option Generator and Option Matrix at Remainder Prices
        /// </summary>
        public string PRODUCT_OPTION { get; set; }

        /// <summary>
        /// Reserved for future versions to allow Visualsoft to create and maintain relationships between a set of sub-products and its sample parent.
        /// </summary>
        public string ALLOW_SAMPLES { get; set; }

        /// <summary>
        /// Reserved for future versions to allow Visualsoft to create and maintain relationships between a set of sub-products and its sample parent.
        /// </summary>
        public int? SAMPLE_PARENT_ID { get; set; }

        /// <summary>
        /// Passed through unchanged as text.
        /// </summary>
        public string QTY_LABEL { get; set; }

        /// <summary>
        /// A list of sub products to be created or updated. SubProducts must have either one or more SubProduct attribute: such as size, color or material. If there is only one SubProduct then: No SubProduct attribute is required.
        /// </summary>
        public List<SubProduct> SUBPRODUCTS { get; set; }

        /// <summary>
        /// A list of product references to upsell with this products that are specific to this product only. Only a Product can contain UpsellingProducts.
        /// </summary>
        public List<UpsellingGroup> UPSELLING { get; set; }
    }

    /// <summary>
    /// A Product belongs to one or more Departments
    /// </summary>
    [XmlType("DEPARTMENT")]
    public class Department
    {
        /// <summary>
        /// If true then this department can be moved if a product is moved. Only one department can be a default parent.
        /// </summary>
        [XmlAttribute("default")]
        public string DEFAULT { get; set; }

        /// <summary>
        /// The levels in the department tree
        /// </summary>
        [XmlElement("DEPART_LEVEL")]
        public List<DepartLevel> DepartLevels { get; set; }
    }

    /// <summary>
    /// Level of a department
    /// </summary>
    public class DepartLevel
    {
        /// <summary>
        /// The depth of the department in the tree
        /// </summary>
        [XmlAttribute]
        public string level { get; set; }

        /// <summary>
        /// The name of the department
        /// </summary>
        [XmlText]
        public string value { get; set; }
    }

    /// <summary>
    /// Serialized as a TAGGROUP element with a name attribute and one TAG child per entry.
    /// </summary>
    [XmlType("TAGGROUP")]
    public class TagGroup
    {
        /// <summary>
        /// A name for the tag group we recommend to keep these short
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// The tags
        /// </summary>
        [XmlElement("TAG")]
        public List<string> Tags { get; set; }
    }

    /// <summary>
    /// Serialized as an UPSELLING_GROUP element with a name attribute and one UPSELL child per
    /// product reference.
    /// </summary>
    [XmlType("UPSELLING_GROUP")]
    public class UpsellingGroup
    {
        /// <summary>
        /// A name for the upselling group we recommend to keep these short
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }
        /// <summary>
        /// The list of upselling product references.
        /// </summary>
        [XmlElement("UPSELL")]
        public List<string> Upsells { get; set; }
    }

    /// <summary>
    /// ImportProducts rejects the parent product when any sub-product has an empty REFERENCE.
    /// </summary>
    [XmlType("SUBPRODUCT")]
    public class SubProduct
    {
        /// <summary>
        /// The id of the sub product in Visualsoft, if this is null we will return an error saying that the product reference already belongs to another product.
        /// </summary>
        public int? PRODUCT_ID { get; set; }

        /// <summary>
        /// A unique reference for each sub-product. This field is case-sensitive, and mandatory when sending data into Visualsoft
        /// </summary>
        public string REFERENCE { get; set; }

        /// <summary>
        /// The attributes for the subproduct
        /// </summary>
        public List<ProductAttribute> ATTRIBUTES { get; set; }

        /// <summary>
        /// The subproduct title
        /// </summary>
        public string TITLE { get; set; }

        /// <summary>
        /// String flags, passed through as written.
        /// </summary>
        public string ACTIVE { get; set; }
        public string DELETE { get; set; }

        // Inventory fields

        /// <summary>
        /// The quantity of this Product that is stocked at the default location. 
        /// </summary>
        public string STOCK { get; set; }

        /// <summary>
        /// The stock levels of this Product at all stock locations.
        /// </summary>
        public List<StockLocation> STOCK_LOCATIONS { get; set; }

        /// <summary>
        /// The numerical id of your supplier in Visualsoft - or a name that must match an existing supllier.
        /// </summary>
        public string SUPPLIER { get; set; }

        /// <summary>
        /// The Weight of the sub product*
        /// </summary>
        public string WEIGHT { get; set; }

        /// <summary>
        /// The manufacturers model number
        /// </summary>
        public string MODEL { get; set; }

        /// <summary>
        /// The products European Article Nunber or International Article Number
        /// </summary>
        public string EAN { get; set; }

        /// <summary>
        /// The Manufacturers Part Number
        /// </summary>
        public string MPN { get; set; }

        /// <summary>
        /// The products International Standard Book Number
        /// </summary>
        public string ISBN { get; set; }

        /// <summary>
        /// Passed through as text; no unit conversion happens here.
        /// </summary>
        public string UNIT_OF_MEASURE { get; set; }

        /// <summary>
        /// If a product is not in stock but can be back-ordered for a particular date it is recommended to send the date it will be back in stock here. If back-ordering is enabled this will tell the customer the expected date. If back-ordering is disabled and products are available to pre-order until a particular date this will determine how long a customer may order the product.
        /// </summary>
        public string RELEASE_DATE { get; set; }

        /// <summary>
        /// Stored as text like the other flags.
        /// </summary>
        public string DEPOSIT_AVAILABLE_NOW { get; set; }

        /// <summary>
        /// The products Universal Product Code.*
        /// </summary>
        public string UPC { get; set; }

        /// <summary>
        /// Prices are strings, so formatting and decimal separators are sent exactly as supplied.
        /// </summary>
        public string PRICE { get; set; }

        /// <summary>
        /// The cost of the sub-product in main currency
        /// </summary>
        public string SALE_PRICE { get; set; }

        /// <summary>
        /// The price of the deposit for back-ordered deposit only stock items.
        /// </summary>
        public string DEPOSIT_PRICE { get; set; }

        /// <summary>
        /// The Recommended Retail Price set by the supplier/manufacturer displayed on the Product Pages with the website or in the Visualsoft Back Office. Often this can be the 'before' price on the website shown in comparison to the sale price.
        /// </summary>
        public string RRP_PRICE { get; set; }

        /// <summary>
        /// The the amount that a supplier charged the retailer/website for a product.
        /// </summary>
        public string BUY_PRICE { get; set; }

        /// <summary>
        /// The amount a store charges when it buys a product from a supplier including any duties or VAT
        /// </summary>
        public string COST_PRICE { get; set; }

        /// <summary>
        /// Kept as text like the other price fields.
        /// </summary>
        public string BUY_LIST_PRICE { get; set; }

        /// <summary>
        /// Reference to a VATRate in Back Office.
        /// </summary>
        public string VAT_RATE { get; set; }

        /// <summary>
        /// The next four flags and limits are plain strings, passed through unchanged.
        /// </summary>
        public string DISPLAY_ON_SALE_PAGE { get; set; }

        public string MAXIMUM_QUANTITY { get; set; }

        public string HIDE_PRICE { get; set; }

        public string VAT_RELIEF { get; set; }

        /// <summary>
        /// A list of images for the sub-product, this list will override anything on the main product
        /// </summary>
        [XmlArrayItem("IMAGE")]
        public List<string> IMAGES { get; set; }

        /// <summary>
        /// Groups the three product measurements into one element.
        /// </summary>
        public ProductDimensions PRODUCT_DIMENSIONS { get; set; }

        /// <summary>
        /// Dimensions of the package including any packaging
        /// </summary>
        public PackDimensions PACK_DIMENSIONS { get; set; }

        /// <summary>
        /// The number of products in the sub-products box
        /// </summary>
        public string PACK_QUANTITY { get; set; }

        /// <summary>
        /// Volume to ship in cm calculated from pack height x pack width x pack length
        /// </summary>
        public string SHIPPING_VOLUME { get; set; }

        /// <summary>
        /// A pick location for the product in the warehouse (not a stock location) - we advise that you only use alphanumeric charaters for this field. This field is mainly used for couriers with pick by location services
        /// </summary>
        public string PICK_LOCATION { get; set; }

        /// <summary>
        /// The message shown to users when a product has no stock on hand (In stock, Out of stock) free text entry up to 100 chars.
        /// </summary>
        public string STOCK_MESSAGE { get; set; }

        /// <summary>
        /// Passed through as text.
        /// </summary>
        public string STOCK_STATUS { get; set; }

        /// <summary>
        /// The message to display on the sale page when this sub-product is selected if it has the stock level of 0 (zero) whereas 'stock message' is displayed when the stock level is higher than zero. Available quantity/restock date.
        /// </summary>
        public string ZERO_LEVEL_STOCK_MESSAGE { get; set; }

        /// <summary>
        /// Reserved for future versions benefiting for options added for Quaberia Option Generator and Option Matrix at Remainder Prices
        /// </summary>
        public string PRODUCT_OPTION { get; set; }

        /// <summary>
        /// A numeric code used to indicate the type of good being declared in the delivery 
        /// </summary>
        public string COMMODITY_CODE { get; set; }

        /// <summary>
        /// 2 letter ISO code
        /// </summary>
        public string COUNTRY_OF_ORIGIN { get; set; }

        /// <summary>
        /// Passed through as text.
        /// </summary>
        public string CUSTOMS_DESCRIPTION { get; set; }
    }

    /// <summary>
    /// An attribute of a subproduct
    /// </summary>
    [XmlType("ATTRIBUTE")]
    public class ProductAttribute
    {
        /// <summary>
        /// The name of the sub-product attribute (i.e. 'Colour' or 'Size'. If there is only one sub-product then: No sub-product name is required
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }

        /// <summary>
        /// The value of the sub-product attribute (i.e. 'Red' or 'Medium'. If there is only one sub-product then:No sub-product value is required
        /// </summary>
        [XmlText]
        public string value { get; set; }
    }

    /// <summary>
    /// Stock locations may nest through CHILD_STOCK_LOCATIONS to any depth.
    /// </summary>
    [XmlType("STOCK_LOCATION")]
    public class StockLocation
    {
        public int? STOCK_LOCATION_ID { get; set; }
        public string NAME { get; set; }
        public int? LEVEL { get; set; }
        public List<StockLocation> CHILD_STOCK_LOCATIONS { get; set; }
    }

    /// <summary>
    /// Dimension values are strings and are sent exactly as supplied.
    /// </summary>
    public class ProductDimensions
    {
        public string PRODUCT_HEIGHT { get; set; }
        public string PRODUCT_WIDTH { get; set; }
        public string PRODUCT_LENGTH { get; set; }
    }
    public class PackDimensions
    {
        /// <summary>
        /// Height of the packaging containing the product in cm.
        /// </summary>
        public string PACK_HEIGHT { get; set; }

        /// <summary>
        /// Width of the packaging containing the product in cm.
        /// </summary>
        public string PACK_WIDTH { get; set; }

        /// <summary>
        /// Length of the packaging containing the product in cm.
        /// </summary>
        public string PACK_LENGTH { get; set; }
    }

}
