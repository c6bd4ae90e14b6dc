/*
 * Serves default dimensions under whatever parent collection name the object was built with, so
 * one class covers several kinds of parent. Each path starts with that name and the parent id,
 * followed by the defaultDimensions segment, and is passed to the shared client.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="DefaultDimension">DefaultDimension</see> object.
    /// </summary>
    public class DefaultDimensionsApi : BaseApi, IGettableChildApi<DefaultDimension>, ICreateableChildApi<DefaultDimension>, IUpdateableChildApi<DefaultDimension>
    {
        /// <summary>
        /// The parent collection name is set once in the constructor and put in front of every
        /// path. Built with "items" and given parent id p, List requests
        /// items(p)/defaultDimensions.
        /// </summary>
        private string _parentResource;
        public DefaultDimensionsApi(Dynamics365BusinessCentralClient apiClient, string parentResource) : base(apiClient)
        {
            _parentResource = parentResource;
        }

        public DefaultDimension Get(string parentId, string id, ODataParameters parameters = null)
        {
            // A single record uses a two-part key of parent id then dimension id, so parentId
            // appears twice. Parent p and id d give {parent}(p)/defaultDimensions(p,d), and Update
            // builds the same key from record.Id.
            return ApiClient.Get<DefaultDimension>($"{_parentResource}({parentId})/defaultDimensions({parentId},{id})", parameters);
        }

        public ListResponse<DefaultDimension> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<DefaultDimension>>($"{_parentResource}({parentId})/defaultDimensions", parameters);
        }

        public DefaultDimension Create(string parentId, DefaultDimension record)
        {
            return ApiClient.Post<DefaultDimension>($"{_parentResource}({parentId})/defaultDimensions", record);
        }

        public DefaultDimension Update(string parentId, DefaultDimension record)
        {
            return ApiClient.Patch<DefaultDimension>($"{_parentResource}({parentId})/defaultDimensions({parentId},{record.Id})", record);
        }
    }
}
