using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces
{
    /// <summary>
    /// Contract for records exported from My Mobile Workers. It carries custom fields and extra
    /// JSON pairs alongside the typed properties.
    /// </summary>
    public interface IDownloadObject
    {
        /// <summary>
        /// A list of the custom fields belonging to the record.
        /// </summary>
        List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Additional JSON key value pairs on the record.
        /// </summary>
        IDictionary<string, JToken> Extras { get; set; }
    }
}
