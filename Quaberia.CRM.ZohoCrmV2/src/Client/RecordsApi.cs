using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Quaberia.CRM.ZohoCrmV2.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Client
{
	/// <summary>
	/// The record calls of a module: list, search, read one, and upsert.
	/// </summary>
	public class RecordsApi
	{
		private readonly ZohoCrmRestClient _client;

		public RecordsApi(ZohoCrmRestClient client)
		{
			_client = client;
		}

		/// <summary>
		/// A page of the module's records; with modifiedSince, only those changed since then.
		/// </summary>
		public ListResponse<ZohoObject> ListRecords(string module, int page, int perPage, DateTime? modifiedSince)
		{
			return Records(_client.Send(HttpMethod.Get, $"{Uri.EscapeDataString(module)}?page={page}&per_page={perPage}", null, modifiedSince));
		}

		/// <summary>
		/// A page of the module's records that meet the criteria, e.g. ((Last_Name:equals:Smith)).
		/// </summary>
		public ListResponse<ZohoObject> SearchRecords(string module, int page, int perPage, string criteria)
		{
			return Records(_client.Send(HttpMethod.Get, $"{Uri.EscapeDataString(module)}/search?criteria={Uri.EscapeDataString(criteria)}&page={page}&per_page={perPage}"));
		}

		public ListResponse<ZohoObject> GetRecord(string module, long id)
		{
			return Records(_client.Send(HttpMethod.Get, $"{Uri.EscapeDataString(module)}/{id}"));
		}

		/// <summary>
		/// Inserts or updates the records (by id or the module's duplicate check fields); the
		/// results come in the order of the records.
		/// </summary>
		public ListResponse<UploadResult> UpsertRecords(string module, IEnumerable<ZohoObject> records, bool triggerWorkflows, bool triggerApprovals, bool triggerBlueprints)
		{
			var trigger = new List<string>();
			if (triggerWorkflows) trigger.Add("workflow");
			if (triggerApprovals) trigger.Add("approval");
			if (triggerBlueprints) trigger.Add("blueprint");
			var upload = new ListUpload<JObject> { data = records.Select(r => r.ToJson()).ToList(), trigger = trigger };
			return _client.Send(HttpMethod.Post, $"{Uri.EscapeDataString(module)}/upsert", JObject.FromObject(upload)).ToObject<ListResponse<UploadResult>>();
		}

		private static ListResponse<ZohoObject> Records(JObject answer)
		{
			return new ListResponse<ZohoObject>
			{
				data = answer["data"]?.Children<JObject>().Select(ZohoObject.FromJson).ToList(),
				info = answer["info"]?.ToObject<Info>()
			};
		}
	}
}
