/*
 * Base for records: subclasses supply Id, CreatedAt and UpdatedAt with their own JSON names, while
 * this class decides when those are written, omitting them while null. ExternalId, the lookup
 * settings and Errors carry JsonIgnore, so only XML sees them; the constructor sets ExactMatch to
 * true and gives an empty Errors list, which stays unwritten until it has entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.CRM.webCRM.Model
{
    public abstract class webCRMRecord
    {
        public abstract int? Id { get; set; }
        public bool ShouldSerializeId()
        {
            return Id.HasValue;
        }

        [JsonIgnore]
        public string ExternalId { get; set; }
        /// <summary>
        /// An empty string counts as unset here, unlike the HasValue checks, so ExternalId = "" is
        /// omitted just like null.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        public abstract DateTime? CreatedAt { get; set; }
        public bool ShouldSerializeCreatedAt()
        {
            return CreatedAt.HasValue;
        }

        public abstract DateTime? UpdatedAt { get; set; }
        public bool ShouldSerializeUpdatedAt()
        {
            return UpdatedAt.HasValue;
        }

        [JsonIgnore]
        [XmlAttribute]
        public string LookupField { get; set; }

        [JsonIgnore]
        [XmlAttribute]
        public bool ExactMatch { get; set; }

        [JsonIgnore]
        [XmlArrayItem("Error")]
        public List<string> Errors { get; set; }

        public webCRMRecord()
        {
            Errors = new List<string>();
            ExactMatch = true;
        }

        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }
    }
}
