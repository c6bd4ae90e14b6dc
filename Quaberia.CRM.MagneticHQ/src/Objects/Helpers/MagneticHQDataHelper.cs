/*
 * Serializes any object to JSON with camelCase property names and drops properties whose value is
 * null. For example, a FirstName of "x" is written as "firstName":"x", and a null Email is left
 * out entirely.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Quaberia.CRM.MagneticHQ.Objects.Helpers
{
	public static class MagneticHQDataHelper
	{
		#region  Public Methods

		public static string SerializeXmlToCamelCaseJson(object record)
		{
			var jsonSerializerSettings = new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				NullValueHandling = NullValueHandling.Ignore
			};

			return JsonConvert.SerializeObject(record, jsonSerializerSettings);
		}

		#endregion
	}
}
