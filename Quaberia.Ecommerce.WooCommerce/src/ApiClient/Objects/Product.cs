/*
 * Models WooCommerce products and their nested parts so that one set of classes works with both
 * Newtonsoft.Json and XmlSerializer. Attributes map property names wherever the JSON and XML names
 * differ. The ShouldSerialize methods use the naming convention both serializers recognise, so
 * null or empty lists and dictionaries are left out of the output. ProductList and ProductWrapper
 * hold a list of products or a single one behind the IListWrapper and IRecordWrapper interfaces.
 * Product meta arrives from JSON as raw JTokens in woo_product_meta and is written to XML through
 * quaberia_product_meta, whose QuaberiaMeta values rebuild the JSON shape as nested elements and
 * can read it back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerce.Extensions;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
    /// <summary>
    /// Defines a WooCommerce product
    /// </summary>
    [XmlRoot("product")]
    [JsonRoot("product")]
    public class Product : BaseObject
    {
        #region Properties
        public string title { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public bool? downloadable { get; set; }

        /// <summary>
        /// virtual is a C# keyword, so the property is named is_virtual, and both attributes map it
        /// back to the name virtual for JSON and XML.
        /// </summary>
        [JsonProperty("virtual")]
        [XmlElement(ElementName = "virtual")]
        public bool? is_virtual { get; set; }
        public string permalink { get; set; }
        public string sku { get; set; }
        public decimal? price { get; set; }
        public decimal? regular_price { get; set; }
        public decimal? sales_price { get; set; }
        public DateTime? sales_price_dates_from { get; set; }
        public DateTime? sales_price_dates_to { get; set; }
        public string price_html { get; set; }
        public bool? taxable { get; set; }
        public string tax_status { get; set; }
        public string tax_class { get; set; }
        public bool? managing_stock { get; set; }
        public long? stock_quantity { get; set; }
        public bool? in_stock { get; set; }
        public bool? backorders_allowed { get; set; }
        public bool? backordered { get; set; }
        public string backorders { get; set; }
        public bool? sold_individually { get; set; }
        public bool? purchaseable { get; set; }
        public bool? featured { get; set; }
        public bool? visible { get; set; }
        public string catalog_visibility { get; set; }
        /// <summary>
        /// Unlike most flags here, on_sale is a plain bool, so it is always serialized and reads as
        /// false when the input leaves it out.
        /// </summary>
        public bool on_sale { get; set; }
        public decimal? weight { get; set; }
        /// <summary>
        /// A nested element holding length, width, height and unit; it stays null when the input
        /// has no dimensions.
        /// </summary>
        public Dimensions dimensions { get; set; }
        public bool? shipping_required { get; set; }
        public bool? shipping_taxable { get; set; }
        public string shipping_class { get; set; }
        public int? shipping_class_id { get; set; }
        public string description { get; set; }
        public string short_description { get; set; }
        public bool? reviews_allowed { get; set; }

        public string average_rating { get; set; }
        public int? rating_count { get; set; }

        /// <summary>
        /// XmlArrayItem names each entry inside the list's wrapper element, so related_ids is
        /// written as one related_ids element holding one related_id element per entry; the other
        /// list properties follow the same pattern with their own item names.
        /// </summary>
        [XmlArrayItem("related_id")]
        public List<int> related_ids { get; set; }

        [XmlArrayItem("upsell_id")]
        public List<int> upsell_ids { get; set; }

        [XmlArrayItem("cross_sell_id")]
        public List<int> cross_sell_ids { get; set; }
        public int? parent_id { get; set; }

        [XmlArrayItem("category")]
        public List<string> categories { get; set; }
        [XmlArrayItem("tag")]
        public List<string> tags { get; set; }

        [XmlArrayItem("image")]
        public List<Image> images { get; set; }
        public string featured_src { get; set; }
        [XmlArrayItem("attribute")]
        public List<Attribute> attributes { get; set; }
        [XmlArrayItem("default_attribute")]
        public List<DefaultAttribute> default_attributes { get; set; }
        [XmlArrayItem("download")]
        public List<Download> downloads { get; set; }
        public int? download_limit { get; set; }
        public int? download_expiry { get; set; }
        public string download_type { get; set; }
        public string purchase_note { get; set; }
        public int? total_sales { get; set; }
        [XmlArrayItem("variation")]
        public List<Variation> variations { get; set; }
        public string product_url { get; set; }
        public string button_text { get; set; }
        /// <summary>
        /// Kept out of XML because raw JTokens cannot be written there; quaberia_product_meta
        /// carries the same data in XML form.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("product_meta")]
        public SerializableDictionary<string, JToken> woo_product_meta { get; set; }
        /// <summary>
        /// Only XML uses this view of the meta, because JsonIgnore keeps it out of JSON and
        /// woo_product_meta covers the JSON side.
        /// </summary>
        [JsonIgnore]
        [XmlElement("product_meta")]
        public SerializableDictionary<string, QuaberiaMeta> quaberia_product_meta 
        {
            get
            {
                // JSON meta takes priority: while woo_product_meta has entries, the getter returns
                // the result of converting it on every read and ignores any value stored through
                // the setter.
                if (woo_product_meta != null && woo_product_meta.Count > 0)
                {
                    return woo_product_meta.ConvertToQuaberiaMeta();
                }
                else
                {
                    // Otherwise, for example after reading XML, where woo_product_meta is never
                    // set because of XmlIgnore, the getter returns the last assigned value, which
                    // may be null.
                    return _quaberia_product_meta;
                }
            }
            set
            {
                // The setter only fills the backing field, so a value assigned here is returned
                // only while woo_product_meta is null or empty.
                _quaberia_product_meta = value;
            }
        }
        private SerializableDictionary<string, QuaberiaMeta> _quaberia_product_meta;

        /// <summary>
        /// These three string maps are written only when they have entries, as decided by their
        /// ShouldSerialize methods below.
        /// </summary>
        public SerializableDictionary<string, string> meta { get; set; }
        public SerializableDictionary<string, string> custom_meta { get; set; }
        public SerializableDictionary<string, string> remove_custom_meta { get; set; }
        #endregion

        #region XML Determinants

        // product categories
        public bool ShouldSerializecategories()
        {
            // The serializer looks for ShouldSerialize followed by the exact property name, so
            // renaming a property without renaming its method turns the check off; returning false
            // drops the whole element rather than writing an empty wrapper.
            return !categories.IsNullOrEmpty();
        }

        // product tags
        public bool ShouldSerializetags()
        {
            return !tags.IsNullOrEmpty();
        }

        // product images
        public bool ShouldSerializeimages()
        {
            return !images.IsNullOrEmpty();
        }

        // Product attributes
        public bool ShouldSerializeattributes()
        {
            return !attributes.IsNullOrEmpty();
        }

        // Default attributes
        public bool ShouldSerializedefault_attributes()
        {
            return !default_attributes.IsNullOrEmpty();
        }

        // Product downloads
        public bool ShouldSerializedownloads()
        {
            return !downloads.IsNullOrEmpty();
        }

        // variations
        public bool ShouldSerializevariations()
        {
            return !variations.IsNullOrEmpty();
        }

        #endregion XML Determinants
        public bool ShouldSerializerelated_ids()
        {
            return !related_ids.IsNullOrEmpty();
        }

        public bool ShouldSerializeupsell_ids()
        {
            return !upsell_ids.IsNullOrEmpty();
        }

        public bool ShouldSerializecross_sell_ids()
        {
            return !cross_sell_ids.IsNullOrEmpty();
        }

        public bool ShouldSerializemeta()
        {
            // Dictionaries are checked with the static IsNullOrEmpty on SerializableDictionary,
            // not the list extension used above.
            return !SerializableDictionary<string, string>.IsNullOrEmpty(meta);
        }

        public bool ShouldSerializecustom_meta()
        {
            return !SerializableDictionary<string, string>.IsNullOrEmpty(custom_meta);
        }

        public bool ShouldSerializeremove_custom_meta()
        {
            return !SerializableDictionary<string, string>.IsNullOrEmpty(remove_custom_meta);
        }
    }

    /// <summary>
    /// Product dimension
    /// </summary>
    public class Dimensions
    {
        /// <summary>
        /// Every measure is nullable, so a missing value in the input stays null instead of
        /// becoming zero.
        /// </summary>
        public decimal? length { get; set; }
        public decimal? width { get; set; }
        public decimal? height { get; set; }
        public string unit { get; set; }
    }

    /// <summary>
    /// Product Image
    /// </summary>
    public class Image : BaseObject
    {
        #region Properties
        public string src { get; set; }
        public string title { get; set; }
        public string alt { get; set; }
        public int? position { get; set; }
        #endregion
    }

    /// <summary>
    /// Product attribute
    /// </summary>
    public class Attribute
    {
        #region Properties
        public string name { get; set; }
        public string slug { get; set; }
        public int? position { get; set; }
        public bool? visible { get; set; }
        public bool? variation { get; set; }

        [XmlArrayItem("option")]
        public List<string> options { get; set; }

        /// <summary>
        /// options holds a list of values written as option elements, while option holds a single
        /// string; only options has a ShouldSerialize check.
        /// </summary>
        public string option { get; set; }
        #endregion

        #region XML Determinants
        // Attributes options
        public bool ShouldSerializeoptions()
        {
            return !options.IsNullOrEmpty();
        }
        #endregion
    }

    /// <summary>
    /// Product Default Attribute
    /// </summary>
    public class DefaultAttribute
    {
        #region Properties
        public string name { get; set; }
        public string slug { get; set; }
        public string option { get; set; }
        #endregion
    }

    /// <summary>
    /// Product download
    /// </summary>
    public class Download
    {
        #region Properties
        public string id { get; set; }
        public string name { get; set; }
        public string file { get; set; }
        #endregion
    }

    /// <summary>
    /// Product variation
    /// </summary>
    public class Variation : BaseObject
    {
        #region Properties
        public bool? downloadable { get; set; }

        [JsonProperty("virtual")]
        [XmlElement(ElementName = "virtual")]
        public bool? is_virtual { get; set; }
        public string permalink { get; set; }
        public string sku { get; set; }
        public decimal? price { get; set; }
        public decimal? regular_price { get; set; }
        public decimal? sales_price { get; set; }
        public DateTime? sales_price_dates_from { get; set; }
        public DateTime? sales_price_dates_to { get; set; }
        public bool? taxable { get; set; }
        public string tax_status { get; set; }
        public string tax_class { get; set; }
        /// <summary>
        /// A variation keeps managing_stock as a string that is read and written through
        /// StringOrBoolConverter, while Product declares the same field as bool?, so values cannot
        /// be assigned from one type to the other directly.
        /// </summary>
        [JsonConverter(typeof(StringOrBoolConverter))]
        public string managing_stock { get; set; }
        public int? stock_quantity { get; set; }
        public bool? in_stock { get; set; }
        public bool? backordered { get; set; }
        public bool? purchaseable { get; set; }
        public bool? visible { get; set; }

        public bool on_sale { get; set; }
        public decimal? weight { get; set; }
        public Dimensions dimensions { get; set; }
        public string shipping_class { get; set; }
        public int? shipping_class_id { get; set; }

        [XmlArrayItem("image")]
        public List<Image> images { get; set; }
        [XmlArrayItem("attribute")]
        public List<Attribute> attributes { get; set; }
        [XmlArrayItem("download")]
        public List<Download> downloads { get; set; }
        public int? download_limit { get; set; }
        public int? download_expiry { get; set; }

        public SerializableDictionary<string, string> custom_meta { get; set; }
        public SerializableDictionary<string, string> remove_custom_meta { get; set; }
        #endregion

        #region XML Determinants
        // variations images
        public bool ShouldSerializeimages()
        {
            return !images.IsNullOrEmpty();
        }

        // Variation attributes
        public bool ShouldSerializeattributes()
        {
            return !attributes.IsNullOrEmpty();
        }

        // Variation downloads
        public bool ShouldSerializedownloads()
        {
            return !downloads.IsNullOrEmpty();
        }

        public bool ShouldSerializecustom_meta()
        {
            return !SerializableDictionary<string, string>.IsNullOrEmpty(custom_meta);
        }

        public bool ShouldSerializeremove_custom_meta()
        {
            return !SerializableDictionary<string, string>.IsNullOrEmpty(remove_custom_meta);
        }
        #endregion
    }

    /// <summary>
    /// Defines a list of products
    /// </summary>
    public class ProductList : IListWrapper<Product>
    {
        #region Properties
        /// <summary>
        /// Serialized as a products element holding one product element per entry.
        /// </summary>
        [XmlArrayItem("product")]
        public List<Product> products { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ProductList()
        {
            // Starting with an empty list means a new instance hands out a usable list from
            // AsList; it is null only if products is later set to null.
            products = new List<Product>();
        }
        #endregion

        public List<Product> AsList()
        {
            // Returns the same list instance, so a caller that adds or removes entries changes
            // this wrapper's contents.
            return products;
        }
    }

    /// <summary>
    /// Defines a product wrapper
    /// </summary>
    public class ProductWrapper : IRecordWrapper<Product>
    {
        #region Properties
        /// <summary>
        /// Gets or sets the product
        /// </summary>
        public Product product { get; set; }
        #endregion

        public Product GetRecord()
        {
            // Returns null when no product was assigned or deserialized.
            return product;
        }
    }

    /// <summary>
    /// Defines product meta custom field
    /// </summary>
    public class QuaberiaMeta : IXmlSerializable
    {
        #region Constants
        /// <summary>
        /// Name of the element written for each array entry; ReadObject also uses it to tell arrays
        /// from objects.
        /// </summary>
        private const string ArrayElement = "item";
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public QuaberiaMeta() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="json">JToken to convert</param>
        public QuaberiaMeta(JToken json)
        {
            // Recursive: nested objects and arrays become nested QuaberiaMeta values. Numbers,
            // booleans and nulls all become Text through ToString.
            switch (json.Type)
            {
                // Each property becomes a key whose value is converted recursively; for example, a
                // JSON object with key a holding the array 1, 2 gives Object with key a, whose
                // value has an Array of two entries with Text 1 and 2.
                case JTokenType.Object:
                    Object = new SerializableDictionary<string, QuaberiaMeta>();
                    foreach (var property in json.Children<JProperty>())
                    {
                        Object.Add(property.Name, new QuaberiaMeta(property.Value));
                    }
                    break;

                case JTokenType.Array:
                    Array = new List<QuaberiaMeta>();
                    foreach (var child in json.Children())
                    {
                        Array.Add(new QuaberiaMeta(child));
                    }
                    break;

                default:
                    Text = json.ToString();
                    break;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the value as a string
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value as an object
        /// </summary>
        public SerializableDictionary<string, QuaberiaMeta> Object { get; set; }

        /// <summary>
        /// Gets or sets the value as an array
        /// </summary>
        public List<QuaberiaMeta> Array { get; set; }
        #endregion

        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable implementation, and this class offers
            // no schema.
            return null;
        }

        /// <summary>
        /// Converts an XML element to this
        /// </summary>
        /// <param name="reader">Reader containing the custom fields to import</param>
        public void ReadXml(XmlReader reader)
        {
            // ReadObject builds a separate instance, so its three values are copied onto this one,
            // which is the object the serializer created.
            var custom = ReadObject(reader);
            Text = custom.Text;
            Object = custom.Object;
            Array = custom.Array;
        }

        private QuaberiaMeta ReadObject(XmlReader reader)
        {
            var meta = new QuaberiaMeta();

            // Stored before Read, because Read moves past the start tag and IsEmptyElement would
            // then describe a different node.
            var isEmptyElement = reader.IsEmptyElement;
            reader.Read();
            if (isEmptyElement)
            {
                // A self-closing element has no end tag, so this returns before the try block and
                // its ReadEndElement, leaving all three values null.
                return new QuaberiaMeta();
            }

            // Skips whitespace and comments so the first real child node decides what kind of
            // value this is.
            reader.MoveToContent();
            try
            {
                if (reader.NodeType == XmlNodeType.Text)
                {
                    // ReadContentAsString stops at the end tag and leaves the reader on it for the
                    // ReadEndElement call in the finally block.
                    meta.Text = reader.ReadContentAsString();
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // The first child's name sets the shape: item starts array mode and any other
                    // name starts object mode, which matches what WriteXml writes.
                    if (reader.Name != ArrayElement)
                    {
                        meta.Object = new SerializableDictionary<string, QuaberiaMeta>();
                        while (reader.IsStartElement())
                        {
                            // DecodeName reverses the EncodeName call in WriteXml, so keys that
                            // are not valid XML names, such as keys containing spaces, come back
                            // unchanged.
                            meta.Object.Add(XmlConvert.DecodeName(reader.Name), ReadObject(reader));
                            // ReadObject has already consumed the child's end tag; skip any
                            // whitespace so the loop can test the next sibling.
                            reader.MoveToContent();
                        }
                    }
                    else
                    {
                        meta.Array = new List<QuaberiaMeta>();
                        // The loop stops at the first node that is not an item element, which is
                        // normally this element's end tag.
                        while (reader.NodeType == XmlNodeType.Element && reader.Name == ArrayElement)
                        {
                            meta.Array.Add(ReadObject(reader));
                            reader.MoveToContent();
                        }
                    }
                }
            }
            finally
            {
                // Consumes this element's end tag, so the reader sits on the next sibling; the
                // loops above rely on this each time they call ReadObject for another child.
                reader.ReadEndElement();
            }

            return meta;
        }

        /// <summary>
        /// Converts this to an XML element
        /// </summary>
        /// <param name="writer">Writer containing the custom fields to import</param>
        public void WriteXml(XmlWriter writer)
        {
            // Only one form is written, checked in the order Text, Object, Array; an empty Text
            // counts as absent, so nothing is written, the element closes as self-closing, and
            // reading it back gives all three values null.
            if (!string.IsNullOrEmpty(Text))
            {
                writer.WriteString(Text);
            }
            else if (Object != null)
            {
                foreach (var dict in Object)
                {
                    // WriteXml writes only content, so this loop supplies each child's element;
                    // for example, key a holding an Array of 1 and 2 becomes an a element
                    // containing two item elements with texts 1 and 2.
                    writer.WriteStartElement(XmlConvert.EncodeName(dict.Key));
                    dict.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            else if (Array != null)
            {
                foreach (var obj in Array)
                {
                    writer.WriteStartElement(ArrayElement);
                    obj.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
