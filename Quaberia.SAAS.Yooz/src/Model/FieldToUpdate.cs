/*
 * One string value to set, addressed by a data block code plus a data item code.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class FieldToUpdate
{
	[JsonProperty("dataBlockCode")]
	public string DataBlockCode { get; set; }

	[JsonProperty("dataItemCode")]
	public string DataItemCode { get; set; }

	[JsonProperty("value")]
	public string Value { get; set; }
}
