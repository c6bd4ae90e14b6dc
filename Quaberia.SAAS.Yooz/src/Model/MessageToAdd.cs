/*
 * Message made of a level string plus its text in several languages.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class MessageToAdd
{
	[JsonProperty("level")]
	public string Level { get; set; }

	[JsonProperty("values")]
	public MessageToAddValues Values { get; set; }
}
