using Newtonsoft.Json;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces
{
    /// <summary>
    /// Record that can be uploaded. Response holds the API reply typed as T, which must have a
    /// parameterless constructor.
    /// </summary>
    public interface IUploadObject<T> where T : BaseMyMobileWorkersResponseObject, new()
    {
        /// <summary>
        /// The response object returned from My Mobile Workers Api when uploading a record.
        /// </summary>
        [JsonIgnore]
        T Response { get; set; }
    }
}
