/*
 * Export configuration entry that carries only its code, from JSON "code".
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class ExportConfiguration
{
	[JsonProperty("code")]
	public string Code { get; set; }
}
