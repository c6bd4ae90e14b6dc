/*
 * Text of one message for each language, keyed by the JSON codes en, fr, de, es and it, plus a
 * default text.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class MessageToAddValues
{
	[JsonProperty("en")]
	public string En { get; set; }

	[JsonProperty("fr")]
	public string Fr { get; set; }

	[JsonProperty("de")]
	public string De { get; set; }

	[JsonProperty("es")]
	public string Es { get; set; }

	[JsonProperty("it")]
	public string  It { get; set; }

	[JsonProperty("default")]
	public string Default { get; set; }
}
