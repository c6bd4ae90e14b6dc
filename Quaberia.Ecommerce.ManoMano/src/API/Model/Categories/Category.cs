/*
 * Models a marketplace category tree: each node carries an id, a name, keyed name and description
 * dictionaries, and a recursive list of child categories.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.ManoMano.API.Model.Categories
{
    public class Category : BaseManoManoModel
    {
        #region Properties

        [JsonProperty("id")]
        public long ID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("names")]
        public SerializableDictionary<string, string> Names { get; set; }

        [JsonProperty("descriptions")]
        public SerializableDictionary<string, string> Descriptions { get; set; }

        /// <summary>
        /// Starts empty, not null; XML writes each entry as a Child element.
        /// </summary>
        [JsonProperty("children")]
        [XmlArrayItem("Child")]
        public List<Category> Children { get; set; } = new List<Category>();

        #endregion
    }
}
