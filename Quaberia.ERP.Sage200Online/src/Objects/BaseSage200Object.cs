/*
 * Root of most Sage 200 objects. Each instance starts with an empty errors list, and external_id
 * and errors are kept out of JSON. In XML they are written only when their ShouldSerialize methods
 * return true: external_id when non-empty, errors when the core IsNullOrEmpty extension is false.
 * GetInternalId gives the update key, by default the IHasId id as text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseSage200Object : IHasExternalId
    {
        public bool ShouldSerializeexternal_id()
        {
            return !string.IsNullOrEmpty(external_id);
        }

        public bool ShouldSerializeerrors()
        {
            return !errors.IsNullOrEmpty();
        }

        public BaseSage200Object()
        { 
            errors = new List<Error>();    
        }

        [JsonIgnore]
        public string external_id { get; set; }

        [XmlArrayItem("error")] 
        [JsonIgnore]
        public List<Error> errors { get; set; }

        /// <summary>
        /// The key that is used for updates, should be overriden by implementing classes.
        /// </summary>
        /// <returns></returns>
        public virtual string GetInternalId()
        {
            // Example: an object with id 42 returns "42"; one with a null id, or one not
            // implementing IHasId, returns null.
            if (this is IHasId)
            {
                var hasId = this as IHasId;
                if (hasId.id.HasValue) return hasId.id.Value.ToString();
            }

            return null;
        }
    }
}
