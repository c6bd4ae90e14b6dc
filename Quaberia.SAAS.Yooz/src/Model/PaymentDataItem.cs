/*
 * Code and value pair, both strings, listed under an action's payment data items.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class PaymentDataItem
{
	[JsonProperty("code")]
	public string Code { get; set; }

	[JsonProperty("value")]
	public string Value { get; set; }
}
