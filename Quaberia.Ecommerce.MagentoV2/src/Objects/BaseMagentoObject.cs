/*
 * Base for the Magento objects, carrying store code, external id, errors and match data that
 * JsonIgnore keeps out of every JSON payload while XML may still carry them. The constructor fills
 * errors, match and matches, and the ShouldSerialize methods then let the serializer drop each of
 * these members while it is empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public abstract class BaseMagentoObject : CustomObject, IMatchObject
    {
        [JsonIgnore]
        public string store_code { get; set; }

        /// <summary>
        /// For Quaberia SelectorField.
        /// </summary>
        [JsonIgnore]
        public string external_id { get; set; }

        [JsonIgnore]
        [XmlArrayItem("error")]
        [XmlArray(IsNullable = true)]
        public List<Error> errors { get; set; }

        /// <summary>
        /// For Quaberia compatibility
        /// </summary>
        [JsonIgnore]
        public Match match { get; set; }

        /// <summary>
        /// For Quaberia compatibility
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("match")]
        public List<Match> matches { get; set; }

        public BaseMagentoObject()
        {
            // Starting non-null lets callers add errors or matches without null checks; the new
            // Match stays unserialized until it has a field and value.
            errors = new List<Error>();
            match = new Match();
            matches = new List<Match>();
        }

        /// <summary>
        /// For proper XML serialization
        /// </summary>
        public bool ShouldSerializeexternal_id()
        {
            return !String.IsNullOrEmpty(external_id);
        }

        /// <summary>
        /// For proper XML serialization
        /// </summary>
        public bool ShouldSerializeerrors()
        {
            return !errors.IsNullOrEmpty();
        }

        /// <summary>
        /// For proper XML serialization
        /// </summary>
        public bool ShouldSerializematch()
        {
            // Both parts are required: a match with field "sku" but an empty value is omitted.
            return match != null && !String.IsNullOrEmpty(match.field) && !String.IsNullOrEmpty(match.value);
        }

        /// <summary>
        /// For proper XML serialization
        /// </summary>
        public bool ShouldSerializematches()
        {
            return matches != null && matches.Count > 0;
        }
    }

    /// <summary>
    /// A name and description pair recorded in the errors list.
    /// </summary>
    [Serializable]
    public class Error
    {
        public string name { get; set; }

        public string description { get; set; }
    }
}
