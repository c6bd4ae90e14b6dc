/*
 * Top-level import configuration schema, whose single "data" member holds the data blocks.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class ImportConfigurationSchema
{
	[JsonProperty("data")]
	public IcsData Data { get; set; }
}
