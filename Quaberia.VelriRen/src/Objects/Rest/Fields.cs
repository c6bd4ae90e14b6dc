/*
 * List of field names that can be filled either from arbitrary XML child elements or from a JSON
 * members array.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Fields derives from List&lt;string&gt;, so the list itself holds the names.
    /// </summary>
    public class Fields : List<string> {

        /// <summary>
        /// XmlSerializer uses this ShouldSerialize method to emit any only when the list has
        /// entries.
        /// </summary>
        public bool ShouldSerializeany() {
            return this.Count > 0;
        }

        [XmlAnyElement]
        public List<XmlElement> any {
            get {
                return null;
            }
            set {
                if (value != null) {
                    this.AddRange(((IEnumerable)value).Cast<XmlElement>().Select<XmlElement, string>((Func<XmlElement, string>)(e => e.LocalName)));
                }
            }
        }

        /// <summary>
        /// JSON output includes members only when the list is not empty.
        /// </summary>
        public bool ShouldSerializemembers() {
            return this.Count > 0;
        }

        [JsonProperty()]
        public List<string> members {
            get {
                return (List<string>)this;
            }
            set {
                AddRange(value);
            }
        }
    }
}
