/*
 * Exposes the item categories resource for reading, creating and updating. Get and Update address
 * one record as itemCategories(id), while List and Create use the bare collection path. Every call
 * goes through the client passed to the base class.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="ItemCategory">ItemCategory</see> object.
    /// </summary>
    public class ItemCategoryApi : BaseApi, IGettableApi<ItemCategory>, ICreateableApi<ItemCategory>, IUpdateableApi<ItemCategory>
    {
        public ItemCategoryApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public ItemCategory Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<ItemCategory>($"itemCategories({id})", parameters);
        }

        public ListResponse<ItemCategory> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<ItemCategory>>($"itemCategories", parameters);
        }

        public ItemCategory Create(ItemCategory record)
        {
            return ApiClient.Post<ItemCategory>($"itemCategories", record);
        }

        public ItemCategory Update(ItemCategory record)
        {
            // The key comes from record.Id, so the record must hold the id of the category to
            // change. The record is passed as the body, and the client's Patch result is returned.
            return ApiClient.Patch<ItemCategory>($"itemCategories({record.Id})", record);
        }
    }
}
