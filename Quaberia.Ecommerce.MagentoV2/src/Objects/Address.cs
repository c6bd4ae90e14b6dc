/*
 * Holds a customer address and its region as plain properties for JSON and XML serialization, with
 * the shared metadata, errors and matching fields coming from BaseMagentoObject. The string
 * unique_id is a view over the numeric id: reading converts id to a string and writing parses the
 * string back into id, so both always describe the same value.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable()]
    public class Address : BaseMagentoObject, IUniqueIdObject
    {
        public int? id { get; set; }

        public int? customer_id { get; set; }

        public Region region { get; set; }

        public int? region_id { get; set; }

        public string country_id { get; set; }

        /// <summary>
        /// With IsNullable set, XmlSerializer writes a null street array as a nil element instead
        /// of leaving it out.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public string[] street { get; set; }

        public string company { get; set; }

        public string telephone { get; set; }

        public string fax { get; set; }

        public string postcode { get; set; }

        public string city { get; set; }

        public string firstname { get; set; }

        public string lastname { get; set; }

        public string middlename { get; set; }

        public string prefix { get; set; }

        public string suffix { get; set; }

        public string vat_id { get; set; }

        public bool? default_billing { get; set; }

        public bool? default_shipping { get; set; }

        /// <summary>
        /// Each attribute is written as a custom_attribute element inside the array element.
        /// </summary>
        [XmlArrayItem("custom_attribute")]
        [XmlArray(IsNullable = true)]
        public CustomAttribute[] custom_attributes { get; set; }

        /// <summary>
        /// For Quaberia compatibility
        /// </summary>
        [JsonIgnore]
        public Match match { get; set; }

        /// <summary>
        /// For Quaberia compatibility
        /// </summary>
        public string unique_id
        {
            // Reads and writes nothing of its own; all state lives in id.
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }

    [Serializable()]
    public class Region : CustomObject
    {
        public string region_code { get; set; }

        public string region { get; set; }

        public int? region_id { get; set; }
    }
}
