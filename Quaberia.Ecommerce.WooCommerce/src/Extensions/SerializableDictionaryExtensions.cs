/*
 * Converts a dictionary of raw JSON tokens into one of QuaberiaMeta objects for the Customer and
 * Order meta properties.
 */
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Newtonsoft.Json.Linq;

namespace Quaberia.Ecommerce.WooCommerce.Extensions
{
	public static class SerializableDictionaryExtensions
	{
		public static SerializableDictionary<string, ApiClient.Objects.QuaberiaMeta> ConvertToQuaberiaMeta(this SerializableDictionary<string, JToken> input)
		{
			// Null input gives null output, and an empty input gives an empty dictionary.
			if(input == null) return null;

			SerializableDictionary<string, ApiClient.Objects.QuaberiaMeta> output = new SerializableDictionary<string, ApiClient.Objects.QuaberiaMeta>();
			foreach(KeyValuePair<string, JToken> kvp in input)
			{
				// Each key is kept as is, and its token is passed to the QuaberiaMeta constructor.
				output.Add(kvp.Key, new ApiClient.Objects.QuaberiaMeta(kvp.Value));
			}

			return output;
		}
	}
}
