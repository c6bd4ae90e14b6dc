/*
 * Root classes for the API records: each gets a nullable id and two JSON-ignored values, and the
 * filterable subclass adds created and modified timestamps.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    public abstract class BaseBigCommerceObject
    {
        public int? id { get; set; }

        [JsonIgnore]
        public string quaberia_external_id { get; set; }

        [JsonIgnore]
        public ErrorResponseV3 error { get; set; }
        /// <summary>
        /// XmlSerializer honors this ShouldSerialize method, so error is written to XML only when
        /// it is set.
        /// </summary>
        public bool ShouldSerializeerror()
        {
            return error != null;
        }
    }

    public abstract class BaseFilterableBigCommerceObject : BaseBigCommerceObject
    {
        public DateTime? date_created { get; set; }
        public DateTime? date_modified { get; set; }
    }
}
