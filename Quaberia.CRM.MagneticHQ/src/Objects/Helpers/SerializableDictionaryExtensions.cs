/*
 * Converts a dictionary of raw JSON tokens into a dictionary of CustomField objects under the same
 * long keys, building each one with CustomField's JToken constructor. A null input returns null,
 * not an empty dictionary.
 */
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.MagneticHQ.Objects.Helpers
{
	public static class SerializableDictionaryExtensions
	{
		#region  Public Methods

		public static SerializableDictionary<long, CustomField> ConvertToCustomField(this SerializableDictionary<long, JToken> input)
		{
			if (input == null)
			{
				return null;
			}

			var result = new SerializableDictionary<long, CustomField>();

			foreach (var element in input)
			{
				result.Add(element.Key, new CustomField(element.Value));
			}

			return result;
		}

		#endregion
	}
}
