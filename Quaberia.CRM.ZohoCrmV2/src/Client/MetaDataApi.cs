using System;
using System.Net.Http;
using Quaberia.CRM.ZohoCrmV2.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Client
{
	/// <summary>
	/// The settings calls that describe a module.
	/// </summary>
	public class MetaDataApi
	{
		private readonly ZohoCrmRestClient _client;

		public MetaDataApi(ZohoCrmRestClient client)
		{
			_client = client;
		}

		public FieldList GetFields(string module)
		{
			return _client.Send(HttpMethod.Get, "settings/fields?module=" + Uri.EscapeDataString(module)).ToObject<FieldList>();
		}
	}
}
