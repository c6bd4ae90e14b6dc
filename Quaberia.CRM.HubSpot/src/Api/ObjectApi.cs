/*
 * Wraps the CRM v3 object endpoints for any object type given in the path. Each method builds the
 * resource URL from the object type and passes it to the shared client's Get, Post or Patch. That
 * client throws on an error status or an unparsed body and otherwise returns the parsed data. List
 * sends its optional arguments as query parameters, while search, create and the batch calls send
 * request objects as JSON bodies.
 */
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.Core.Extensions;

namespace Quaberia.CRM.HubSpot.Api;

public class ObjectApi : BaseApi
{
	public ObjectApi(HubSpotApiClient apiClient) : base(apiClient)
	{
	}

	public PagedResultList<HubSpotObject> List(string objectType, int? limit = null, string after = null, IEnumerable<string> properties = null, IEnumerable<string> propertiesWithHistory = null, IEnumerable<string> associations = null, bool? archived = null)
	{
		var parameters = new List<RestSharp.Parameter>();

		AddParamIfPopulated(parameters, "limit", limit?.ToString());
		AddParamIfPopulated(parameters, "after", after?.ToString());
		AddParamIfPopulated(parameters, "properties", properties);
		AddParamIfPopulated(parameters, "propertiesWithHistory", propertiesWithHistory);
		AddParamIfPopulated(parameters, "associations", associations);
		// bool.ToString() gives 'True' or 'False' with a capital letter, and that text is what the
		// query carries.
		AddParamIfPopulated(parameters, "archived", archived?.ToString());

		return ApiClient.Get<PagedResultList<HubSpotObject>>($"crm/v3/objects/{objectType}", parameters);
	}

	public SearchResponse Search(string objectType, SearchRequest searchRequest)
	=> ApiClient.Post<SearchRequest, SearchResponse>($"crm/v3/objects/{objectType}/search", searchRequest);

	/// <summary>
	/// Create sends one create request, and BatchCreate sends a list of the same request type.
	/// </summary>
	public HubSpotObject Create(string objectType, CreateObjectRequest createObjectRequest)
	=> ApiClient.Post<CreateObjectRequest, HubSpotObject>($"crm/v3/objects/{objectType}", createObjectRequest);

	public HubSpotObject Update(string objectType, string objectId, UpdateObjectRequest updateObjectRequest)
	=> ApiClient.Patch<UpdateObjectRequest, HubSpotObject>($"crm/v3/objects/{objectType}/{objectId}", updateObjectRequest);

	/// <summary>
	/// Every batch call uses POST, including update, while the single-object Update sends PATCH to
	/// the object's own URL.
	/// </summary>
	public BatchReadResponse<HubSpotObject> BatchRead(string objectType, BatchReadObjectsRequest batchReadRequest)
	=> ApiClient.Post<BatchReadObjectsRequest, BatchReadResponse<HubSpotObject>>($"crm/v3/objects/{objectType}/batch/read", batchReadRequest);

	public BatchReadResponse<HubSpotObject> BatchCreate(string objectType, BatchCreateObjectsRequest batchCreateRequest)
	=> ApiClient.Post<BatchCreateObjectsRequest, BatchReadResponse<HubSpotObject>>($"crm/v3/objects/{objectType}/batch/create", batchCreateRequest);

	public BatchReadResponse<HubSpotObject> BatchUpdate(string objectType, BatchUpdateObjectsRequest batchUpdateRequest)
	=> ApiClient.Post<BatchUpdateObjectsRequest, BatchReadResponse<HubSpotObject>>($"crm/v3/objects/{objectType}/batch/update", batchUpdateRequest);
}
