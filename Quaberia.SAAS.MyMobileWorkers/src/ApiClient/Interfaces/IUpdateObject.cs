using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces
{
    /// <summary>
    /// The methods required when updating a record in My Mobile Workers.
    /// </summary>
    public interface IUpdateObject
    {
        /// <summary>
        /// The reference relating to the record, i.e the External ID for Jobs.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        NameValueCollection Reference { get; }
    }
}
