using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace WeltaFen.SageOne.Api.Objects
{
    /// <summary>
    /// What every record of the service carries (its id, display text and path), plus the
    /// import's own external id and errors, which are written only to XML.
    /// </summary>
    public class BaseSageOneObject
    {
        public BaseSageOneObject()
        {
            errors = new List<SageOneError>();
        }

        public string id { get; set; }
        public string displayed_as { get; set; }

        [JsonProperty("$path")]
        [XmlElement("path")]
        public string path { get; set; }

        [JsonIgnore]
        public string external_id { get; set; }

        [JsonIgnore]
        [XmlArrayItem("error")]
        public List<SageOneError> errors { get; set; }

        public bool ShouldSerializeerrors()
        {
            return errors != null && errors.Count > 0;
        }
    }

    /// <summary>
    /// A record that the service lists with its creation and change times, which exports filter on.
    /// </summary>
    public class BaseSageOneFilterableObject : BaseSageOneObject
    {
        public DateTime? created_at { get; set; }
        public DateTime? updated_at { get; set; }
    }

    /// <summary>
    /// One page of a list: the total count of the records asked for and the records of this page.
    /// </summary>
    public class ListResponse<T>
    {
        [JsonProperty("$total")]
        public int? total { get; set; }

        [JsonProperty("$items")]
        public List<T> items { get; set; }
    }

    /// <summary>
    /// The token endpoint's answer, with the moments that the access and the refresh token expire.
    /// </summary>
    [Serializable]
    public class AccessTokenResponse
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public int expires_in { get; set; }
        public int refresh_token_expires_in { get; set; }
        public DateTime? expires { get; set; }
        public DateTime? refresh_token_expires { get; set; }
    }
}
