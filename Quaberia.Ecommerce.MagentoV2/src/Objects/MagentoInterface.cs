/*
 * Data classes for catalog and EAV attribute records (tier prices, custom options, media gallery
 * video, attribute definitions with their options, labels and validation rules) that are
 * serialized both as JSON through Newtonsoft.Json attributes and as XML through XmlSerializer
 * attributes. Most classes are flat property bags derived from CustomObject, while
 * ProductAttribute derives from BaseMagentoObject and nests arrays of the option, label,
 * validation-rule and custom-attribute types. EavDataAttributeOption is the only class with logic:
 * its single is_default field is exposed to XML through two mutually exclusive views, one scalar
 * and one list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Nullable numbers keep a missing value as null instead of turning it into zero.
    /// </summary>
    [Serializable]
    public class CatalogDataProductTierPriceExtensionAttributes : CustomObject
    {
        public double? percentage_value { get; set; }
        public int? website_id { get; set; }
    }

    [Serializable]
    public class CatalogDataProductLinkExtension : CustomObject
    {
        public double? qty { get; set; }
    }

    [Serializable]
    public class CatalogDataProductCustomOptionValues : CustomObject
    {
        public string title { get; set; }
        public int? sort_order { get; set; }
        public double? price { get; set; }
        public string price_type { get; set; }
        public string sku { get; set; }
        public int? option_type_id { get; set; }
    }

    [Serializable]
    public class CatalogDataProductAttributeMediaGalleryEntryExtension : CustomObject
    {
        public FrameworkDataVideoContent video_content { get; set; }
    }

    [Serializable]
    public class FrameworkDataVideoContent : CustomObject
    {
        public string media_type { get; set; }
        public string video_provider { get; set; }
        public string video_url { get; set; }
        public string video_title { get; set; }
        public string video_description { get; set; }
        public string video_metadata { get; set; }
    }

    /// <summary>
    /// Mixes nullable booleans with string-typed flags, so each field keeps the type it is declared
    /// with here rather than one shared convention.
    /// </summary>
    [Serializable]
    public class ProductAttribute : BaseMagentoObject
    {
        public bool? is_wysiwyg_enabled { get; set; }
        public bool? is_html_allowed_on_front { get; set; }
        public bool? used_for_sort_by { get; set; }
        public bool? is_filterable { get; set; }
        public bool? is_filterable_in_search { get; set; }
        public bool? is_used_in_grid { get; set; }
        public bool? is_visible_in_grid { get; set; }
        public bool? is_filterable_in_grid { get; set; }
        public int? position { get; set; }
        /// <summary>
        /// With IsNullable set, XmlSerializer writes a null array as an element marked xsi:nil
        /// instead of leaving it out, and the same holds for the other nullable arrays below.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public string[] apply_to { get; set; }
        /// <summary>
        /// Held as a string, so the text value passes through serialization without being converted
        /// to a boolean.
        /// </summary>
        public string is_searchable { get; set;}
        public string is_visible_in_advanced_search { get; set; }
        public string is_comparable { get; set; }
        public string is_used_for_promo_rules { get; set; }
        public string is_visible_on_front { get; set; }
        public string used_in_product_listing { get; set; }
        public bool? is_visible { get; set; }
        public string scope { get; set; }
        public int? attribute_id { get; set; }
        public string attribute_code { get; set; }
        public string frontend_input { get; set; }
        public string entity_type_id { get; set; }
        public bool? is_required { get; set; }
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("option")] // items in the array are called "option"
        public EavDataAttributeOption[] options { get; set; }
        public bool? is_user_defined { get; set; }
        public string default_frontend_label { get; set; }
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("frontend_label")] // items in the array are called "frontend_label"
        public EavDataAttributeFrontendLabel[] frontend_labels { get; set; }
        public string note { get; set; }
        public string backend_type { get; set; }
        public string backend_model { get; set; }
        public string source_model { get; set; }
        public string default_value { get; set; }
        public string is_unique { get; set; }
        public string frontend_class { get; set; }
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("validation_rule")] // items in the array are called "validation_rule"
        public EavDataAttributeValidationRule[] validation_rules { get; set; }
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("custom_attribute")] // items in the array are called "custom_attribute"
        public CustomAttribute[] custom_attributes { get; set; }
    }

    [Serializable]
    [JsonRoot("option")]
    public class EavDataAttributeOption : CustomObject
    {

        /// <summary>
        /// labelField
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// valueField
        /// </summary>
        public string value { get; set; }

        /// <summary>
        /// sort_orderField
        /// </summary>
        public int? sort_order { get; set; }


        // is_default Json field is overloaded, sometimes array of strings and sometimes a plain string, so need to
        // deal with it being different types.
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        [XmlIgnore]
        public ArrayOrSingle<string> is_default { get; set; }

        /// <summary>
        /// Scalar XML view of is_default: it yields the first stored value only when the data is
        /// not an array. For example, values ["1"] with is_array false gives "1", while values
        /// ["0","1"] with is_array true gives null here.
        /// </summary>
        [JsonIgnore]
        [XmlElement("is_default")]
        public string IsDefault
        {
            get => is_default?.is_array == true ? null : is_default?.values?.FirstOrDefault();
            set
            {
                // The setter always replaces the whole is_default object. Assigning null therefore
                // stores a list holding one null, the getter then returns null, and the element is
                // not written.
                is_default = new ArrayOrSingle<string>();
                is_default.is_array = false;
                is_default.values = new List<string> { value };
            }
        }

        [JsonIgnore]
        [XmlArray("store_defaults")]
        [XmlArrayItem("store_id")]
        public List<string> IsDefaults
        {
            // Returns the stored list itself, so items added to the returned list go into
            // is_default; it is null for a single value or no value, which keeps store_defaults
            // out of the XML.
            get => is_default?.is_array == true ? is_default.values : null;
            // The list passed in is copied, so later changes to the caller's list do not reach
            // is_default. Passing null throws from the List constructor.
            set
            {
                is_default = new ArrayOrSingle<string>();
                is_default.is_array = true;
                // With values ["0","1"], the XML becomes a store_defaults element holding two
                // store_id elements, 0 and 1, and no is_default element.
                is_default.values = new List<string>(value);
            }
        }

        // These should_** methods are what tells XML serializer to ignore a field that's null.
        public virtual bool ShouldSerializeIsDefault() => IsDefault != null;
        /// <summary>
        /// IsDefault needs is_array to be other than true and IsDefaults needs it to be true, so at
        /// most one of is_default and store_defaults is written for an option. If is_default is
        /// null, neither is written.
        /// </summary>
        public virtual bool ShouldSerializeIsDefaults() => IsDefaults != null;

        /// <summary>
        /// A null store_labels array is written as a nil element rather than omitted.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("store_label")] // items in the array are called "store_label"
        public EavDataAttributeOptionLabel[] store_labels { get; set; }

    }

    /// <summary>
    /// Pairs a store id with the label that attribute shows in that store.
    /// </summary>
    [Serializable]
    public class EavDataAttributeFrontendLabel : CustomObject
    {
        public int? store_id { get; set; }
        public string label { get; set; }
    }

    /// <summary>
    /// Holds one validation setting as a key and its value, both kept as text.
    /// </summary>
    [Serializable]
    public class EavDataAttributeValidationRule : CustomObject
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    [Serializable]
    public class EavDataAttributeOptionLabel : CustomObject
    {
        public int? store_id { get; set; }
        public string label { get; set; }
    }
}
